/*
 * Declares a remote-scenario row; its members match syvelinIGui3dEveRowScenarioProController, but
 * neither interface extends the other.
 */
using System;

//! A row for a remote scenario.
public interface syvelinIGui3dEveRowRemoteScenarioProController : syvelinIGui3dEveRowProController
{
  bool                                  isActive { set; }
  bool                                  isTimerMode { set; }
  /// <summary>
  /// This is set-only, so the handler must be assigned; += does not compile.
  /// </summary>
  Action                                onRunClick { set; }
  void                                  SetIcon(IconModel icon);
}
