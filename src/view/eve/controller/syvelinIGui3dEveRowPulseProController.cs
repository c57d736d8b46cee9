/*
 * Declares a pulse-button row whose state and handler are write-only.
 */
using System;

//! A row for a pulse button.
public interface syvelinIGui3dEveRowPulseProController : syvelinIGui3dEveRowProController
{
  bool                                  isPressed { set; }
  bool                                  isTimerMode { set; }
  /// <summary>
  /// This is set-only, so a handler is assigned and can never be added with +=.
  /// </summary>
  Action<bool>                          onPulse { set; }
  void                                  SetIcon(IconModel icon);
}
