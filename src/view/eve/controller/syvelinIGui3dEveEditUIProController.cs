using System;
using System.Collections.Generic;

//! The edit pane of a node: its label and its icons, and the button that removes the node.
public interface syvelinIGui3dEveEditUIProController : syvelinIGui3dBaseController
{
  bool                                  disableRemoveButton { set; }
  Action<syvelinIGui3dEveEditUIProController> onDeleteClicked { get; set; }
  Action<syvelinIGui3dEveEditUIProController, syvelin.Eden.SceneGraph.Icon, int> onChangeIcon { get; set; }
  Action<syvelinIGui3dEveEditUIProController, string> onTextChange { get; set; }
  void                                  SetText(string text);
  void                                  SetIcons(List<syvelin.Eden.SceneGraph.Icon> icons);
}
