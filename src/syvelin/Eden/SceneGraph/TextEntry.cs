using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // A text field; the text is the value of its Info node (an MD5 hash for a password entry).
    public class TextEntry : Base
    {
        private bool _isMd5Entry;
        private Info _infoValue;
        private EComponentGuiViewMode _viewMode;

        public bool isMd5Entry { get { return _isMd5Entry; } }
        public Info infoValue { get { return _infoValue; } }
        public new EComponentGuiViewMode viewMode { get { return _viewMode; } }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            _isMd5Entry = Flag(j, "isMd5Entry");
            _infoValue = Node(j, "infoValue") as Info;
            _viewMode = Choice<EComponentGuiViewMode>(j, "viewMode");
        }
    }
}
