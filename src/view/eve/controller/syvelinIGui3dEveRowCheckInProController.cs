//! A row for a check-in.
public interface syvelinIGui3dEveRowCheckInProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon);
}
