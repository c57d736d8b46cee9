using System;

//! A date chosen on the row.
public delegate void syvelinGui3dEveRowDatePickerProEvent(syvelinIGui3dEveRowDatePickerProController sender);

//! A row choosing a date, or a date and time.
public interface syvelinIGui3dEveRowDatePickerProController : syvelinIGui3dEveRowProController
{
  /// <summary>
  /// Write-only, like isTimerMode: callers cannot read the mode back.
  /// </summary>
  bool                                  dateOnly { set; }
  DateTime                              Value { get; set; }
  syvelinGui3dEveRowDatePickerProEvent  onValueChange { get; set; }
  bool                                  isTimerMode { set; }
  void                                  SetIcon(IconModel icon);
}
