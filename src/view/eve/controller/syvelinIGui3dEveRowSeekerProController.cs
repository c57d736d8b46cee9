//! A row with a button on each side, to step back and forth.
public interface syvelinIGui3dEveRowSeekerProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel left, IconModel right);
}
