/*
 * Declares a slider row whose value can be read and set, along with write-only layout and mode
 * settings.
 */
using System;

//! A row with a slider.
public interface syvelinIGui3dEveRowSliderProController : syvelinIGui3dEveRowProController
{
  float                                 Value { get; set; }
  float                                 zHeigthNumericPad { set; }
  bool                                  isTimerMode { set; }
  /// <summary>
  /// += compiles here, since it reads the property and then sets it.
  /// </summary>
  Action<syvelinIGui3dEveRowSliderProController> onValueChange { get; set; }
  void                                  SetIcon(IconModel icon);
}
