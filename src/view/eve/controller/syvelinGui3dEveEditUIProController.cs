using System;
using System.Collections.Generic;
using UnityEngine;
using syvelin.Eden.SceneGraph;

//! The edit UI: a panel with the name field ("_name": a tap focuses it, typed text goes in, Enter confirms it
//! through onTextChange), a button per icon ("_icon0".., a tap hands that icon to onChangeIcon),
//! and the delete button ("_delete", onDeleteClicked).
public class syvelinGui3dEveEditUIProController : MonoBehaviour, syvelinIGui3dEveEditUIProController
{
  private syvelinGui3dButtonController          _panel = new syvelinGui3dButtonController();
  private syvelinIGui3dButtonController         _name;
  private syvelinIGui3dButtonController         _delete;
  private syvelinGui3dMeshText                  _nameText;
  private List<syvelinIGui3dButtonController>   _icons = new List<syvelinIGui3dButtonController>();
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
    _panel.item.onSizeChangedCallback += (syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize) => layout();
    _name = syvelinGui3dEveControls.Button(transform, "_name", delegate { _isTyping = _nameText.editable = true; });
    _nameText = (syvelinGui3dMeshText) _name.text;
    _delete = syvelinGui3dEveControls.Button(transform, "_delete", delegate { if (_onDeleteClicked != null) _onDeleteClicked(this); });
    _delete.text.text = "Delete";
  }

  void                                  OnDestroy()
  {
    _panel.onDestroy();
  }

  //! Each frame, the typed text goes into the focused name field.
  void                                  Update()
  {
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
      Destroy(oIcon.item.gameObject);
    }
    _icons.Clear();
    for (int i = 0; i < icons.Count; i++) {
      int id = i;
      _icons.Add(syvelinGui3dEveControls.Button(transform, "_icon" + i, delegate { if (_onChangeIcon != null) _onChangeIcon(this, icons[id], id); }));
      _icons[i].text.text = icons[i].srcId;
    }
    layout();
  }

  //! The name on the first row, the icons side by side on the second, the delete button on the last.
  private void                          layout()
  {
    Vector3 size = _panel.item.size;
    float row = size.y / 8.0f;
    syvelinGui3dEveControls.Place(_name, new Vector3(0.0f, 0.0f, -0.01f), new Vector3(size.x, row));
    for (int i = 0; i < _icons.Count; i++) {
      syvelinGui3dEveControls.Place(_icons[i], new Vector3(i * row, -row, -0.01f), new Vector3(row, row));
    }
    syvelinGui3dEveControls.Place(_delete, new Vector3(0.0f, row - size.y, -0.01f), new Vector3(size.x, row));
    _panel.Update();
  }
  #endregion
}
