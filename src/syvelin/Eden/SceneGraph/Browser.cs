using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // A link that opens url in the browser.
    public class Browser : Base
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
