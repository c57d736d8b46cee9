using System;
using System.Collections.Generic;
using UnityEngine;
using syvelin.Eden.SceneGraph;

//! The edit UI: a panel with the name field ("_name": a tap focuses it, typed text goes in, Enter confirms it
//! through onTextChange), a button per icon of the node ("_icon0"..: a tap chooses that slot, the first at the start),
//! a button per icon that the scene's nodes use ("_choice0"..: a tap hands a new icon of its values to onChangeIcon
//! for the chosen slot), and the delete button ("_delete", onDeleteClicked).
public class syvelinGui3dEveEditUIProController : MonoBehaviour, syvelinIGui3dEveEditUIProController
{
  private syvelinGui3dButtonController          _panel = new syvelinGui3dButtonController();
  private syvelinIGui3dButtonController         _name;
  private syvelinIGui3dButtonController         _delete;
  private syvelinGui3dMeshText                  _nameText;
  private List<syvelinIGui3dButtonController>   _icons = new List<syvelinIGui3dButtonController>();
  private List<syvelinIGui3dButtonController>   _choices = new List<syvelinIGui3dButtonController>();
  private int                                   _slot;
  private bool                                  _isTyping;
  private Action<syvelinIGui3dEveEditUIProController> _onDeleteClicked;
  private Action<syvelinIGui3dEveEditUIProController, Icon, int> _onChangeIcon;
  private Action<syvelinIGui3dEveEditUIProController, string> _onTextChange;

  #region Properties
  public syvelinIGui3dItem              item { get { return _panel.item; } }
  public syvelinIGui3dMeshText          text { get { return _name.text; } }
  public float                          zHeight { get { return 0.0f; } }
  public bool                           disableRemoveButton { set { _delete.item.gameObject.SetActive(!value); } }
  public Action<syvelinIGui3dEveEditUIProController> onDeleteClicked { get { return _onDeleteClicked; } set { _onDeleteClicked = value; } }
  public Action<syvelinIGui3dEveEditUIProController, Icon, int> onChangeIcon { get { return _onChangeIcon; } set { _onChangeIcon = value; } }
  public Action<syvelinIGui3dEveEditUIProController, string> onTextChange { get { return _onTextChange; } set { _onTextChange = value; } }
  #endregion

  #region Methods
  void                                  Awake()
  {
    _panel.onAwake(gameObject);
    // Every resize lays the children out again; layout reads the panel's size, not the sizes
    // passed in.
    _panel.item.onSizeChangedCallback += (syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize) => layout();
    // The handler uses _nameText, which is set on the next line; it runs only on a tap, after
    // Awake.
    _name = syvelinGui3dEveControls.Button(transform, "_name", delegate { _isTyping = _nameText.editable = true; });
    _nameText = (syvelinGui3dMeshText) _name.text;
    _delete = syvelinGui3dEveControls.Button(transform, "_delete", delegate { if (_onDeleteClicked != null) _onDeleteClicked(this); });
    _delete.text.text = "Delete";
    List<Icon> choices = new List<Icon>();
    // Gathered once, on waking: icons the scene gains later get no button.
    collect(msAppController.instance.eve.scene.pages, choices);
    foreach (Icon choice in choices) {
      // Named from the count before the Add: _choice0, _choice1 and so on. Each button keeps its
      // own choice, and the slot is read at tap time.
      _choices.Add(syvelinGui3dEveControls.Button(transform, "_choice" + _choices.Count, delegate { if (_onChangeIcon != null) _onChangeIcon(this, copy(choice), _slot); }));
      _choices[_choices.Count - 1].text.text = choice.srcId;
    }
  }

  void                                  OnDestroy()
  {
    _panel.onDestroy();
  }

  //! Each frame, the typed text goes into the focused name field.
  void                                  Update()
  {
    // Once Type returns true, the field is locked again before onTextChange reads its text.
    if (_isTyping && _nameText.Type(Input.inputString)) {
      _isTyping = _nameText.editable = false;
      if (_onTextChange != null) {
        _onTextChange(this, _nameText.text);
      }
    }
  }

  void                                  syvelinIGui3dBaseController.Update()
  {
    layout();
  }

  public void                           SetText(string text)
  {
    _name.text.text = text;
    _name.Update();
  }

  public void                           SetIcons(List<Icon> icons)
  {
    foreach (syvelinIGui3dButtonController oIcon in _icons) {
      // Unity destroys at the end of the frame; clearing the list now keeps layout off the old
      // buttons.
      Destroy(oIcon.item.gameObject);
    }
    _icons.Clear();
    _slot = 0;
    for (int i = 0; i < icons.Count; i++) {
      // Capturing i itself would give every button icons.Count.
      int id = i;
      _icons.Add(syvelinGui3dEveControls.Button(transform, "_icon" + i, delegate { _slot = id; layout(); }));
      _icons[i].text.text = icons[i].srcId;
    }
    layout();
  }

  //! The name on the first row, the icons side by side on the second (the chosen one in the selection colour),
  //! the choices in columns of ten half-row squares below, the delete button on the last.
  private void                          layout()
  {
    Vector3 size = _panel.item.size;
    float row = size.y / 8.0f;
    syvelinGui3dEveControls.Place(_name, new Vector3(0.0f, 0.0f, -0.01f), new Vector3(size.x, row));
    for (int i = 0; i < _icons.Count; i++) {
      _icons[i].item.mesh.color = i == _slot ? syvelinGui3dSystem.skin.selectionColor : syvelinGui3dSystem.backgroundColor;
      syvelinGui3dEveControls.Place(_icons[i], new Vector3(i * row, -row, -0.01f), new Vector3(row, row));
    }
    for (int i = 0; i < _choices.Count; i++) {
      // Rows are size.y / 8. Choice 13 sits in column 1, at x = 0.5 row and y = -(2 + 3 * 0.5) =
      // -3.5 rows.
      syvelinGui3dEveControls.Place(_choices[i], new Vector3((i / 10) * row * 0.5f, -row * (2.0f + (i % 10) * 0.5f), -0.01f), new Vector3(row * 0.5f, row * 0.5f));
    }
    // row - size.y is -7 rows: the last of the eight.
    syvelinGui3dEveControls.Place(_delete, new Vector3(0.0f, row - size.y, -0.01f), new Vector3(size.x, row));
    _panel.Update();
  }

  //! The icons of the nodes and their children, each srcId once.
  private static void                   collect(List<Base> nodes, List<Icon> icons)
  {
    foreach (Base node in nodes) {
      foreach (Icon icon in node.icons) {
        // Matched by srcId only: the first icon met keeps its size and position, and a node's
        // icons come before its children's.
        if (!icons.Exists(other => other.srcId == icon.srcId)) {
          icons.Add(icon);
        }
      }
      collect(node.children, icons);
    }
  }

  //! A new icon of the chosen one's values: its part of its atlas, or for a picture of its own the whole texture.
  private static Icon                   copy(Icon icon)
  {
    Texture2D texture = msUtility.Resources().GetTexture2D(icon.srcId);
    SizePx whole = new SizePx { w = texture.width, h = texture.height };
    // Only null parts come from the texture: a 256x128 texture fills size and canvasSize with
    // 256x128.
    return new Icon { srcId = icon.srcId, size = icon.size ?? whole, position = icon.position ?? new PositionPx(), canvasSize = icon.canvasSize ?? whole };
  }
  #endregion
}
