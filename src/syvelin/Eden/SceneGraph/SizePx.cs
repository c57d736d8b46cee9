/*
 * A pixel width and height; FromJson reads them from the "w" and "h" keys, truncated to int, and
 * gives null for a null dictionary.
 */
using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    public class SizePx
    {
        private int _w, _h;
        public int w { get { return _w; } set { _w = value; } }
        public int h { get { return _h; } set { _h = value; } }

        internal static SizePx FromJson(Dictionary<string, object> j)
        {
            return j == null ? null : new SizePx { w = (int)Base.Number(j, "w"), h = (int)Base.Number(j, "h") };
        }
    }
}
