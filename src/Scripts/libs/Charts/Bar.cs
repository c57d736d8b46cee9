/*
 * Describes one bar at horizontal position _xpos with width _width, made of BarItem segments that
 * each carry a value and an RGBA colour. Value sums the segments. toJSONString writes the width,
 * the position, the segment values multiplied by scale, and the segment colours, as two arrays in
 * the same order.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.Utility;
namespace GarvoTix.libs.Charts
{
    public class Bar
    {
        public double _width = 100 / 1000f;
        public double _xpos = 10 / 1000f;
        public string _textColor = "FFFFFFFF";

        public List<BarItem> items = new List<BarItem>();

        public Bar()
        {
            // The parameterless constructor moves the bar to x 0.1; the width keeps its field
            // default of 0.1.
            _xpos = 100 / 1000.0;
        }


        public Bar(double x, double width)
        {
            _xpos = x;
            _width = width;
        }

        public Bar(double x, double width, string textColor)
        {
            _textColor = textColor;
            _xpos = x;
            _width = width;
        }

        public double Value()
        {
            double val = 0.0f;
            foreach (var bi in items)
                val += bi._value;

            return val;
        }

        /// <summary>
        /// Every call also moves and resizes the whole bar, so the last call decides _xpos and
        /// _width for all segments.
        /// </summary>
        public void Add(double x, double width, double value, string color = "FFFFFF80")
        {
            _xpos = x;
            _width = width;

            BarItem bi = new BarItem(value, color);
            items.Add(bi);
        }

        public void Add(BarItem b)
        {
            items.Add(b);
        }

        /// <summary>
        /// The new segment's value is the width just set.
        /// </summary>
        public void Add(double x, double width, string color = "FFFFFF80")
        {
            _xpos = x;
            _width = width;

            BarItem bi = new BarItem(_width, color);
            items.Add(bi);
        }


        public string toJSONString(double scale = 1)
        {
            // A bar with no segments still writes w and x, with empty steps and rgba arrays.
            if (this.items.Count == 0) return "{\"w\":\"" + _width + "\", \"x\":\"" + _xpos + "\" ,\"steps\": [], \"rgba\":[]}";

            string ret = "{\"w\":\"" + _width + "\", \"x\":\"" + _xpos + "\" ,\"steps\": [";

            BarItem lastItem = this.items.Last();
            foreach (var item in this.items)
            {
                ret += "\"" + (item._value * scale) + "\"";

                if (lastItem != item)
                {
                    ret += ",";
                }
            }

            ret += "], \"rgba\":[";

            foreach (var item in this.items)
            {
                ret += "\"" + item._color + "\"";

                if (lastItem != item)
                {
                    ret += ",";
                }
            }


            ret += "]";
            ret += "}";

            return ret;
        }
    }
}
