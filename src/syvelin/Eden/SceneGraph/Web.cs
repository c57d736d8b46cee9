using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // A web page shown in the app, at url.
    public class Web : Base
    {
        private string _url;
        public string url { get { return _url; } }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            _url = Text(j, "url");
        }
    }
}
