using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // The tunnel to the server's logic: its value is a LogicDataTunnelProtocol message (JSON), json its parsed form.
    public class LogicDataTunnel : Base
    {
        private Dictionary<string, object> _json;
        public Dictionary<string, object> json { get { return _json; } }

        protected override void Store(object value)
        {
            base.Store(value);
            string s = value as string;
            _json = string.IsNullOrEmpty(s) ? value as Dictionary<string, object> : syvelinJson.Parse(s);
        }
    }
}
