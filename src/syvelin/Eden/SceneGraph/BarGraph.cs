/*
 * Builds a bar-graph node from its scene JSON. Read first lets Base fill the shared fields and the
 * raw value, then copies the range, the layout numbers, the text format and the four colours. The
 * value getter converts the stored raw value to a float each time it is read, using the invariant
 * culture. A missing value reads as 0, and a non-numeric string throws only when the getter is
 * used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A value between min and max drawn as bars: mode 1-4 (square, increasing, decreasing, circle),
    // direction 0 horizontal or 1 vertical, with up to four colours.
    public class BarGraph : Base
    {
        private bool _hideText;
        private float _min, _max;
        private int _mode, _direction, _bars;
        private BarGraphData _data;
        private ColorByte _color1, _color2, _color3, _color4;

        public bool HideText { get { return _hideText; } }
        public float min { get { return _min; } }
        public float max { get { return _max; } }
        /// <summary>
        /// Converted on every read, so a value set through SetValue or ApplyServerValue shows here
        /// immediately.
        /// </summary>
        public float value { get { return Convert.ToSingle(_value, CultureInfo.InvariantCulture); } }
        public BarGraphData data { get { return _data; } }
        public int mode { get { return _mode; } }
        public int direction { get { return _direction; } }
        public int bars { get { return _bars; } }
        public ColorByte color1 { get { return _color1; } }
        public ColorByte color2 { get { return _color2; } }
        public ColorByte color3 { get { return _color3; } }
        public ColorByte color4 { get { return _color4; } }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            _hideText = Flag(j, "HideText");
            _min = Number(j, "min");
            _max = Number(j, "max");
            // Number returns a float, so these casts truncate toward zero: a mode of 2.7 becomes
            // 2. A missing key gives 0, which is outside the 1-4 range above.
            _mode = (int)Number(j, "mode");
            _direction = (int)Number(j, "direction");
            _bars = (int)Number(j, "bars");
            Dictionary<string, object> data = Field(j, "data") as Dictionary<string, object>;
            // When data is missing or not an object, _data stays null, so callers must allow data
            // to be null.
            if (data != null) _data = new BarGraphData(Text(data, "TextFormat"));
            // Each colour is null when its key is missing or is not an object, because FromJson
            // returns null for a null map.
            _color1 = ColorByte.FromJson(Field(j, "color1") as Dictionary<string, object>);
            _color2 = ColorByte.FromJson(Field(j, "color2") as Dictionary<string, object>);
            _color3 = ColorByte.FromJson(Field(j, "color3") as Dictionary<string, object>);
            _color4 = ColorByte.FromJson(Field(j, "color4") as Dictionary<string, object>);
        }
    }
}
