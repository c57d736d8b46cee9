/*
 * Declares a scenario row with write-only flags, a set-only run handler and an icon setter.
 */
using System;

//! A row for a scenario.
public interface syvelinIGui3dEveRowScenarioProController : syvelinIGui3dEveRowProController
{
  bool                                  isActive { set; }
  bool                                  isTimerMode { set; }
  Action                                onRunClick { set; }
  void                                  SetIcon(IconModel icon);
}
