using System;
using System.Collections.Generic;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // An information row shown with coloured icons: the colour is that of the highest threshold the value reaches.
    public class InfoColor : Base
    {
        private List<float> _thresholds = new List<float>();
        private List<ColorByte> _colors = new List<ColorByte>();

        public float value { get { return Convert.ToSingle(_value, CultureInfo.InvariantCulture); } }

        // White below the first threshold.
        public ColorByte GetColor()
        {
            ColorByte color = new ColorByte(255, 255, 255, 255);
            for (int i = 0; i < _thresholds.Count && value >= _thresholds[i]; i++) color = _colors[i];
            return color;
        }

        // "thresholds": [{"value":…,"color":{…}}, …] from the lowest.
        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            foreach (object o in Items(j, "thresholds"))
            {
                _thresholds.Add(Number(o as Dictionary<string, object>, "value"));
                _colors.Add(ColorByte.FromJson(Field(o as Dictionary<string, object>, "color") as Dictionary<string, object>));
            }
        }
    }
}
