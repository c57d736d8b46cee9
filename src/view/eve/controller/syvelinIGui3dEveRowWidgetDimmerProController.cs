using System;

//! A row for a dimmer: a switch and a level.
public interface syvelinIGui3dEveRowWidgetDimmerProController : syvelinIGui3dEveRowSwitchProController
{
  float                                 Value { get; set; }
  Action<syvelinIGui3dEveRowWidgetDimmerProController> onValueChange { get; set; }
}
