/*
 * Defines the JSON message used over the logic data tunnel, and how it is written and read.
 * ToString builds the JSON by string concatenation, with parameter values in Base64. Two static
 * parsers turn a fastJSON string or an already parsed dictionary back into a message. They return
 * null unless the message is addressed to the given id or to the broadcast id and has every
 * required field. Only the string parser enforces timestamp order, through the static _lastMessage
 * shared by all calls.
 */
using UnityEngine;
using System.Collections.Generic;
using syvelin.Eden.SceneGraph;
using fastJSON;


/// <summary>
/// A pair of id and name strings, both starting empty.
/// </summary>
[System.Serializable]
internal class FormListDataModel {
        private string _id = "";

        public string id {
            get { return _id; }
            set { _id = value; }
        }

        private string _name = "";

        public string name {
            get { return _name; }
            set { _name = value; }

        }
    }

    /// <summary>
    /// Same id and name shape as FormListDataModel.
    /// </summary>
    [System.Serializable]
    internal class StringListDataModel {
        private string _id = "";

        public string id {
            get { return _id; }
            set { _id = value; }
        }

        private string _name = "";

        public string name {
            get { return _name; }
            set { _name = value; }

        }
    }

public class LogicDataTunnelProtocol
{
    private static string EVE_LOGIC_ID = "EVE_Logic";
    private static string EVE_BROADCAST_ID = "EVE_Broadcast";
    private static string EVE_CLOUD_ID = "JALROVEX_Cloud";
	/// <summary>
	/// Timestamp of the last message the string parser accepted. It is shared across all instances
	/// and calls, and older messages are rejected against it.
	/// </summary>
	private static System.DateTime _lastMessage = System.DateTime.MinValue;

    private ELogicDataTunnelPluginType _plugin = ELogicDataTunnelPluginType.Unknown;
    private ELogicDataTunnelCommandType _command = ELogicDataTunnelCommandType.Unknown;
    /// <summary>
    /// The constructor always overwrites this with its argument, so it can end up null.
    /// </summary>
    private Dictionary<string, string> _parameters = new Dictionary<string, string>();
    private string _senderID = "";
    private string _receiverID = "";
    private string _componentReference = "";

    /// <summary>
    /// A null parameters argument is stored as null. ToString handles that case, and both parsers
    /// always pass a dictionary.
    /// </summary>
    public LogicDataTunnelProtocol(ELogicDataTunnelPluginType plugin, ELogicDataTunnelCommandType command, string senderID, string receiverID, string componentReference, Dictionary<string, string> parameters = null)
    {
        this._plugin = plugin;
        this._command = command;
        this._parameters = parameters;
        this._senderID = senderID;
        this._receiverID = receiverID;
        this._componentReference = componentReference;
    }

    public ELogicDataTunnelPluginType plugin
    {
    get { return _plugin; }
    }

    public ELogicDataTunnelCommandType command
    {
    get { return _command; }
    }

    public System.Collections.Generic.Dictionary<string, string> parameters
    {
    get { return _parameters; }
    }

    public string senderID
    {
    get { return _senderID; }
    }

    public string receiverID
    {
    get { return _receiverID; }
    }

    public string componentReference
    {
        get { return _componentReference; }
    }

    public static string EVELogicID
    {
        get { return EVE_LOGIC_ID; }
    }

    public static string EVEBroadcastID
    {
        get { return EVE_BROADCAST_ID; }
    }

    /// <summary>
    /// Plugin and command are written as lowercased enum names, matching what the parsers switch
    /// on. The timestamp is DateTime.Now in the current culture's default format, which the string
    /// parser reads back with DateTime.TryParse.
    /// </summary>
    public override string ToString()
    {
        string ret = "";
        // Backslashes are escaped first, then quotes, so that the backslashes added for quotes are
        // not doubled again.
        string componentReference = _componentReference.Replace("\\", "\\\\").Replace("\"", "\\\"");
        // With null or empty parameters the parameters array is left out entirely rather than
        // written empty.
        if (_parameters != null && _parameters.Count > 0) {
            ret = "{ \"plugin\":\"" + _plugin.ToString().ToLower() + "\"," +
                                   "\"command\":\"" + _command.ToString().ToLower() + "\"," + 
                                   "\"sender\":\"" + _senderID + "\"," +
                                   "\"receiver\":\"" + _receiverID + "\"," +
                                    "\"timestamp\":\"" + System.DateTime.Now.ToString() + "\"," +
                                    "\"componentreference\":\"" + componentReference + "\"," +
                                   "\"parameters\":[";

            foreach (var curParameter in parameters) {
                // Keys are written as they are, and values are Base64 encoded. Each entry gets a
                // trailing comma.
                ret += "{\"key\":\"" + curParameter.Key + "\",\"value\":\"" + LogicDataTunnelProtocol.EncodeBase64(curParameter.Value) + "\"}" + ",";
            }

            // Drops the final comma. Count is at least one on this branch, so there is always one
            // to drop.
            ret = ret.Substring(0, ret.Length - 1);
            ret += "]}";
        }
        else {
            ret = "{ \"plugin\":\"" + _plugin.ToString().ToLower() + "\"," +
                                  "\"command\":\"" + _command.ToString().ToLower() + "\"," + 
                                  "\"sender\":\"" + _senderID + "\"," +
                                  "\"receiver\":\"" + _receiverID + "\"," +
                                   "\"timestamp\":\"" + System.DateTime.Now.ToString() + "\"," +
                                   "\"componentreference\":\"" + componentReference + "\"}";
        }
        return ret;

    }

    /// <summary>
    /// Returns null when json is empty, when there is no receiver, when the receiver is neither id
    /// nor EVE_Broadcast, when a required field is missing, or when the timestamp is older than
    /// _lastMessage. Any exception, including text that does not parse into a dictionary, is logged
    /// and also gives null.
    /// </summary>
    public static LogicDataTunnelProtocol ToLogicDataTunnelProtocol(string json, string id )
    {
        LogicDataTunnelProtocol ret = null;

        if (!System.String.IsNullOrEmpty(json))
        {
            try
            {
                System.Collections.Generic.Dictionary<string, object> jsonParse = (fastJSON.JSON.Parse(json) as System.Collections.Generic.Dictionary<string, object>);
                if (jsonParse.ContainsKey("receiver")) {
                    string receiver = jsonParse["receiver"].ToString();
                    if (receiver == id || receiver == EVE_BROADCAST_ID) {
						System.DateTime timestamp = System.DateTime.MinValue;
						// A timestamp that is present but unparsable takes _lastMessage's value,
						// so it passes the order check. A missing timestamp fails the ContainsKey
						// test below anyway.
						if (jsonParse.ContainsKey("timestamp") && !System.DateTime.TryParse(jsonParse["timestamp"].ToString(), out timestamp)) {
							timestamp = _lastMessage;
						}
						// Equal timestamps are accepted. For example, with 10:00:05 last accepted,
						// a message stamped 10:00:04 is dropped and one stamped 10:00:05 is kept.
						if (jsonParse.ContainsKey("plugin") && jsonParse.ContainsKey("command") && jsonParse.ContainsKey("sender") && jsonParse.ContainsKey("timestamp") && jsonParse.ContainsKey("componentreference") && _lastMessage <= timestamp) {
                            ELogicDataTunnelPluginType plugin = ELogicDataTunnelPluginType.Unknown;
                            ELogicDataTunnelCommandType command = ELogicDataTunnelCommandType.Unknown;
                            System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
                            string senderID = "";
                            string receiverID = "";
                            string componentReference = "";
                            // The plugin name is lowercased before matching, and any unlisted name
                            // becomes Unknown rather than failing.
                            switch (jsonParse["plugin"].ToString().ToLower()) {
								case "upnp": plugin = ELogicDataTunnelPluginType.UPnP; break;
								case "goto": plugin = ELogicDataTunnelPluginType.GoTo; break;
								case "message" : plugin = ELogicDataTunnelPluginType.Message; break;
								case "form" : plugin = ELogicDataTunnelPluginType.Form; break;
								case "alexa" : plugin = ELogicDataTunnelPluginType.Alexa; break;
								case "onvif" : plugin = ELogicDataTunnelPluginType.Onvif; break;
								case "bot" : plugin = ELogicDataTunnelPluginType.Bot; break;
                                case "powermeter" : plugin = ELogicDataTunnelPluginType.PowerMeter; break;
                                case "rgblight": plugin = ELogicDataTunnelPluginType.RGBLight; break;
                                case "forcetimer": plugin = ELogicDataTunnelPluginType.ForceTimer; break;
                                case "timer": plugin = ELogicDataTunnelPluginType.Timer; break;
                                case "checkin" : plugin = ELogicDataTunnelPluginType.CheckIn; break;
                                case "timercalendar" : plugin = ELogicDataTunnelPluginType.TimerCalendar; break;
                                case "logicping": plugin = ELogicDataTunnelPluginType.LogicPing; break;
                                case "remotescenario": plugin = ELogicDataTunnelPluginType.RemoteScenario; break;
								default : plugin = ELogicDataTunnelPluginType.Unknown; break;
                            }
                            // Command is matched case-sensitively, so only lowercase request and
                            // response are recognised, and anything else becomes Unknown.
                            switch ( jsonParse["command"].ToString() ) {
								case "request" : command = ELogicDataTunnelCommandType.Request; break;
								case "response" : command = ELogicDataTunnelCommandType.Response; break;
								default : command = ELogicDataTunnelCommandType.Unknown; break;
                            }
							senderID = jsonParse["sender"].ToString();
							receiverID = jsonParse["receiver"].ToString();
                            componentReference = jsonParse["componentreference"].ToString();

                            if (jsonParse.ContainsKey("parameters")) {
                                // Values stay Base64 encoded, and callers decode them with
                                // DecodeBase64. Entries without key or value are skipped. A
                                // duplicate key makes Add throw, which drops the whole message
                                // through the catch.
                                System.Collections.Generic.List<object> parameterArray = jsonParse["parameters"] as System.Collections.Generic.List<object>;
                                foreach (System.Collections.Generic.Dictionary<string, object> curParameter in parameterArray) {
                                    if (curParameter.ContainsKey("key") && curParameter.ContainsKey("value")) {
                                        parameters.Add(curParameter["key"].ToString(), curParameter["value"].ToString());
                                    }
                                }
                            }
                            ret = new LogicDataTunnelProtocol(plugin, command, senderID, receiverID, componentReference, parameters);
							// Advanced only after a message is fully built, so rejected or failed
							// messages never move the ordering mark.
							_lastMessage = timestamp;
						}
                        else {
                            return null;
                        }
					}
                    else {
                        return null;
                    }
                }
                else {
                    return null;
                }
            }
            catch (System.Exception ex) {
                syvelin.Console.WriteLine("[Error][ToLogicDataTunnelProtocol(string)][" + ex.Message + "]");
            }
        }
        return ret;
    }

    /// <summary>
    /// Applies the same addressing, field and mapping rules as the string overload. It only
    /// requires the timestamp key to exist and never reads or updates _lastMessage, so there is no
    /// ordering check here.
    /// </summary>
    public static LogicDataTunnelProtocol ToLogicDataTunnelProtocol(System.Collections.Generic.Dictionary<string, object> json, string id)
    {
        LogicDataTunnelProtocol ret = null;

        if (json != null) {
            try {
               
                if (json.ContainsKey("receiver")) {
                    string receiver = json["receiver"].ToString();
                    if (receiver == id || receiver == EVE_BROADCAST_ID) {
                        if (json.ContainsKey("plugin") && json.ContainsKey("command") && json.ContainsKey("sender") && json.ContainsKey("timestamp") && json.ContainsKey("componentreference")) {
                            ELogicDataTunnelPluginType plugin = ELogicDataTunnelPluginType.Unknown;
                            ELogicDataTunnelCommandType command = ELogicDataTunnelCommandType.Unknown;
                            System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
                            string senderID = "";
                            string receiverID = "";
                            string componentReference = "";
                            switch (json["plugin"].ToString().ToLower()) {
                                case "upnp": plugin = ELogicDataTunnelPluginType.UPnP; break;
                                case "goto": plugin = ELogicDataTunnelPluginType.GoTo; break;
                                case "message": plugin = ELogicDataTunnelPluginType.Message; break;
                                case "form": plugin = ELogicDataTunnelPluginType.Form; break;
                                case "alexa": plugin = ELogicDataTunnelPluginType.Alexa; break;
                                case "onvif": plugin = ELogicDataTunnelPluginType.Onvif; break;
                                case "bot": plugin = ELogicDataTunnelPluginType.Bot; break;
                                case "powermeter": plugin = ELogicDataTunnelPluginType.PowerMeter; break;
                                case "rgblight": plugin = ELogicDataTunnelPluginType.RGBLight; break;
                                case "forcetimer": plugin = ELogicDataTunnelPluginType.ForceTimer; break;
                                case "timer": plugin = ELogicDataTunnelPluginType.Timer; break;
                                case "checkin": plugin = ELogicDataTunnelPluginType.CheckIn; break;
                                case "timercalendar": plugin = ELogicDataTunnelPluginType.TimerCalendar; break;
                                case "logicping": plugin = ELogicDataTunnelPluginType.LogicPing; break;
                                case "remotescenario": plugin = ELogicDataTunnelPluginType.RemoteScenario; break;
                                default: plugin = ELogicDataTunnelPluginType.Unknown; break;
                            }
                            switch (json["command"].ToString()) {
                                case "request": command = ELogicDataTunnelCommandType.Request; break;
                                case "response": command = ELogicDataTunnelCommandType.Response; break;
                                default: command = ELogicDataTunnelCommandType.Unknown; break;
                            }
                            senderID = json["sender"].ToString();
                            receiverID = json["receiver"].ToString();
                            componentReference = json["componentreference"].ToString();

                            if (json.ContainsKey("parameters")) {
                                // If parameters is not a list, parameterArray is null and the
                                // foreach throws, which the catch logs.
                                System.Collections.Generic.List<object> parameterArray = json["parameters"] as System.Collections.Generic.List<object>;
                                foreach (System.Collections.Generic.Dictionary<string, object> curParameter in parameterArray) {
                                    if (curParameter.ContainsKey("key") && curParameter.ContainsKey("value")) {
                                        parameters.Add(curParameter["key"].ToString(), curParameter["value"].ToString());
                                    }
                                }
                            }
                            ret = new LogicDataTunnelProtocol(plugin, command, senderID, receiverID, componentReference, parameters);
                        }
                        else {
                            return null;
                        }
                    }
                    else {
                        return null;
                    }
                }
                else {
                    return null;
                }
            }
            catch (System.Exception ex) {
                syvelin.Console.WriteLine("[Error][ToLogicDataTunnelProtocol(string)][" + ex.Message + "]");
            }
        }
        return ret;
    }


    /// <summary>
    /// Converts Base64 to bytes and reads them as UTF-8. Null or malformed input throws from
    /// Convert.FromBase64String.
    /// </summary>
    public static string DecodeBase64(string message)
    {
        byte[] data = System.Convert.FromBase64String(message);
        return System.Text.Encoding.UTF8.GetString(data);
    }

    /// <summary>
    /// Inverse of DecodeBase64: UTF-8 bytes of the message, Base64 encoded. A null message throws.
    /// </summary>
    public static string EncodeBase64(string message)
    {
        return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(message));
    }

}
