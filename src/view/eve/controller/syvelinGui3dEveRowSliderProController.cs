using System;
using UnityEngine;

//! The slider row: the slider ("_slider", 0 to 1 by hundredths, shown in percent) over the right half of the row.
//! A tap or a drag on it sets the value and calls onValueChange. In the timer and edit modes the slider is hidden,
//! and a tap on the row goes to its options.
public class syvelinGui3dEveRowSliderProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowSliderProController
{
  private syvelinIGui3dSliderController         _slider;
  private float                                 _zHeigthNumericPad;
  private Action<syvelinIGui3dEveRowSliderProController> _onValueChange;

  #region Properties
  public float                          Value { get { return _slider.value; } set { _slider.value = value; } }
  //! The depth of the numeric pad that would type the value in.
  public float                          zHeigthNumericPad { set { _zHeigthNumericPad = value; } }
  public bool                           isTimerMode { set { _slider.item.gameObject.SetActive(!value); } }
  public Action<syvelinIGui3dEveRowSliderProController> onValueChange { get { return _onValueChange; } set { _onValueChange = value; } }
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

  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    syvelinGui3dEveControls.Place(_slider, new Vector3(size.x * 0.5f, 0.0f, -0.01f), new Vector3(size.x * 0.5f, size.y));
  }
  #endregion
}
