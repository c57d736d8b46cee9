//! A row for a dimmer: a switch and a level.
public interface syvelinIGui3dEveRowWidgetDimmerProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel iconOff, IconModel iconOn);
}
