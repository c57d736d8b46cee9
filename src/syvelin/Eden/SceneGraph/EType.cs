/*
 * Names the node types. Scene.LoadNode parses the JSON "type" text against these names and builds
 * the class that has the same name, or a plain Base when there is none. None, the first member, is
 * what a missing or unknown type gives.
 */
namespace syvelin.Eden.SceneGraph
{
    // The node types; a scene file names them in "type".
    public enum EType
    {
        None, Page, BarGraph, BroadcastMessage, Browser, Chart, CheckIn, Clima, ColorPreset, Combo, CustomWidget, DatePicker,
        Dimmer, Dynamic, DynamicWebPage, Form, GoTo, HUELight, IBeacon, IPCamera, IPCameraImage, Image, Info, InfoColor,
        InfoText, KeyPad, Label, ListView, Lock, LogicDataTunnel, MainBar, MediaController, MultimediaDevice, NavigationPad,
        PowerMeter, Pulse, RGBLight, RemoteControl, RemoteScenario, Scenario, Seat, Seeker, Shell, Shutter, Slider, Switch,
        TabBar, TextEntry, Thermostat, Time, TimeInterval, TimedThermostat, TimerEditor, Tuner, Web, WeekTimer,
        WeekTimerCalendar, WidgetDimmer, WidgetThermostat
    }
}
