/*
 * Holds a list of Bar objects and serializes them as one column chart. toJSONString writes the
 * range and background colour, then each bar's own JSON; toJSONText writes one value label per
 * bar. Both swap the thread culture so decimals use a dot. Both restore it in finally, so the
 * culture is reset even when a catch returns the fallback "{}" or "".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    public class BarChart : ChartBase
    {
        public List<Bar> bars = new List<Bar>(); //dato una tripletta di questo tipo, occorrono visualizzare ameno un valore per EVE
                                                 //                               corregno(0) / EVE diurna, serale, notturna    /   potenza massima (unita' ex Kw, Mw)                                          

        public int _textSizeOfBars = 20;

        public string textFormatOfValue = "{0:0}";

        public BarChart()
        {
            this.chartType = eChartType.Bar;
        }

        public void Add(Bar b)
        {
            this.bars.Add(b);
        }

        /// <summary>
        /// A position at or past Count is ignored. A negative position reaches RemoveAt and throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Remove(int pos)
        {
            if (this.bars.Count > pos) this.bars.RemoveAt(pos);
        }

        public void textSizeOfBars(int size)
        {
            _textSizeOfBars = size;
        }

        /// <summary>
        /// Replaces all bars with one single-segment bar per value, each starting width + space
        /// after the previous one; width 0.1 and space 0.05 give x 0, 0.15 and 0.3. The running x
        /// is a float, so small rounding can show in the positions.
        /// </summary>
        public void makeDistribution(List<double> dati, double width, double space)
        {
            this.bars.Clear();
            float x = 0;
            for (int i = 0; i < dati.Count; i++)
            {
                double val = dati[i];

                Bar bar = new Bar(x, width);
                this.bars.Add(bar);

                BarItem item = new BarItem(val, "FFFF00FF");
                bar.Add(item);

                x += (float)(width + space);
            }
        }

        public override void Clear()
        {
            this.bars.Clear();
        }
        public override string toJSONString()
        {
            System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                customCulture.NumberFormat.NumberDecimalSeparator = ".";
                System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

                // bg_rgba joins the background colour and its alpha; _color and _alpha are not
                // written for this chart type.
                string ret = "{" +
                             "\t\"name\":\"Random Column\"," +
                             "\t\"type\":\"column\"," +
                             "\t\"min\":\"" + _min + "\"," +
                             "\t\"max\":\"" + _max + "\"," +
                             "\t\"bg_rgba\":\"" + _backgroundColor + _backgroundAlpha + "\"," +
                             "\t\"bars\":[";

                if (this.bars.Count > 0)
                {
                    Bar lastbar = this.bars.Last();
                    foreach (var bar in this.bars)
                    {
                        ret += bar.toJSONString(1);
                        if (lastbar != bar) ret += ",";
                    }
                }

                ret += "\t]}";

                return ret;
            }
            catch
            {
                return "{}";
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
            }
        }

        public override string toJSONText()
        {
            System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                customCulture.NumberFormat.NumberDecimalSeparator = ".";
                System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

                string ret = "";

                int i = 0;
                foreach (var bar in this.bars)
                {
                    double yy = ((bar.Value() - _min) / (_max - _min)) + 0.01;
                    if (bar.Value() > 0) yy += 0.07;
                    if (bar.Value() <= 0) yy -= 0.07;
                    yy *= 0.94;
                    // The label's height ends as one of two values. For a positive sum it is the
                    // normalised height of 0 minus 0.018; for a sum of 0 or less it is the bar's
                    // own normalised height minus 0.03. With min -50 and max 150, a bar of 80 gets
                    // 0.232 and a bar of -20 gets 0.12.
                    yy = (0 - _min) / (_max - _min) - 0.018; //0
                    if (bar.Value() <= 0)
                    {
                        yy = ((bar.Value() - _min) / (_max - _min)) - 0.03;
                    }


                    // With the default "{0:0}" format, a positive sum below 0.5 rounds to "0".
                    // That text is then blanked, so only the space and unitMeasure remain.
                    string valuetext = string.Format(textFormatOfValue, bar.Value());
                    // xx is the bar's centre plus 0.006; for example, x 0.15 and width 0.1 give
                    // 0.206.
                    double xx = (bar._xpos + bar._width / 2.0f) + 0.006;

                    if (valuetext == "0")
                        valuetext = "";

                    // Every label uses rotation 45, style n, anchor mr, the chart's bar text size
                    // and the bar's own text colour.
                    ret += "\t{ \"name\":\"" + valuetext + " " + unitMeasure + "\",\"x\":\"" + xx + "\",\"y\":\"" + yy + "\",\"r\":\"45\",\"s\":\"n\",\"a\":\"mr\",\"pt\":\"" + _textSizeOfBars + "\",\"rgba\":\"" + bar._textColor + "\" }";

                    if (bar != this.bars.Last())
                    {
                        ret += ",";
                    }

                    i++;
                }

                return ret;
            }
            catch
            {
                // Any exception returns an empty string, dropping labels already built.
                return "";
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
            }
        }
    }
}
