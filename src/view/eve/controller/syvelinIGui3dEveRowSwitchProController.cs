//! A row with an on/off switch.
public interface syvelinIGui3dEveRowSwitchProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel iconOff, IconModel iconOn);
}
