using System;
using UnityEngine;

//! A row for an RGB light.
public interface syvelinIGui3dEveRowRGBProController : syvelinIGui3dEveRowProController
{
  Color                                 color { get; set; }
  bool                                  isTimerMode { set; }
  //! Raised when the user taps the colour.
  Action<syvelinIGui3dEveRowRGBProController> onColorPopUpClick { get; set; }
  void                                  SetIcon(IconModel icon);
}
