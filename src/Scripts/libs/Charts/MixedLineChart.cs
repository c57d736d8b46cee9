/*
 * Holds independent line segments and serializes them as one "mixedline" object. The object has a
 * points array of segment end coordinates and a colors array with one colour per segment, in the
 * same order. AxisChart builds its axis and grid lines on this class. toJSONText always returns an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    public class MixedLineChart : ChartBase
    {
        public List<Line> lines = new List<Line>();
        public string textFormatOfValue = "{0:0.00}";
        public string lineTitle = "";

        /// <summary>
        /// color must have at least eight characters, since Line splits it into colour and alpha.
        /// </summary>
        public void AddLine(double x0, double y0, double x1, double y1, string color, bool isAxis = false)
        {
            this.lines.Add(new Line(x0, y0, x1, y1, color, isAxis));
        }

        public override void Clear()
        {
            this.lines.Clear();
        }

        public override string toJSONString()
        {
            System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            customCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

            // min and max are written as the fixed strings 0 and 1 rather than taken from _min and
            // _max, and the background colour is fixed too.
            string ret = "{" +
                         "\t\"name\":\"Mixed Line\"," +
                         "\t\"type\":\"mixedline\"," +
                         "\t\"min\":\"0\"," +
                         "\t\"max\":\"1\"," +
                         "\t\"bg_rgba\":\"0000FF11\"," +
                         "\t\"rgba\":\"" + _color + _alpha + "\"," +
                         "\t\"points\":[";

            try
            {
                foreach (var l in this.lines)
                {
                    ret += "{";
                    // Each endpoint coordinate is rounded to four decimals, with halves going away
                    // from zero.
                    double x0 = Math.Round(l.pStart.x, 4, MidpointRounding.AwayFromZero);
                    double y0 = Math.Round(l.pStart.y, 4, MidpointRounding.AwayFromZero);
                    double x1 = Math.Round(l.pEnd.x, 4, MidpointRounding.AwayFromZero);
                    double y1 = Math.Round(l.pEnd.y, 4, MidpointRounding.AwayFromZero);
                    ret += "\"x0\":\"" + x0 + "\", \"y0\":\"" + y0 + "\", \"x1\":\"" + x1 + "\", \"y1\":\"" + y1 + "\" ";
                    ret += "}";

                    if (l != this.lines.Last())
                    {
                        ret += ",";
                    }
                }

                // Closes the points array and opens colors; colour i belongs to segment i.
                ret += "\t]," +
                       "\t\"colors\":[";

                foreach (var l in this.lines)
                {
                    ret += "\"" + l._color + l._alpha + "\"";

                    if (l != this.lines.Last())
                    {
                        ret += ",";
                    }
                }
            }
            catch
            {
            }


            // Closes the colors array and the object; this also runs after the catch swallows an
            // exception.
            ret += "]}";
            System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
            return ret;
        }

        public override string toJSONText()
        {
            System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            customCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

            System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
            return "";
        }
    }
}
