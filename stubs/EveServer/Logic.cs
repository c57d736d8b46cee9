// Stands in for the Eve home-automation server: its logic plugin, answering LogicDataTunnelProtocol requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace EveServer
{
    public static class Logic
    {
        #region Fields
        // Read by msLogicPing as "dd/MM/yyyy ...".
        private const string PluginVersion = "01/06/2018 1.0";
        private const string LogicId = "EVE_Logic";
        // Stored parameter values (base64, as sent), by plugin, component reference and parameter.
        private static readonly Dictionary<string, string> _store = new Dictionary<string, string>();
        #endregion

        // The response to a tunnel value that is a request to the logic, or null. Called under the server's lock.
        public static JsonObject Answer(JsonNode value, JsonNode upnpGraph)
        {
            JsonObject request = value as JsonObject;
            if (value is JsonValue) {
                try {
                    request = JsonNode.Parse(Program.Text(value)) as JsonObject;
                }
                catch (Exception) {
                    return null;
                }
            }
            if (request == null || Program.Text(request["command"]) != "request" || Program.Text(request["receiver"]) != LogicId) {
                return null;
            }
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            if (request["parameters"] is JsonArray array) {
                foreach (JsonNode p in array) {
                    if (p is JsonObject o && o["key"] != null) {
                        parameters[Program.Text(o["key"])] = Program.Text(o["value"]) ?? "";
                    }
                }
            }
            string plugin = (Program.Text(request["plugin"]) ?? "").ToLowerInvariant();
            string component = Program.Text(request["componentreference"]) ?? "";
            string key = null;
            string answer = null;
            switch (plugin) {
                case "logicping":
                    key = "pluginVersion";
                    answer = Encode(PluginVersion);
                    break;
                case "timer":
                    key = "days_get";
                    answer = Stored(plugin, component, parameters, "days_set", key);
                    break;
                case "forcetimer":
                case "timercalendar":
                    key = "get";
                    answer = Stored(plugin, component, parameters, "set", key);
                    break;
                case "upnp":
                    if (parameters.ContainsKey("upnpGraph") && upnpGraph != null) {
                        key = "upnpGraph";
                        answer = Encode(Program.Text(upnpGraph));
                    }
                    break;
            }
            if (answer == null) {
                return null;
            }
            JsonObject response = new JsonObject {
                ["plugin"] = plugin,
                ["command"] = "response",
                ["sender"] = LogicId,
                ["receiver"] = Program.Text(request["sender"]) ?? "",
                ["timestamp"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture),
                ["componentreference"] = component,
                ["parameters"] = new JsonArray(new JsonObject { ["key"] = key, ["value"] = answer })
            };
            return response;
        }

        // Stores a set parameter (no answer); a get parameter returns what is stored, "[]" when nothing is.
        private static string Stored(string plugin, string component, Dictionary<string, string> parameters, string set, string get)
        {
            string id = plugin + "|" + component;
            if (parameters.ContainsKey(set)) {
                _store[id] = parameters[set];
                Program.Log("logic stored " + plugin + " " + set + " of " + component);
                return null;
            }
            if (!parameters.ContainsKey(get)) {
                return null;
            }
            return _store.TryGetValue(id, out string stored) ? stored : Encode("[]");
        }

        private static string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
