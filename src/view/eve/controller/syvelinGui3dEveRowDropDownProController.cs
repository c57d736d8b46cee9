using System;
using System.Collections.Generic;
using UnityEngine;

//! The drop-down row: right of the label, the chosen item ("_dropDown": its text and an arrow), whose icon is the
//! row's icon. A tap on it opens the items under the row ("_item0"…); a tap on one chooses it and tells
//! onSelectionChangedCallback. In timer mode the tap goes to the row's options instead, and read-only the list does
//! not open. In icon style the chosen item covers the label.
public class syvelinGui3dEveRowDropDownProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowDropDownProController
{
  private syvelinIGui3dButtonController         _dropDown;
  private List<syvelinIGui3dButtonController>   _items = new List<syvelinIGui3dButtonController>();
  private List<IconModel>                       _icons = new List<IconModel>();
  private int                                   _selectedItem;
  private bool                                  _isReadOnly;
  private bool                                  _isOnlyText;
  private bool                                  _isTimerMode;
  private bool                                  _noArrow;
  private Action<syvelinIGui3dEveRowDropDownProController> _onSelectionChangedCallback;

  #region Properties
  public int                            selectedItem { get { return _selectedItem; } set { _selectedItem = value; } }
  public bool                           isReadOnly { set { _isReadOnly = value; } }
  public bool                           isOnlyText { set { _isOnlyText = value; } }
  public bool                           isTimerMode { set { _isTimerMode = value; } }
  public Action<syvelinIGui3dEveRowDropDownProController> onSelectionChangedCallback { get { return _onSelectionChangedCallback; } set { _onSelectionChangedCallback = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    _dropDown = syvelinGui3dEveControls.Button(transform, "_dropDown", delegate {
      if (_isTimerMode) {
        if (onClickComponentCallback != null) {
          onClickComponentCallback();
        }
      } else if (!_isReadOnly) {
        open(true);
      }
    });
  }

  public void                           AddItem(string text, Color32 color, Texture2D icon, Rect textureTransform)
  {
    int id = _items.Count;
    syvelinIGui3dButtonController oItem = syvelinGui3dEveControls.Button(transform, "_item" + id, delegate {
      _selectedItem = id;
      open(false);
      if (_onSelectionChangedCallback != null) {
        _onSelectionChangedCallback(this);
      }
    });
    oItem.text.text = text;
    oItem.item.gameObject.SetActive(false);
    _items.Add(oItem);
    _icons.Add(new IconModel { Icon = icon, IconTextureColor = color, IconTextureSize = new Vector3(textureTransform.width, textureTransform.height), IconTextureOffset = new Vector3(textureTransform.x, textureTransform.y) });
  }

  public void                           ClearAllItems()
  {
    foreach (syvelinIGui3dButtonController oItem in _items) {
      Destroy(oItem.item.gameObject);
    }
    _items.Clear();
    _icons.Clear();
  }

  public void                           DisableDropDownArrow(bool disable)
  {
    _noArrow = disable;
  }

  private void                          open(bool open)
  {
    foreach (syvelinIGui3dButtonController oItem in _items) {
      oItem.item.gameObject.SetActive(open);
    }
    Update();
  }

  //! The chosen item right of the label (over it in icon style), the open list under the row, in front of it.
  public override void                  Update()
  {
    bool known = _selectedItem >= 0 && _selectedItem < _items.Count;
    icon = known && !_isOnlyText ? _icons[_selectedItem] : null;
    base.Update();
    Vector3 size = item.size;
    float x = item.eVisualStyle == syvelinGui3dItem.EVisualStyle.IconStyle ? size.y : size.x * 0.5f;
    _dropDown.text.text = (known ? _items[_selectedItem].text.text : "") + (_noArrow ? "" : " v");
    syvelinGui3dEveControls.Place(_dropDown, new Vector3(x, 0.0f, -0.01f), new Vector3(size.x - x, size.y));
    for (int i = 0; i < _items.Count; i++) {
      syvelinGui3dEveControls.Place(_items[i], new Vector3(x, -size.y * (i + 1), -0.02f), new Vector3(size.x - x, size.y));
    }
  }
  #endregion
}
