/*
 * Declares a text-entry row: write-only display flags and a SetValue/GetValue method pair for the
 * text.
 */
using System;

//! A row with a text entry.
public interface syvelinIGui3dEveInputTextProController : syvelinIGui3dEveRowProController
{
  bool                                  isAlwaysOpen { set; }
  bool                                  isPassword { set; }
  bool                                  isFeedbackBarVisible { set; }
  bool                                  isTimerMode { set; }
  /// <summary>
  /// This is a delegate property, not an event: += reads it, combines the handlers and sets it
  /// back.
  /// </summary>
  Action<syvelinIGui3dEveInputTextProController> onValueChange { get; set; }
  void                                  SetValue(string value);
  string                                GetValue();
}
