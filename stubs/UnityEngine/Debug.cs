// Stands in for the Unity engine: UnityEngine.Debug, writing to the console.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { global::System.Console.WriteLine(message); }
        public static void LogWarning(object message) { global::System.Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { global::System.Console.Error.WriteLine("Error: " + message); }
    }
}
