namespace syvelin
{
    // The app's log, on the standard output.
    public static class Console
    {
        public static void WriteLine(string message) { global::System.Console.WriteLine(message); }
    }
}
