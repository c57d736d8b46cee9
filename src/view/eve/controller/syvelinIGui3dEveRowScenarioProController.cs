//! A row for a scenario.
public interface syvelinIGui3dEveRowScenarioProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon);
}
