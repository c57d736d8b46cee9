//! A row for a lock.
public interface syvelinIGui3dEveRowLockProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon);
}
