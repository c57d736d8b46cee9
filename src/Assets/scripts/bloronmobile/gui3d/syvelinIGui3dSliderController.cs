using System;
using UnityEngine;

//! Formats a slider's value for its text.
public delegate string syvelinSliderFormatInfoCallback(float value);

//! A slider along its item's x axis: slider is the filled part, text shows the value.
public interface syvelinIGui3dSliderController : syvelinIGui3dBaseController
{
  float                                 value { get; set; }
  float                                 min { get; set; }
  float                                 max { get; set; }
  float                                 step { set; }
  string                                suffix { set; }
  syvelinSliderFormatInfoCallback       onFormatInfoCallback { get; set; }
  bool                                  moveInfoWithSlider { set; }
  syvelinIGui3dItem                     slider { get; }
  //! Raised when the user changes the value.
  Action<float>                         onChangedCallback { get; set; }
  void                                  SetValueFromRayCast(RaycastHit hit);
}
