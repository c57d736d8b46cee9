// Stands in for the Unity engine: UnityEngine.Application. The host or a test sets the platform.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        // The last URL passed to OpenURL (nothing is opened).
        public static string openedURL { get; set; }

        public static void OpenURL(string url) { openedURL = url; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WSAPlayerX86, WSAPlayerX64, WSAPlayerARM }
}
