using System;

//! A row with a button on each side, to step back and forth.
public interface syvelinIGui3dEveRowSeekerProController : syvelinIGui3dEveRowProController
{
  int                                   direction { set; }
  bool                                  isTimerMode { set; }
  Action<int>                           onSeek { set; }
  void                                  SetIcon(IconModel left, IconModel right);
}
