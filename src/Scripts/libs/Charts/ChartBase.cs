/*
 * Holds the state every chart type shares: range, colour and alpha strings, axis texts, unit, a
 * points list and the container the chart was added to. The two virtual serializers return an
 * empty string unless a subclass overrides them; ChartContainer calls both on each chart.
 */
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    public class ChartBase
    {
        public enum eChartType
        {
            Line,
            Area,
            Bar
        };

        public List<Point> points = new List<Point>();

        public string YText = "";
        public string XText = "";

        public string unitMeasure = "";

        public eChartType chartType;

        public string _color = "FF0000";
        public string _backgroundColor = "000000";
        public string _backgroundAlpha = "00";
        public double _max;
        public double _min;
        public string _alpha = "FF";

        public virtual void Clear() { }

        public void setMinMax(double min, double max)
        {
            this._min = min;
            this._max = max;
        }

        /// <summary>
        /// rgba needs at least eight characters, split into six for the colour and two for the
        /// alpha; for example, "00FF0080" gives "00FF00" and "80".
        /// </summary>
        public void setRGBAColor(string rgba = "FF0000FF")
        {
            this._color = rgba.Substring(0, 6);
            this._alpha = rgba.Substring(6, 2);
        }

        public void setBackgroundRGBAColor(string rgba = "FF0000FF")
        {
            this._backgroundColor = rgba.Substring(0, 6);
            this._backgroundAlpha = rgba.Substring(6, 2);
        }

        public void setAlpha(string alpha = "FF")
        {
            this._alpha = alpha;
        }

        public void setMax(double max)
        {
            this._max = max;
        }

        public void setMin(double min)
        {
            this._min = min;
        }

        public virtual string toJSONString() { return ""; }
        public virtual string toJSONText() { return ""; }


        // Runtime
        public ChartContainer container;
    }
}
