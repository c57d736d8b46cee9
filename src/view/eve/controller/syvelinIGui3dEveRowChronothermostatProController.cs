//! A row for a timed thermostat.
public interface syvelinIGui3dEveRowChronothermostatProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon);
}
