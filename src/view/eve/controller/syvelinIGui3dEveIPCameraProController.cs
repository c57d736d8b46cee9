using System;

//! A row showing an IP camera, or its icon.
public interface syvelinIGui3dEveIPCameraProController : syvelinIGui3dEveRowProController
{
  bool                                  isInteractive { set; }
  bool                                  isTimerMode { set; }
  Action<syvelinIGui3dEveIPCameraProController> onClickCamera { get; set; }
  void                                  setIcon(IconModel icon);
}
