using System;

//! The editor of one timer event: its days and its time.
public interface syvelinIGui3dEventProController : syvelinIGui3dBaseController
{
  int                                   maskDays { get; }
  byte                                  hours { get; }
  byte                                  minutes { get; }
  Action<syvelinIGui3dEventProController> onBackCallback { get; set; }
  Action<syvelinIGui3dEventProController> onDeleteCallback { get; set; }
}
