using System;

//! Which of a shutter row's buttons is shown selected: left (close), center (stop) or right (open).
public enum EShutterState
{
  center,
  left,
  right
}

//! A row for a shutter: close, stop and open, the current one shown selected.
public interface syvelinIGui3dEveRowShutterProController : syvelinIGui3dEveRowProController
{
  EShutterState                         state { get; set; }
  bool                                  isTimerMode { set; }
  //! Raised when the user taps a button: state is the tapped one.
  Action<syvelinIGui3dEveRowShutterProController> onStateChange { get; set; }
  void                                  SetIcons(IconModel close, IconModel stop, IconModel open, EShutterState state);
}
