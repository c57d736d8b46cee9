using UnityEngine;

//! One preset colour button of the colour picker: it shows its colour, as bright as the colour is.
public class syvelinGui3dEveRGBPresetButton
{
  private syvelinIGui3dButtonController         _button;
  private Color                                 _color = Color.black;

  #region Properties
  public syvelinIGui3dButtonController  button { get { return _button; } }
  public Color                          color { get { return _color; } set { _color = value; _button.item.mesh.color = new Color(value.r, value.g, value.b); } }
  //! The brightness the preset shows its colour at.
  public float                          shadeAlpha { get { return new HSBColor(_color).b; } }
  #endregion

  public syvelinGui3dEveRGBPresetButton(syvelinIGui3dButtonController button)
  {
    _button = button;
  }
}
