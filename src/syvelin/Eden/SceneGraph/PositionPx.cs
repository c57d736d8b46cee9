/*
 * Holds a pixel position. FromJson returns null for a missing object and truncates fractional
 * coordinates, so 10.8 becomes 10.
 */
using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    public class PositionPx
    {
        private int _x, _y;
        public int x { get { return _x; } set { _x = value; } }
        public int y { get { return _y; } set { _y = value; } }

        internal static PositionPx FromJson(Dictionary<string, object> j)
        {
            return j == null ? null : new PositionPx { x = (int)Base.Number(j, "x"), y = (int)Base.Number(j, "y") };
        }
    }
}
