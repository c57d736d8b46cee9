using System;
using UnityEngine;

//! A row for an RGB light.
public interface syvelinIGui3dEveRowRGBProController : syvelinIGui3dEveRowProController
{
  Color                                 color { get; set; }
  bool                                  isTimerMode { set; }
  Action<syvelinIGui3dEveRowRGBProController> onColorChange { get; set; }
  void                                  SetIcon(IconModel icon);
}
