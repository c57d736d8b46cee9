using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using Xunit;

// The server stand-in as a process on a free local port, serving the sample scene or the scene file given
// (without the text given, if any).
public sealed class EveServerProcess : IDisposable
{
    public readonly int port;
    private readonly Process _process;

    public EveServerProcess(string scene = null, string without = "")
    {
        // Trimming a trailing separator makes Name the last folder rather than empty.
        DirectoryInfo bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/', '\\'));
        string root = bin.FullName;
        while (!File.Exists(Path.Combine(root, "stubs", "EveServer", "scene.json"))) root = Path.GetDirectoryName(root);
        // Port 0 lets the OS pick a free port; the listener is stopped so the server process can
        // bind it.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        scene = scene ?? Path.Combine(root, "stubs", "EveServer", "scene.json");
        // The stripped text goes to a temp copy, so the scene file given is never changed.
        if (without != "") { string text = File.ReadAllText(scene).Replace(without, ""); File.WriteAllText(scene = Path.GetTempFileName(), text); }

        // Uses the dotnet host the test runs under when DOTNET_HOST_PATH is set, else dotnet on
        // the PATH.
        ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { RedirectStandardOutput = true };
        // The test's own last two folders, configuration and framework, pick the matching build of
        // the server.
        start.ArgumentList.Add(Path.Combine(root, "stubs", "EveServer", "bin", bin.Parent.Name, bin.Name, "EveServer.dll"));
        start.ArgumentList.Add(scene);
        start.ArgumentList.Add(port.ToString());
        start.ArgumentList.Add("SN-1");
        ManualResetEventSlim listening = new ManualResetEventSlim();
        _process = new Process { StartInfo = start };
        // Subscribed before Start so the "listening" line cannot be missed.
        _process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("listening")) listening.Set(); };
        _process.Start();
        _process.BeginOutputReadLine();
        Assert.True(listening.Wait(30000), "the server stand-in did not start");
        // Only the temp copy is deleted, and only after the server says it is listening.
        if (without != "") File.Delete(scene);
    }

    public void Dispose()
    {
        _process.Kill();
        _process.Dispose();
    }

    // Runs step until done holds, for at most 10 s.
    public static void Until(Func<bool> done, Action step)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // Checks done before each step, sleeping 10 ms between tries.
        while (!done() && clock.ElapsedMilliseconds < 10000) {
            step();
            Thread.Sleep(10);
        }
        // Re-checks done so a timeout fails the test instead of returning quietly.
        Assert.True(done());
    }
}

public class ClientTests
{
    [Fact]
    public void DispatchedValueComesBackToEveryClientAsInput()
    {
        using (EveServerProcess server = new EveServerProcess()) {
            EveClientController a = new EveClientController(), b = new EveClientController();
            a.Connect("127.0.0.1", server.port, "admin", "admin");
            b.Connect("127.0.0.1", server.port, "admin", "admin");
            // The serial is the one passed to the server on its command line.
            Assert.Equal("SN-1", b.serverSerial);

            Base nodeA = a.scene.GetComponentByReference("145"), nodeB = b.scene.GetComponentByReference("145");
            string changes = "";
            nodeA.onValueChangeCallback += (n, c) => changes += " a" + c;
            nodeB.onValueChangeCallback += (n, c) => changes += " b" + c;
            nodeA.SetValue(1);
            a.DispatchNodeValue(nodeA);
            // The node stays pending from dispatch until the server's echo arrives.
            Assert.True(nodeA.isWaitingResponse);

            // Each client is pumped by its own Update; even the sender must see the change come
            // back as Input.
            EveServerProcess.Until(() => changes.Contains("aInput") && changes.Contains("bInput"), () => { a.Update(); b.Update(); });
            Assert.Equal(1, ((syvelin.Eden.SceneGraph.Switch)nodeB).value);
            Assert.False(nodeA.isWaitingResponse);
            a.Close();
            b.Close();
        }
    }

    [Fact]
    public void DispatchedTimerComesBackAsGuiTimerChange()
    {
        using (EveServerProcess server = new EveServerProcess()) {
            EveClientController a = new EveClientController();
            a.Connect("127.0.0.1", server.port, "admin", "admin");
            Base node = a.scene.GetComponentByReference("145");
            SceneWeekTimer timer = new SceneWeekTimer("week");
            timer.AddEvent(7, 30, 0, 0x81, 0, "1");
            node.SetTimer(timer);
            SceneWeekTimer got = null;
            // Only changes reported as coming from the GUI count.
            node.onTimerChangeCallback += (n, t, c) => { if (c == EChanger.GUI) got = t; };
            a.DispatchTimer(timer);

            EveServerProcess.Until(() => got != null, a.Update);
            Assert.Equal(30, got.events[0].minutes);
            // Once read back, the timer is no longer awaiting a response.
            Assert.False(node.IsWaitingTimerResponse(got));
            a.Close();
        }
    }
}
