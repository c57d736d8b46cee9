using System;
using UnityEngine;

//! The dimmer row: the switch row with the level slider ("_slider", 0 to 1 by hundredths, shown in percent)
//! before the switch. A tap or a drag on the slider sets the level and calls onValueChange. In the timer and edit
//! modes the slider is hidden with the switch.
public class syvelinGui3dEveRowWidgetDimmerProController : syvelinGui3dEveRowSwitchProController, syvelinIGui3dEveRowWidgetDimmerProController
{
  private syvelinIGui3dSliderController         _slider;
  private Action<syvelinIGui3dEveRowWidgetDimmerProController> _onValueChange;

  #region Properties
  public float                          Value { get { return _slider.value; } set { _slider.value = value; } }
  public override bool                  isTimerMode { set { base.isTimerMode = value; _slider.item.gameObject.SetActive(!value); } }
  public Action<syvelinIGui3dEveRowWidgetDimmerProController> onValueChange { get { return _onValueChange; } set { _onValueChange = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    _slider = syvelinGui3dEveControls.PercentSlider(transform, delegate {
      if (_onValueChange != null) {
        _onValueChange(this);
      }
    });
  }

  //! The slider takes the right half of the row, up to the switch.
  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    syvelinGui3dEveControls.Place(_slider, new Vector3(size.x * 0.5f, 0.0f, -0.01f), new Vector3((size.x * 0.5f) - (size.y * 2.0f), size.y));
  }
  #endregion
}
