using System;

//! A row with an on/off switch.
public interface syvelinIGui3dEveRowSwitchProController : syvelinIGui3dEveRowProController
{
  bool                                  SwitchValue { get; }
  bool                                  isTimerMode { set; }
  //! Raised when the user turns the switch.
  Action<syvelinIGui3dEveRowSwitchProController> onSwitchChangeValue { get; set; }
  void                                  SetIcon(IconModel iconOff, IconModel iconOn);
  void                                  SetSwitchState(bool on);
}
