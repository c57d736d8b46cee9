// Stands in for the Eve home-automation server: serves a scene file to clients over TCP, one JSON object per line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace EveServer
{
    public static class Program
    {
        #region Fields
        private static JsonObject _scene;
        private static string _serial = "0";
        private static string _md5 = "";
        private static readonly List<StreamWriter> _clients = new List<StreamWriter>();
        private static readonly object _lock = new object();
        private static int _lastId = 0;
        // Writes quotes and non-ASCII text as they are.
        internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        #endregion

        public static int Main(string[] args)
        {
            if (args.Length < 2) {
                Console.WriteLine("usage: EveServer <scene file> <port> [serial]");
                return 1;
            }
            byte[] text = File.ReadAllBytes(args[0]);
            _scene = JsonNode.Parse(text).AsObject();
            _md5 = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(text)).ToLowerInvariant();
            if (args.Length > 2) {
                _serial = args[2];
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
            listener.Start();
            Log("listening on 127.0.0.1:" + args[1] + " scene " + args[0] + " md5 " + _md5 + " serial " + _serial);
            List<JsonObject> cameras = new List<JsonObject>();
            Find(_scene, "type", "IPCameraImage", cameras);
            HashSet<int> ports = new HashSet<int>();
            foreach (JsonObject node in cameras) {
                string camera = Text(node["url"]);
                if (camera != null && ports.Add(new Uri(camera).Port)) {
                    Task.Run(() => Camera.Serve(camera));
                }
            }
            while (true) {
                TcpClient client = listener.AcceptTcpClient();
                int id = ++_lastId;
                Task.Run(() => Serve(client, id));
            }
        }

        internal static void Log(string line)
        {
            lock (_lock) {
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + line);
            }
        }

        private static void Serve(TcpClient client, int id)
        {
            Log("client " + id + " connected");
            StreamWriter writer = null;
            try {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                string line = reader.ReadLine();
                if (line == null) {
                    return;
                }
                JsonObject login = JsonNode.Parse(line) as JsonObject;
                lock (_lock) {
                    Log("client " + id + " logged in as " + Text(login?["user"]));
                    JsonObject answer = new JsonObject { ["scene"] = _scene.DeepClone(), ["serial"] = _serial, ["md5"] = _md5 };
                    writer.WriteLine(answer.ToJsonString(Json));
                    _clients.Add(writer);
                }
                while ((line = reader.ReadLine()) != null) {
                    if (line.Trim().Length > 0) {
                        Handle(id, line);
                    }
                }
            }
            catch (Exception ex) {
                Log("client " + id + " error: " + ex.Message);
            }
            finally {
                lock (_lock) {
                    _clients.Remove(writer);
                }
                client.Close();
                Log("client " + id + " disconnected");
            }
        }

        private static void Handle(int id, string line)
        {
            JsonObject msg;
            try {
                msg = JsonNode.Parse(line) as JsonObject;
            }
            catch (Exception) {
                msg = null;
            }
            string reference = Text(msg?["reference"]);
            lock (_lock) {
                JsonObject node = reference == null ? null : Find(_scene, "reference", reference);
                if (node == null) {
                    Log("client " + id + " sent an unknown message: " + line);
                    return;
                }
                if (msg.ContainsKey("value")) {
                    node["value"] = msg["value"]?.DeepClone();
                    Log("client " + id + " set " + reference + " = " + msg["value"]?.ToJsonString(Json));
                    Broadcast(msg);
                    if (Text(node["type"]) == "LogicDataTunnel") {
                        JsonObject response = Logic.Answer(msg["value"], _scene["upnpGraph"]);
                        if (response != null) {
                            JsonObject answer = new JsonObject { ["reference"] = msg["reference"].DeepClone(), ["value"] = response.ToJsonString(Json) };
                            node["value"] = answer["value"].DeepClone();
                            Log("logic answered " + reference + " = " + response.ToJsonString(Json));
                            Broadcast(answer);
                        }
                    }
                }
                else if (msg["timer"] is JsonObject timer) {
                    JsonArray timers = node["timers"] as JsonArray;
                    if (timers == null) {
                        node["timers"] = timers = new JsonArray();
                    }
                    int i = timers.Count - 1;
                    while (i >= 0 && !(timers[i] is JsonObject t && Text(t["name"]) == Text(timer["name"]))) {
                        i--;
                    }
                    if (i >= 0) {
                        timers[i] = timer.DeepClone();
                    }
                    else {
                        timers.Add(timer.DeepClone());
                    }
                    Log("client " + id + " set timer " + Text(timer["name"]) + " of " + reference);
                    Broadcast(msg);
                }
                else {
                    Log("client " + id + " sent an unknown message: " + line);
                }
            }
        }

        // Sends a message to every connected client; called under _lock.
        private static void Broadcast(JsonObject msg)
        {
            string line = msg.ToJsonString(Json);
            foreach (StreamWriter client in _clients.ToArray()) {
                try {
                    client.WriteLine(line);
                }
                catch (Exception) {
                    _clients.Remove(client);
                }
            }
        }

        // The first object in the tree whose member key has the given text; given all, every such object goes into all.
        private static JsonObject Find(JsonNode tree, string key, string value, List<JsonObject> all = null)
        {
            if (tree is JsonObject obj) {
                if (Text(obj[key]) == value) {
                    if (all == null) {
                        return obj;
                    }
                    all.Add(obj);
                }
                foreach (KeyValuePair<string, JsonNode> member in obj) {
                    JsonObject found = Find(member.Value, key, value, all);
                    if (found != null) {
                        return found;
                    }
                }
            }
            else if (tree is JsonArray array) {
                foreach (JsonNode item in array) {
                    JsonObject found = Find(item, key, value, all);
                    if (found != null) {
                        return found;
                    }
                }
            }
            return null;
        }

        // A string value as is, any other value as JSON text.
        public static string Text(JsonNode node)
        {
            if (node == null) {
                return null;
            }
            return node is JsonValue v && v.TryGetValue(out string s) ? s : node.ToJsonString(Json);
        }
    }
}
