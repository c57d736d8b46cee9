using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using syvelin.Eden.SceneGraph;

namespace syvelin.Eden
{
    // The connection to an Eve server over TCP, one JSON object per line: the login, then the scene,
    // then node values and timers both ways. What comes in is queued by the reader thread and applied by Update.
    public class EveClientController : IEveClientController
    {
        #region Private Variables

        private TcpClient _tcp = null;
        private StreamWriter _writer = null;
        private readonly Queue<Dictionary<string, object>> _incoming = new Queue<Dictionary<string, object>>();
        private Scene _scene = null;
        private string _currentAddress = "";
        private string _userName = "";
        private string _serverDbMd5 = "";
        private string _serverSerial = "";

        #endregion

        #region Public Variables

        public Scene scene { get { return _scene; } }
        public string currentAddress { get { return _currentAddress; } }
        public string userName { get { return _userName; } }
        public string serverDbMd5 { get { return _serverDbMd5; } }
        public string serverSerial { get { return _serverSerial; } }

        #endregion

        #region Public Methods

        // Logs in and loads the server's scene; throws when the server cannot be reached or answers no scene.
        public void Connect(string address, int port, string user, string password)
        {
            _tcp = new TcpClient(address, port);
            _currentAddress = address;
            _userName = user;
            StreamReader reader = new StreamReader(_tcp.GetStream(), new UTF8Encoding(false));
            _writer = new StreamWriter(_tcp.GetStream(), new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
            Send(new Dictionary<string, object> { { "user", user }, { "password", password } });
            Dictionary<string, object> answer = syvelinJson.Parse(reader.ReadLine());
            _serverSerial = answer["serial"].ToString();
            _serverDbMd5 = answer["md5"].ToString();
            _scene = Scene.Load(answer["scene"] as Dictionary<string, object>);
            new Thread(() => read(reader)) { IsBackground = true }.Start();
        }

        // Applies what the server sent since the last call; called on the main thread, once a frame.
        public void Update()
        {
            while (true) {
                Dictionary<string, object> message;
                lock (_incoming) {
                    if (_incoming.Count == 0) {
                        return;
                    }
                    message = _incoming.Dequeue();
                }
                Base node = _scene.GetComponentByReference(message["reference"].ToString());
                if (node == null) {
                    continue;
                }
                if (message.ContainsKey("value")) {
                    node.ApplyServerValue(message["value"]);
                }
                else if (message.ContainsKey("timer")) {
                    node.ApplyServerTimer(message["timer"] as Dictionary<string, object>);
                }
            }
        }

        public void DispatchNodeValue(Base node)
        {
            Send(new Dictionary<string, object> { { "reference", node.reference }, { "value", node.GetValueForDispatch() } });
        }

        public void DispatchTimer(SceneWeekTimer timer)
        {
            Send(new Dictionary<string, object> { { "reference", timer.node.reference }, { "timer", timer.ToJson() } });
        }

        public void Close()
        {
            _tcp.Close();
        }

        #endregion

        #region Private Methods

        private void Send(Dictionary<string, object> message)
        {
            _writer.WriteLine(System.Text.Json.JsonSerializer.Serialize(message));
        }

        // The socket thread: queues each message until the server closes the connection.
        private void read(StreamReader reader)
        {
            try {
                string line;
                while ((line = reader.ReadLine()) != null) {
                    Dictionary<string, object> message = syvelinJson.Parse(line);
                    if (message != null && message.ContainsKey("reference")) {
                        lock (_incoming) {
                            _incoming.Enqueue(message);
                        }
                    }
                }
            }
            catch (System.Exception) {
            }
            syvelin.Console.WriteLine("[EveClient] disconnected from " + _currentAddress);
        }

        #endregion
    }
}
