//! A row for a remote scenario.
public interface syvelinIGui3dEveRowRemoteScenarioProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon);
}
