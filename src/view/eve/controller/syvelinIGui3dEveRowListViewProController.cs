using System;

//! A row that opens the pop-up listing a list view's components.
public interface syvelinIGui3dEveRowListViewProController : syvelinIGui3dEveRowProController
{
  bool                                  isTimerMode { set; }
  Action<syvelinIGui3dEveRowListViewProController> onListViewPopUpClick { get; set; }
  void                                  SetIcon(IconModel icon);
}
