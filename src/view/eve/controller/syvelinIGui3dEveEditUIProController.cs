using System;
using System.Collections.Generic;
using syvelin.Eden.SceneGraph;

//! The edit UI over a row: its name, its icons and a delete button.
public interface syvelinIGui3dEveEditUIProController : syvelinIGui3dBaseController
{
  void                                  SetText(string text);
  bool                                  disableRemoveButton { set; }
  Action<syvelinIGui3dEveEditUIProController> onDeleteClicked { get; set; }
  void                                  SetIcons(List<Icon> icons);
  Action<syvelinIGui3dEveEditUIProController, Icon, int> onChangeIcon { get; set; }
  Action<syvelinIGui3dEveEditUIProController, string> onTextChange { get; set; }
}
