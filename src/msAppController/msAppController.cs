/*
 * Starts the app as a Unity component. Awake publishes the single instance, and Start reads the
 * JSON settings, sets up the screen and connects to the Eve server. Start then builds the managers
 * that depend on the connection and ends by showing the first page. Update drives the syvelin
 * system each frame and then applies what the server sent, and OnDestroy closes the connection. If
 * the connection fails, Start stops early and every manager after it stays null.
 */
using System;
using System.IO;
using UnityEngine;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

// The app's start: reads the settings, sets up the screen, connects to the Eve server, loads its scene,
// and runs the logic tunnel with its ping.
public class msAppController : MonoBehaviour
{
    #region Private Variables

    private static msAppController _instance = null;
    private customAppSettings _settings = null;
    private EveClientController _eve = null;
    private LogicDataTunnelManager _logicDataTunnelManager = null;
    private msLogicPing _logicPing = null;
    private msSceneController _sceneController = null;
    private msNotificationManager _notificationManager = null;

    #endregion

    #region Public Variables

    // The settings file, beside the app unless a full path.
    public string settingsFile = "settings.json";

    public static msAppController instance { get { return _instance; } }
    public customAppSettings settings { get { return _settings; } }
    public IEveClientController eve { get { return _eve; } }
    public LogicDataTunnelManager logicDataTunnelManager { get { return _logicDataTunnelManager; } }
    public msLogicPing logicPing { get { return _logicPing; } }
    public msSceneController sceneController { get { return _sceneController; } }
    public msNotificationManager notificationManager { get { return _notificationManager; } }

    #endregion

    void Awake()
    {
        // Set in Awake so that other components' Start methods can already reach instance.
        _instance = this;
    }

    void Start()
    {
        _settings = System.Text.Json.JsonSerializer.Deserialize<customAppSettings>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, settingsFile)));
        msScreen.Init(msScreen.ToEMsScreenOrientation(_settings.displayOrientation), false);
        gameObject.AddComponent<msScreenUpdater>();
        gameObject.AddComponent<MediaStreamManager>();

        _eve = new EveClientController();
        try {
            // int.Parse runs inside the try, so a port that is not a number is logged and handled
            // like a failed connection.
            _eve.Connect(_settings.ip, int.Parse(_settings.port), _settings.user, _settings.password);
        }
        catch (Exception ex) {
            syvelin.Console.WriteLine("[msAppController] cannot connect to " + _settings.ip + ":" + _settings.port + ": " + ex.Message);
            // Cleared so that Update and OnDestroy skip the connection.
            _eve = null;
            return;
        }
        Scene scene = _eve.scene;
        syvelin.Console.WriteLine("[msAppController] connected to " + _settings.ip + ":" + _settings.port + " (serial " + _eve.serverSerial + ", md5 " + _eve.serverDbMd5 + ")");
        syvelin.Console.WriteLine("[msAppController] scene " + scene.name + " loaded: " + scene.pages.Count + " pages, " + count(scene.pages) + " nodes");

        _notificationManager = new msNotificationManager();
        _notificationManager.Init(new eve_model(msUtility.Resources()));
        _notificationManager.SendInfoToJalrovex(_eve);

        // Attached before the tunnel manager and ping are created, so any change they make to the
        // tunnel node during setup already goes through onLogicDataTunnelChange.
        scene.logicDataTunnel.onValueChangeCallback += onLogicDataTunnelChange;
        _logicDataTunnelManager = new LogicDataTunnelManager(scene.logicDataTunnel, msUtility.InstanceID());
        _logicPing = gameObject.AddComponent<msLogicPing>();
        _logicPing.logicDataTunnelManager = _logicDataTunnelManager;
        _logicPing.onResponseReceived += () => syvelin.Console.WriteLine("[msAppController] logic ping: version " + _logicPing.LogicVersion + ", active " + _logicPing.IsLogicActive);
        _logicPing.Init();

        _sceneController = new msSceneController(_eve);
        _sceneController.ShowNode(scene.pages[0]);
        syvelin.Console.WriteLine("[msAppController] page " + scene.pages[0].name + ": " + _sceneController.controllers.Count + " rows");
    }

    void Update()
    {
        syvelin.Unity.syvelinSystem.Update();
        if (_eve != null) {
            // Applies the server messages queued by the connection's reader thread, here on the
            // main thread.
            _eve.Update();
        }
    }

    void OnDestroy()
    {
        if (_eve != null) {
            _eve.Close();
        }
    }

    private static int count(System.Collections.Generic.List<Base> nodes)
    {
        // Counts the nodes at every depth: two pages with three children each and no deeper nodes
        // give 2 + 6 = 8.
        int n = nodes.Count;
        foreach (Base node in nodes) {
            n += count(node.children);
        }
        return n;
    }

    // No controller dispatches the tunnel node: its messages from the app go to the server here.
    private void onLogicDataTunnelChange(Base sender, EChanger eChanger)
    {
        // Only changes marked EChanger.Model are sent; any other change is ignored here.
        if (eChanger == EChanger.Model) {
            _eve.DispatchNodeValue(sender);
        }
    }
}
