/*
 * Holds a line series as points. makeDistribution spreads a list of values evenly along x, and
 * shiftValues scrolls the series left by one value. toJSONText writes a single title label, and
 * toJSONString writes a "line" object with range, colour and points rounded to four decimals. Both
 * switch the thread culture so decimals use a dot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    public class LineChart : ChartBase
    {
        public string textFormatOfValue = "{0:0.00}";
        public string lineTitle = "";

        public LineChart()
        {
            this.chartType = eChartType.Line;
        }

        public void AddPoint(double x, double y)
        { //x value is on logaritmic scale
            points.Add(new Point(x, y));
        }

        public override string toJSONText()
        {
            System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            customCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

            double y = 1;
            // The title sits at x 1 and y 1.01, with anchor code mr, in the chart's colour and
            // alpha.
            string ret = "\t{ \"name\":\"" + lineTitle + "\",\"x\":\"1\",\"y\":\"" + (y + 0.01).ToString() + "\",\"r\":\"0\",\"s\":\"n\",\"a\":\"mr\",\"pt\":\"10\",\"rgba\":\"" + this._color + this._alpha + "\" }";
            System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
            return ret;
        }

        /// <summary>
        /// Replaces all points, with x stepping by 1 / Count from 0, so 4 values give x 0, 0.25,
        /// 0.5 and 0.75. x is summed as a float, so steps such as 1/3 pick up rounding. An empty
        /// list leaves no points.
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
                x += step;
            }
        }

        public override void Clear()
        {
            this.points.Clear();
        }

        /// <summary>
        /// Each point's y moves one slot left while the x positions stay put, and v becomes the y
        /// at the rightmost x. For example, xs 0, 0.25, 0.5, 0.75 with ys a, b, c, d end with ys b,
        /// c, d, v. The count stays the same; an empty list throws ArgumentOutOfRangeException on
        /// the first line.
        /// </summary>
        public void shiftValues(double v)
        {
            double currX = this.points[points.Count - 1].x;
            for (int i = points.Count - 2; i >= 0; i--)
            {
                this.points[i + 1].x = this.points[i].x;
            }
            points.RemoveAt(0);
            this.points.Add(new Point(currX, v));
        }

        public override string toJSONString()
        {
            System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                customCulture.NumberFormat.NumberDecimalSeparator = ".";
                System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

                string ret = "{" +
                             "\t\"name\":\"Random Column\"," +
                             "\t\"type\":\"line\"," +
                             "\t\"min\":\"" + _min + "\"," +
                             "\t\"max\":\"" + _max + "\"," +
                             "\t\"bg_rgba\":\"FF00FF00\"," +
                             "\t\"rgba\":\"" + _color + _alpha + "\"," +
                             "\t\"points\":[";



                try
                {
                    // A null or empty list writes an empty points array.
                    if (this.points != null && this.points.Count > 0)
                    {
                        Point[] pointsArray = this.points.ToArray();
                        Point lastPoint = pointsArray[pointsArray.Length - 1];

                        foreach (var p in pointsArray)
                        {
                            ret += "{";
                            // Rounded to four decimals, with halves going away from zero; for
                            // example, 1/3 is written as 0.3333.
                            double x = Math.Round(p.x, 4, MidpointRounding.AwayFromZero);
                            double y = Math.Round(p.y, 4, MidpointRounding.AwayFromZero);
                            ret += "\"x\":\"" + x + "\", \"y\":\"" + y + "\" ";
                            ret += "}";

                            if (p != lastPoint)
                            {
                                ret += ",";
                            }
                        }
                    }
                }
                catch
                {
                }

                // If writing the points throws, the inner catch keeps what was built so far, and
                // the array is still closed here.
                ret += "]}";
                return ret;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
            }

            // Reached only when the outer catch swallows an exception, after finally has restored
            // the culture.
            return "";
        }
    }
}
