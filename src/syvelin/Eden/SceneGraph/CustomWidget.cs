using System;
using System.Collections.Generic;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A picture the server draws (its value, a base64 image); taps go to its userClick pulse.
    public class CustomWidget : Base
    {
        private int _width, _heigth;
        private Pulse _userClick;

        public string value { get { return Convert.ToString(_value ?? "", CultureInfo.InvariantCulture); } }
        public int width { get { return _width; } }
        public int heigth { get { return _heigth; } }
        public Pulse userClick { get { return _userClick; } }

        // The map templates belong to the server's editor: there is none to open here.
        public void OpenMapTemplate() { }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            _width = (int)Number(j, "width");
            _heigth = (int)Number(j, "heigth");
            _userClick = Node(j, "userClick") as Pulse;
        }
    }
}
