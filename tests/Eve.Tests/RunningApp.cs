using System;
using System.IO;
using UnityEngine;
using Xunit;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

// The app started against the server stand-in as the host starts it, and a second client on the same server
// that sees what the server stores and sends values as the server's other users do.
public sealed class RunningApp : IDisposable
{
    public readonly EveServerProcess server;
    public readonly msAppController app;
    public readonly EveClientController other = new EveClientController();
    /// <summary>
    /// A temp file for this run only; Dispose deletes it.
    /// </summary>
    private readonly string _settings = Path.GetTempFileName();

    public RunningApp(string without = "")
    {
        server = new EveServerProcess(null, without);
        // Points the app at the server on loopback with admin credentials; the file is written and
        // set before the first frame runs.
        File.WriteAllText(_settings, "{\"ip\":\"127.0.0.1\",\"port\":\"" + server.port + "\",\"user\":\"admin\",\"password\":\"admin\",\"displayOrientation\":\"Portrait\"}");
        GameObject go = new GameObject("msAppController");
        app = go.AddComponent<msAppController>();
        app.settingsFile = _settings;
        EngineLoop.Frame();
        other.Connect("127.0.0.1", server.port, "admin", "admin");
    }

    // Shows the page that holds the node, and returns the controller of its row once the rows of the page
    // before are gone (at the end of the frame).
    public IBaseMVController Show(string reference)
    {
        Base node = app.eve.scene.GetComponentByReference(reference);
        app.sceneController.ShowNode(node.parent);
        EngineLoop.Frame();
        return app.sceneController.controllers.Find(c => c.referenceID == reference);
    }

    // The node as the server's other users see it.
    public Base Served(string reference) { return other.scene.GetComponentByReference(reference); }

    // A value set by another user: the server sends it to the app.
    public void FromServer(string reference, object value)
    {
        Base node = Served(reference);
        node.SetValue(value);
        // SetValue alone changes only the second client's copy; DispatchNodeValue sends it through
        // the server to the app.
        other.DispatchNodeValue(node);
    }

    // Runs frames until done holds.
    public void Until(Func<bool> done) { EveServerProcess.Until(done, () => { EngineLoop.Frame(); other.Update(); }); }

    public void Dispose()
    {
        // Destroy takes effect within a frame, so one frame runs before the loop is reset; the
        // client and server are closed after that, and the settings file is deleted last.
        UnityEngine.Object.Destroy(app.gameObject);
        EngineLoop.Frame();
        EngineLoop.Reset();
        other.Close();
        server.Dispose();
        File.Delete(_settings);
    }
}
