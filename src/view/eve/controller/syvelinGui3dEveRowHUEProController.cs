/*
 * Builds three child controls in Awake and lays them out on every Update over the row's right
 * half. The slider is half the row's height; the colour square and the switch are each one
 * row-height wide at the far right. The colour and the switch state live in fields here, while the
 * slider holds the brightness itself; getBrightness joins the two through HSBColor. Visibility is
 * set only in show(), which runs when lightType or isTimerMode is assigned.
 */
using System;
using UnityEngine;

//! The hue light row: at its right the switch ("_switch") and the colour ("_color", a tap asks for the colour
//! picker; a white light has none), before them the brightness slider ("_brightness"). In the timer modes the
//! controls give way, so that a tap reaches the row.
public class syvelinGui3dEveRowHUEProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowHUEProController
{
  private syvelinIGui3dButtonController         _switch;
  private syvelinIGui3dButtonController         _color;
  private syvelinIGui3dSliderController         _brightness;
  /// <summary>
  /// A colour light shows white until setColor is called.
  /// </summary>
  private Color                                 _colorValue = Color.white;
  private bool                                  _switchValue;
  private bool                                  _isTimerMode;
  private HueLightType                          _lightType;
  private Action<syvelinIGui3dEveRowHUEProController> _onSwitchChangeValue;
  private Action<syvelinIGui3dEveRowHUEProController> _onColorPopUpClick;
  private Action<syvelinIGui3dEveRowHUEProController> _onBrightnessValueChange;

  #region Properties
  public HueLightType                   lightType { set { _lightType = value; show(); } }
  public bool                           SwitchValue { get { return _switchValue; } }
  public Color                          GetColor { get { return _colorValue; } }
  public bool                           isTimerMode { set { _isTimerMode = value; show(); } }
  public Action<syvelinIGui3dEveRowHUEProController> onSwitchChangeValue { get { return _onSwitchChangeValue; } set { _onSwitchChangeValue = value; } }
  public Action<syvelinIGui3dEveRowHUEProController> onColorPopUpClick { get { return _onColorPopUpClick; } set { _onColorPopUpClick = value; } }
  public Action<syvelinIGui3dEveRowHUEProController> onBrightnessValueChange { get { return _onBrightnessValueChange; } set { _onBrightnessValueChange = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    // The click goes through SetSwitchState, which redraws, and only then notifies. A listener
    // reading SwitchValue gets the state after the flip.
    _switch = button("_switch", delegate {
      SetSwitchState(!_switchValue);
      if (_onSwitchChangeValue != null) {
        _onSwitchChangeValue(this);
      }
    });
    _color = button("_color", delegate {
      if (_onColorPopUpClick != null) {
        _onColorPopUpClick(this);
      }
    });
    syvelinGui3dSlider oSlider = syvelinGui3dSystem.Create3dSlider();
    oSlider.name = "_brightness";
    oSlider.transform.parent = transform;
    _brightness = oSlider.syvelinController;
    // Dragging changes the brightness in hundredths.
    _brightness.step = 0.01f;
    // The new value is not passed on; listeners read it through Brightness().
    _brightness.onChangedCallback += (float value) => {
      if (_onBrightnessValueChange != null) {
        _onBrightnessValueChange(this);
      }
    };
  }

  private syvelinIGui3dButtonController button(string name, Action<syvelinSelectionManager.SelectionData> onClicked)
  {
    syvelinGui3dButton oButton = syvelinGui3dSystem.Create3dButton();
    oButton.name = name;
    oButton.transform.parent = transform;
    oButton.syvelinController.item.selectionCallbacks.onClickedCallback += onClicked;
    return oButton.syvelinController;
  }

  private void                          show()
  {
    _switch.item.gameObject.SetActive(!_isTimerMode);
    _brightness.item.gameObject.SetActive(!_isTimerMode);
    // The colour button appears only for HueLightType.Colored and is hidden for every other light
    // type.
    _color.item.gameObject.SetActive(!_isTimerMode && _lightType == HueLightType.Colored);
  }

  //! The colour shown; with its brightness, the slider takes that too.
  public void                           setColor(Color32 color, bool withBrightness = false)
  {
    _colorValue = color;
    if (withBrightness) {
      // Only the brightness part of the colour goes to the slider. _colorValue keeps the full
      // colour, its own brightness included.
      _brightness.value = new HSBColor(_colorValue).b;
    }
    Update();
  }

  public void                           SetSwitchState(bool on)
  {
    _switchValue = on;
    Update();
  }

  public float                          Brightness()
  {
    return _brightness.value;
  }

  //! The colour shown, at the slider's brightness.
  public Color32                        getBrightness()
  {
    // Keeps the hue and saturation of _colorValue and swaps in the slider's brightness. For
    // example, red at full brightness with the slider at 0.5 gives the same red at half
    // brightness.
    HSBColor hsb = new HSBColor(_colorValue);
    hsb.b = _brightness.value;
    return hsb.ToColor();
  }

  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    // The three-argument Color constructor sets alpha to 1, so the square is always opaque.
    _color.item.mesh.color = new Color(_colorValue.r, _colorValue.g, _colorValue.b);
    _switch.item.mesh.color = _switchValue ? syvelin.Unity.Gui.System.skin.selectionColor : syvelinGui3dSystem.backgroundColor;
    _switch.text.text = _switchValue ? "On" : "Off";
    // On a row 10 wide and 1 high, the slider starts at 5 and is 3 wide, ending at 8 where the
    // colour square starts. The switch sits at 9, and the slider is lowered by a quarter height.
    place(_brightness, size.x * 0.5f, -size.y * 0.25f, new Vector3(size.x * 0.5f - 2.0f * size.y, size.y * 0.5f));
    place(_color, size.x - 2.0f * size.y, 0.0f, new Vector3(size.y, size.y));
    place(_switch, size.x - size.y, 0.0f, new Vector3(size.y, size.y));
  }

  /// <summary>
  /// Shared by the slider and the buttons through their common base controller. The -0.01 depth
  /// draws each control in front of the row.
  /// </summary>
  private static void                   place(syvelinIGui3dBaseController control, float x, float y, Vector3 size)
  {
    control.item.transform.localPosition = new Vector3(x, y, -0.01f);
    control.item.size = size;
    control.Update();
  }
  #endregion
}
