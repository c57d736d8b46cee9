//! A row showing a value by its icon's colour.
public interface syvelinIGui3dEveRowInfoColorProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon, float scale);
}
