using System;

//! One forced value of the force timer pane: its dates and the control that sets the value.
public interface syvelinIGui3dEveRowForceTimerProController : syvelinIGui3dBaseController
{
  DateTime                              startDateTime { set; }
  DateTime                              endDateTime { set; }
  EForceTimerRowStyle                   uiStyle { set; }
  void                                  AddComponent(syvelinIGui3dBaseController component);
}
