using System;

//! A row tuning a value up and down by steps.
public interface syvelinIGui3dEveRowTunerProController : syvelinIGui3dEveRowProController
{
  /// <summary>
  /// The tuner implementation clamps what it is given to its range.
  /// </summary>
  float                                 Value { get; set; }
  float                                 zHeigthNumericPad { set; }
  bool                                  isTimerMode { set; }
  Action<syvelinIGui3dEveRowTunerProController> onValueChange { get; set; }
  void                                  setIcons(IconModel minusIcon, IconModel rowIcon, IconModel plusIcon);
}
