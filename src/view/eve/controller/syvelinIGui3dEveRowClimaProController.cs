//! A row for a climate control.
public interface syvelinIGui3dEveRowClimaProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon);
}
