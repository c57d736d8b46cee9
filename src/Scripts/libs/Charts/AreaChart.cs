/*
 * Holds an area series as points in ChartBase.points. makeDistribution fills the points from a
 * list of values spread evenly along x. toJSONString writes an "arealine" object with range,
 * colours and points, switching the thread culture so decimals use a dot. toJSONText returns an
 * empty string, so this chart contributes no label text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    public class AreaChart : ChartBase
    {
        public string textFormatOfValue = "{0:0.00}";

        public AreaChart()
        {
            chartType = eChartType.Area;
        }

        public override void Clear()
        {
            points.Clear();
        }

        public void AddPoint(double x, double y)
        { //x value is on logaritmic scale
            points.Add(new Point(x, y));
        }

        /// <summary>
        /// Always returns an empty string; the culture is restored before returning.
        /// </summary>
        public override string toJSONText()
        {
            System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            customCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

            string magnitude = string.Format(textFormatOfValue, 1);
            System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
            return "";
        }

        /// <summary>
        /// Replaces all points: value i gets x = i / Count, so 4 values give x 0, 0.25, 0.5 and
        /// 0.75, and the last point stays below 1. An empty list adds no points.
        /// </summary>
        public void makeDistribution(List<double> dati)
        {
            points.Clear();
            float x = 0;
            float step = 0;
            step = 1f / dati.Count;
            for (int i = 0; i < dati.Count; i++)
            {
                double val = dati[i];
                this.AddPoint(x, val);
                // Computing x from the index, rather than adding step each time, keeps float
                // rounding from building up across points.
                x = (i + 1) * step;
            }
        }


        public override string toJSONString()
        {
            System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            customCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

            // Numbers are concatenated inside quotes, so min, max and coordinates reach the JSON
            // as strings written with the dot culture set above. _color needs at least six
            // characters for the Substring call.
            string ret = "{" +
                         "\t\"name\":\"Random Column\"," +
                         "\t\"type\":\"arealine\"," +
                         "\t\"min\":\"" + _min + "\"," +
                         "\t\"max\":\"" + _max + "\"," +
                         "\t\"rgba\":\"" + _color + "\"," +
                         "\t\"bg_rgba\":\"" + _backgroundColor + "\"," +
                         "\t\"rgba\":\"" + _color.Substring(0, 6) + _alpha + "\"," +
                         "\t\"points\":[";

            if (points.Count != 0)
            {
                Point lastPoint = points.Last();

                foreach (var p in points)
                {
                    ret += "{";
                    ret += "\"x\":\"" + p.x + "\", \"y\":\"" + p.y + "\" ";
                    ret += "}";

                    // Point shows no equality override, so this compares references, and the comma
                    // is left out only after the last instance.
                    if (p != lastPoint)
                    {
                        ret += ",";
                    }
                }
            }


            ret += "]}";
            System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
            return ret;
        }
    }
}
