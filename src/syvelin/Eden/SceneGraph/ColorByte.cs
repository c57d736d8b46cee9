/*
 * Holds one RGBA colour as four bytes. FromJson builds it from a JSON object and returns null for
 * a missing object, so each caller picks its own default.
 */
using System;
using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    public class ColorByte
    {
        private byte _r, _g, _b, _a;
        public byte r { get { return _r; } }
        public byte g { get { return _g; } }
        public byte b { get { return _b; } }
        public byte a { get { return _a; } }

        public ColorByte(byte r, byte g, byte b, byte a) { _r = r; _g = g; _b = b; _a = a; }

        // {"r":…,"g":…,"b":…,"a":…}
        internal static ColorByte FromJson(Dictionary<string, object> j)
        {
            // A missing channel reads as 0, and fractional values are truncated, so 127.9 becomes
            // 127.
            return j == null ? null : new ColorByte((byte)Base.Number(j, "r"), (byte)Base.Number(j, "g"), (byte)Base.Number(j, "b"), (byte)Base.Number(j, "a"));
        }
    }
}
