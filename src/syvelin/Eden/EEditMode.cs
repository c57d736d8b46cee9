namespace syvelin.Eden
{
    // What a row is being edited for: its value (Normal), its label and icons, its timers, favourites or info.
    public enum EEditMode
    {
        Normal,
        EditUI,
        Timer,
        Favorites,
        ForceTimer,
        TimerCalendar,
        Info,
        Recording,
        Zwave
    }
}
