using System;
using UnityEngine;

//! The RGB light row: its colour ("_color") at the right; a tap on it asks for the colour picker.
//! In the timer and edit modes the colour is hidden, and a tap on the row goes to its options.
public class syvelinGui3dEveRowRGBProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowRGBProController
{
  private syvelinIGui3dButtonController         _color;
  private Color                                 _colorValue = Color.black;
  private Action<syvelinIGui3dEveRowRGBProController> _onColorPopUpClick;

  #region Properties
  public Color                          color { get { return _colorValue; } set { _colorValue = value; Update(); } }
  public bool                           isTimerMode { set { _color.item.gameObject.SetActive(!value); } }
  public Action<syvelinIGui3dEveRowRGBProController> onColorPopUpClick { get { return _onColorPopUpClick; } set { _onColorPopUpClick = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    _color = syvelinGui3dEveControls.Button(transform, "_color", delegate {
      if (_onColorPopUpClick != null) {
        _onColorPopUpClick(this);
      }
    });
  }

  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    _color.item.mesh.color = _colorValue;
    syvelinGui3dEveControls.Place(_color, new Vector3(size.x - size.y, 0.0f, -0.01f), new Vector3(size.y, size.y));
  }
  #endregion
}
