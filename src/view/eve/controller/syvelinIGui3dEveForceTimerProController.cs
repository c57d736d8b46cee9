using System;
using System.Collections.Generic;

//! The forced values of a node over dates (force timer or timer calendar), one row each.
public interface syvelinIGui3dEveForceTimerProController : syvelinIGui3dBaseController
{
  string                                label { set; }
  Action<syvelinIGui3dEveForceTimerProController> onBackCallback { get; set; }
  Action<syvelinIGui3dEveForceTimerProController> onAddCallback { get; set; }
  List<ForceTimerModel>                 GetData();
  syvelinIGui3dEveRowForceTimerProController addEvent(EForceTimerRowStyle style);
  void                                  removeAllItemToList();
}
