// The plugins of the logic tunnel: ToString().ToLower() of a name is its wire form.
public enum ELogicDataTunnelPluginType
{
    Unknown,
    UPnP,
    GoTo,
    Message,
    Form,
    Alexa,
    Onvif,
    Bot,
    PowerMeter,
    RGBLight,
    ForceTimer,
    Timer,
    CheckIn,
    TimerCalendar,
    LogicPing,
    RemoteScenario
}
