//! The remote scenario row: the scenario row, for a scenario of a remote server.
public class syvelinGui3dEveRowRemoteScenarioProController : syvelinGui3dEveRowScenarioProController, syvelinIGui3dEveRowRemoteScenarioProController
{
}
