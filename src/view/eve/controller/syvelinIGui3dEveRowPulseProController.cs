//! A row for a pulse button.
public interface syvelinIGui3dEveRowPulseProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon);
}
