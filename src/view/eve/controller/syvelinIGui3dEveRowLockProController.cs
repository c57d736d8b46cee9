/*
 * Declares a lock row: write-only state and a set-only click handler.
 */
using System;

//! A row for a lock.
public interface syvelinIGui3dEveRowLockProController : syvelinIGui3dEveRowProController
{
  bool                                  isOpen { set; }
  bool                                  isTimerMode { set; }
  /// <summary>
  /// With no getter, += won't compile, so the handler must be assigned.
  /// </summary>
  Action                                onLockClick { set; }
  void                                  SetIcon(IconModel icon);
}
