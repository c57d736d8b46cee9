//! A row for an RGB light.
public interface syvelinIGui3dEveRowRGBProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon);
}
