using System;
using UnityEngine;

//! A pop-up over the page: a title bar with an icon, and the list of what it shows.
public interface syvelinIGui3dEvePopUpProController : syvelinIGui3dBaseController
{
  Texture2D                             iconTexture { set; }
  Color32                               iconColor { set; }
  Vector2                               iconTextureOffset { set; }
  Vector2                               iconTextureSize { set; }
  string                                title { get; set; }
  syvelinGui3dEvePopUpList              list { get; }
  Action<syvelinIGui3dEvePopUpProController> onClosePopUp { get; set; }
  void                                  ClosePopUp(bool animated);
}
