// The engine's part: sets the screen, creates the app's main GameObject with its start behaviour and runs frames
// until stopped (Ctrl+C), or for the number of seconds given on the command line.
using System.Diagnostics;
using System.Threading;
using UnityEngine;

Screen.width = 1080;
Screen.height = 1920;
new GameObject("msAppController").AddComponent<msAppController>();

double seconds = args.Length > 0 ? double.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : double.MaxValue;
Stopwatch clock = Stopwatch.StartNew();
double last = 0;
while (clock.Elapsed.TotalSeconds < seconds)
{
    double now = clock.Elapsed.TotalSeconds;
    EngineLoop.Frame((float)(now - last));
    last = now;
    Thread.Sleep(16);
}
