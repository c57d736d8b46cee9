/*
 * Extends Base's reading with min, max and step, read from the same dictionary once base.Read has
 * filled the shared fields; value parses the stored text as a float with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A temperature set between min and max by step.
    public class Thermostat : Base
    {
        private float _min, _max, _step;

        public float value { get { return Convert.ToSingle(_value, CultureInfo.InvariantCulture); } }
        public float min { get { return _min; } }
        public float max { get { return _max; } }
        public float step { get { return _step; } }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            _min = Number(j, "min");
            _max = Number(j, "max");
            _step = Number(j, "step");
        }
    }
}
