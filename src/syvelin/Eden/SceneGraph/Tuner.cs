/*
 * Extends Base's reading: after base.Read fills the shared fields, the tuner's min, max, step,
 * decimal count and suffix are read from the same dictionary. value parses the stored text with
 * the invariant culture, so "." is the decimal point whatever the device's locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A number set between min and max by step, shown with digits decimals and a suffix.
    public class Tuner : Base
    {
        private float _min, _max, _step;
        private int _digits;
        private string _suffix;

        public float value { get { return Convert.ToSingle(_value, CultureInfo.InvariantCulture); } }
        public float min { get { return _min; } }
        public float max { get { return _max; } }
        public float step { get { return _step; } }
        public int digits { get { return _digits; } }
        public string suffix { get { return _suffix; } }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            _min = Number(j, "min");
            _max = Number(j, "max");
            _step = Number(j, "step");
            // Truncated toward zero, e.g. 2.9 gives 2.
            _digits = (int)Number(j, "digits");
            _suffix = Text(j, "suffix");
        }
    }
}
