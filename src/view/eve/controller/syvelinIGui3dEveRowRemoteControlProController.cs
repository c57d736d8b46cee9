//! A row for a remote control.
public interface syvelinIGui3dEveRowRemoteControlProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon);
}
