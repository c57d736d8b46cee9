using System;
using UnityEngine;

//! The kind of light: white only, or coloured.
public enum HueLightType
{
  White,
  Colored
}

//! A row for a light with a switch, a brightness and a colour that opens the colour picker.
public interface syvelinIGui3dEveRowHUEProController : syvelinIGui3dEveRowProController
{
  HueLightType                          lightType { set; }
  bool                                  SwitchValue { get; }
  Color                                 GetColor { get; }
  bool                                  isFeedbackBarVisible { set; }
  bool                                  isTimerMode { set; }
  Action<syvelinIGui3dEveRowHUEProController> onSwitchChangeValue { get; set; }
  Action<syvelinIGui3dEveRowHUEProController> onColorPopUpClick { get; set; }
  Action<syvelinIGui3dEveRowHUEProController> onBrightnessValueChange { get; set; }
  void                                  setColor(Color32 color, bool withBrightness = false);
  void                                  SetSwitchState(bool on);
  float                                 Brightness();
  Color32                               getBrightness();
}
