/*
 * Reads a camera node's stream URL and its own view mode.
 */
using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // The stream of an IP camera at url.
    public class IPCameraImage : Base
    {
        private string _url;
        private EComponentGuiViewMode _viewMode;

        public string url { get { return _url; } }
        /// <summary>
        /// Hides the base viewMode. The base one is an EIPCameraViewMode parsed from the same
        /// "viewMode" key.
        /// </summary>
        public new EComponentGuiViewMode viewMode { get { return _viewMode; } }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            _url = Text(j, "url");
            _viewMode = Choice<EComponentGuiViewMode>(j, "viewMode");
        }
    }
}
