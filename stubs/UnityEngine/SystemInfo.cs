// Stands in for the Unity engine: UnityEngine.SystemInfo. The host or a test sets what the device would report.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static DeviceType deviceType { get; set; } = DeviceType.Desktop;
        /// <summary>
        /// Fixed here; Unity's differs per device.
        /// </summary>
        public static string deviceUniqueIdentifier { get; set; } = "eve-client-device";
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }
}
