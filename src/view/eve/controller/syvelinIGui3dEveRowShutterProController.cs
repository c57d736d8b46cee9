//! Which of a shutter row's buttons is shown selected: left (close), center (stop) or right (open).
public enum EShutterState
{
  center,
  left,
  right
}

//! A row for a shutter: close, stop and open, the current one shown selected.
public interface syvelinIGui3dEveRowShutterProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcons(IconModel close, IconModel stop, IconModel open, EShutterState state);
}
