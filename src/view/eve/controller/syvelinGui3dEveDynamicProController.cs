/*
 * Cycles through the items added with AddItem and shows the selected one on a half-width button
 * beside the row. The tap handler set up in Awake advances selectedItem modulo the item count,
 * redraws through Update and then raises the change event. AddItem and ClearAllItems don't redraw,
 * so a change to the list shows only at the next Update.
 */
using System.Collections.Generic;
using UnityEngine;

//! The dynamic row: the chosen item on the button at the right half ("_choice": its text, and its icon, tint and
//! part of the icon as the button's picture). A tap on it (not while the row is disabled or in timer mode) chooses
//! the next item and tells onSelectionChangedCallback.
public class syvelinGui3dEveDynamicProController : syvelinGui3dEveRowProController, syvelinIGui3dEveDynamicProController
{
  private syvelinIGui3dButtonController         _choice;
  private List<(string text, Color32 color, Texture2D icon, Rect part)> _items = new List<(string, Color32, Texture2D, Rect)>();
  /// <summary>
  /// Index into _items. It can be set from outside to any value, and Update shows an empty button
  /// when the value is out of range.
  /// </summary>
  private int                                   _selectedItem;
  private bool                                  _isTimerMode;
  private syvelinGui3dEveDynamicProEvent        _onSelectionChangedCallback;

  #region Properties
  public int                            selectedItem { get { return _selectedItem; } set { _selectedItem = value; } }
  public bool                           isTimerMode { set { _isTimerMode = value; } }
  public syvelinGui3dEveDynamicProEvent onSelectionChangedCallback { get { return _onSelectionChangedCallback; } set { _onSelectionChangedCallback = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    syvelinGui3dButton oChoice = syvelinGui3dSystem.Create3dButton();
    oChoice.name = "_choice";
    oChoice.transform.parent = transform;
    _choice = oChoice.syvelinController;
    _choice.item.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => {
      if (!IsDisable && !_isTimerMode && _items.Count > 0) {
        // Wraps to the first item after the last: with three items, 2 becomes (2 + 1) % 3 = 0. The
        // Count check above keeps the modulo from dividing by zero after ClearAllItems.
        _selectedItem = (_selectedItem + 1) % _items.Count;
        // Redraws before telling the listener, so the button already shows the new item when the
        // callback runs.
        Update();
        if (_onSelectionChangedCallback != null) {
          _onSelectionChangedCallback(this);
        }
      }
    };
  }

  public void                           ClearAllItems()
  {
    _items.Clear();
  }

  public void                           AddItem(string text, Color32 color, Texture2D icon, Rect textureTransform)
  {
    _items.Add((text, color, icon, textureTransform));
  }

  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    // An out-of-range index, including an empty list or a negative value, clears the text and icon
    // and gives the button the background colour instead of throwing.
    bool chosen = _selectedItem >= 0 && _selectedItem < _items.Count;
    _choice.text.text = chosen ? _items[_selectedItem].text : "";
    _choice.item.mesh.texture = chosen ? _items[_selectedItem].icon : null;
    _choice.item.mesh.color = chosen ? (Color) _items[_selectedItem].color : syvelinGui3dSystem.backgroundColor;
    // The texture rect is copied only for a chosen item; otherwise the mesh keeps its previous
    // offset and size.
    if (chosen) {
      Rect part = _items[_selectedItem].part;
      _choice.item.mesh.textureOffset = new Vector2(part.x, part.y);
      _choice.item.mesh.textureSize = new Vector2(part.width, part.height);
    }
    // The button starts at the middle of the row, takes half its width, and sits just in front of
    // the row at a negative z.
    _choice.item.transform.localPosition = new Vector3(size.x * 0.5f, 0.0f, -0.01f);
    _choice.item.size = new Vector3(size.x * 0.5f, size.y);
    _choice.Update();
  }
  #endregion
}
