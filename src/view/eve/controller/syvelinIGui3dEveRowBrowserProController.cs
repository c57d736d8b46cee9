using System;

//! A row that opens a web page.
public interface syvelinIGui3dEveRowBrowserProController : syvelinIGui3dEveRowProController
{
  bool                                  isTimerMode { set; }
  Action<syvelinIGui3dEveRowBrowserProController> onOpenBrowserCallback { get; set; }
  void                                  SetIcon(IconModel icon);
}
