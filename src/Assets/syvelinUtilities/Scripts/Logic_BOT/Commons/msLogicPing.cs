/*
 * Tracks whether the remote logic is alive by sending a LogicPing request through a
 * LogicDataTunnelManager every UpdateTime seconds and timing the responses. Init subscribes to the
 * manager's message event and starts the co_updater coroutine. Stop undoes both, and Init calls
 * Stop first, so Init can be called again safely. Each matching response refreshes LastPingUpdate
 * and may set LogicVersion. IsLogicActive compares the time since the last response with the
 * interval plus ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class msLogicPing : MonoBehaviour {
    private LogicDataTunnelManager _logicDataTunnelManager = null;
    private System.DateTime _lastPingUpdate = System.DateTime.MinValue;
    private string _logicVersion = "";
    private bool _isThreadUpdaterActive = false;
    /// <summary>
    /// Ping interval in seconds. It also sets the liveness window used by IsLogicActive.
    /// </summary>
    private int _updateSecondTime = 30;

    public delegate void msLogicPingEvent();
    /// <summary>
    /// Invoked after every parsed ping response and again after every wait in co_updater, whether
    /// or not a response came.
    /// </summary>
    public msLogicPingEvent onResponseReceived { get; set; } 

    public LogicDataTunnelManager logicDataTunnelManager
    {
        set { _logicDataTunnelManager = value; }
        get { return _logicDataTunnelManager; }
    }

    public System.DateTime LastPingUpdate
    {
        get { return _lastPingUpdate; }
    }

    public string LogicVersion
    {
        get
        {
            // The getter clears the stored version once the logic is inactive, so a stale version
            // is never reported.
            if (!IsLogicActive) {
                _logicVersion = "";
            }

            return _logicVersion;
        }
    }

    public int UpdateTime {
        get { return _updateSecondTime; }
        set { _updateSecondTime = value; }
    }

    public bool IsLogicActive {
        get {
            // With the default 30 the window is 40 seconds. Before the first response
            // _lastPingUpdate is DateTime.MinValue, so the logic reads as inactive.
            return (System.DateTime.Now - _lastPingUpdate).TotalSeconds < (_updateSecondTime + 10);
        }
    }

    /// <summary>
    /// The manager must be assigned before Init, otherwise nothing is subscribed or started. The
    /// coroutine is started by name so that StopCoroutine("co_updater") in Stop can find it.
    /// </summary>
    public void Init()
    {
        Stop();
        if (_logicDataTunnelManager != null) {
            this._logicDataTunnelManager.onLogicDataProtocolMessageReceive += onLogicDataProtocolMessageReceive;
            _isThreadUpdaterActive = true;
            StartCoroutine("co_updater");
        }
    }

    public void Stop()
    {
        _isThreadUpdaterActive = false;
        StopCoroutine("co_updater");
        if (_logicDataTunnelManager != null) {
            this._logicDataTunnelManager.onLogicDataProtocolMessageReceive -= onLogicDataProtocolMessageReceive;
        }
    }

    /// <summary>
    /// Reacts only to LogicPing responses that carry pluginVersion. The liveness time is refreshed
    /// before decoding, so it counts even when the version cannot be read. DecodeBase64 throws if
    /// the value is not valid Base64.
    /// </summary>
    private void onLogicDataProtocolMessageReceive(LogicDataTunnelProtocol message) { 
        if ( message != null && message.plugin == ELogicDataTunnelPluginType.LogicPing && message.command == ELogicDataTunnelCommandType.Response && 
            message.parameters.ContainsKey("pluginVersion") )
        {
            
            _lastPingUpdate = System.DateTime.Now;
            syvelin.Console.WriteLine("LOGIC PING MESSAGE ARRIVED");
            string pluginVersion = LogicDataTunnelProtocol.DecodeBase64(message.parameters["pluginVersion"]);
            if (!string.IsNullOrEmpty(pluginVersion)) {
                // The first space-separated token must be a date in day/month/year form with
                // two-digit day and month. It is stored as year.month.day with no leading zeros,
                // so a day written 05 becomes 5. When the token does not parse, the previous
                // version is kept.
                string[] valori = pluginVersion.Split(' ');
                if ( valori != null && valori.Length > 0) {
                    System.DateTime pluginDate = System.DateTime.MinValue;
                    if (!string.IsNullOrEmpty(valori[0]) && System.DateTime.TryParseExact(valori[0], "dd'/'MM'/'yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out pluginDate)) {
                        _logicVersion = pluginDate.Year + "." + pluginDate.Month + "." + pluginDate.Day;
                    }
                }

                if (onResponseReceived != null) {
                    onResponseReceived();
                }
            }
            else {
                syvelin.Console.WriteLine("ERROR ON PARSING LOGIC PING MESSAGE");
            }
        }
    }

    /// <summary>
    /// Sends a ping request, waits the interval, fires the callback, and repeats while the flag is
    /// set. The flag is tested only after the wait, so StopCoroutine is what ends the loop at once.
    /// </summary>
    IEnumerator co_updater()
    {
        do {
            if (_logicDataTunnelManager != null) {
                // Requests go to the EVE_Logic receiver with this instance as sender, an empty
                // component reference and no parameters.
                _logicDataTunnelManager.SendMessage(new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.LogicPing, ELogicDataTunnelCommandType.Request, msUtility.InstanceID(), LogicDataTunnelProtocol.EVELogicID, "", new System.Collections.Generic.Dictionary<string, string>()));
                syvelin.Console.WriteLine("LOGIC PING MESSAGE SENDED");
            }
            yield return new WaitForSeconds(_updateSecondTime);
            if (onResponseReceived != null) {
                onResponseReceived();
            }
        } while (_isThreadUpdaterActive);
        syvelin.Console.WriteLine("LOGIC PING co_updater exited");
    }
}
