/*
 * Builds the axes, grid lines and value labels of a chart in normalised 0 to 1 coordinates.
 * Refresh rebuilds two things from _min and _max: the inherited lines (two axis lines plus one
 * horizontal grid line per step) and the texts group (y labels, any Xlabels and the title). It
 * must therefore run after the range is set and before serializing. The inherited toJSONString
 * writes the lines, and toJSONText writes the texts. Clear empties Xlabels and lines but leaves
 * texts in place until the next Refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    public class AxisChart : MixedLineChart
    {
        public string yText = "";
        public string xText = "";

        public double _base = 0; //0 = default normalizzata. 1 = default unita'.
        public double _step = 0.2;
        public bool _longLines = true;

        /// <summary>
        /// Recomputed by Refresh as the normalised height of the value 0; for example, min -50 and
        /// max 150 give 0.25.
        /// </summary>
        public double _zero = 0.5;
        public double _stepValue = 1000;

        public string _colorText = "FFFFFF";
        public string _alphaText = "FF";
        public double _textSize = 15;
        public double _titleTextSize = 17;

        public string _colorGrid = "FFFFFF";
        public string _alphaGrid = "FF";

        public string _colorAxis = "FFFFFF";
        public string _alphaAxis = "FF";
        public string _valueFormat = "{N2}";

        public List<Text> Xlabels = new List<Text>();

        public double _XOffset = 0; //when maximum text is too large this value can be setted to differentform 0
        public TextGroup texts = new TextGroup();

        public override string toJSONText()
        {
            System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            customCulture.NumberFormat.NumberDecimalSeparator = ".";

            return texts.toJSONText();
        }

        public override void Clear()
        {
            Xlabels.Clear();
            this.lines.Clear();
        }

        /// <summary>
        /// Expects at least eight characters: the first six become the colour and the next two the
        /// alpha, so "FF000080" gives "FF0000" and "80". The grid and axis setters below split the
        /// same way.
        /// </summary>
        public void setTextRGBAColor(string rgba = "FF0000FF")
        {
            this._colorText = rgba.Substring(0, 6);
            this._alphaText = rgba.Substring(6, 2);
        }
        public void setGridRGBAColor(string rgba = "FF0000FF")
        {
            this._colorGrid = rgba.Substring(0, 6);
            this._alphaGrid = rgba.Substring(6, 2);
        }
        public void setAxisRGBAColor(string rgba = "FF0000FF")
        {
            this._colorAxis = rgba.Substring(0, 6);
            this._alphaAxis = rgba.Substring(6, 2);
        }

        /// <summary>
        /// Labels are kept in Xlabels and only reach the output when Refresh copies them into
        /// texts, so they survive repeated refreshes.
        /// </summary>
        public void AddText(double x/*logaritmica scala*/, double y, string text, double rotation, textAnchor textAnchor, textStyle textType, double size, string color = "FFFFFFFF", bool isYText = true)
        {
            this.Xlabels.Add(new Text(x, y, text, rotation, textAnchor, textType, size, color, isYText, false));
        }

        public void Refresh()
        {
            this.texts.Clear();
            this.lines.Clear();

            //calcolo lo 0 in Scala normalizzata nel caso ci fossero numeri negativi
            _zero = 1 / (this._max - this._min) * Math.Abs(_min);

            this.AddLine(_XOffset, this._base, _XOffset, 1, _colorAxis + _alphaAxis, true);
            this.AddLine(_XOffset, 0, 1, 0, _colorAxis + _alphaAxis, true);

            int i = 0;
            _stepValue = this._max - this._min;

            //VALORI ASSE Y
            int num_cifre_dopo_virgola = 0;
            if (_max < 3)
            {
                num_cifre_dopo_virgola = 1;
            }
            if (_max < 0.5)
            {
                num_cifre_dopo_virgola = 2;
            }
            // The step is a power of ten one digit shorter than the range. A range of 200 formats
            // as "200", giving 100, and since max 150 is below 250 the step becomes 20. The fixed
            // overrides below replace it when max is under 1.
            int n_cifre = string.Format("{0:0}", _stepValue).Length;

            _stepValue = Math.Pow(10, n_cifre - 1);
            if (this._max < (_stepValue * 2.5f)) _stepValue /= 5;

            if (_max < 1) _stepValue = 1 / 5.0f;
            if (_max < 0.5) _stepValue = (1 / 5.0f) / 2;
            if (_max < (1 / 5.0f) / 2) _stepValue = (1 / 50.0f);
            if (_max < ((1 / 5.0f) / 4)) _stepValue = 0.01f;

            // Step size in normalised units, e.g. 20 / 200 = 0.1.
            double val_step = (1 / ((this._max - this._min) / _stepValue));
            string num;

            //parte normalizzata
            for (double j = _zero; j < 1.0; j += val_step)
            {

                // Height 0 is skipped because the horizontal axis line is already drawn there.
                // With _zero 0.25 and step 0.1, this loop places labels 0, 20, ... 140 at heights
                // 0.25 to 0.95.
                if (j != 0)//there is already the compass in the centr == zero
                    this.AddLine(_XOffset, j, 1, j, _colorGrid + _alphaGrid);

                double val_asse_y = _stepValue * i;
                num = val_asse_y.ToString("N" + num_cifre_dopo_virgola);
                this.texts.Add(new Text(-0.05, j, num, 0, Charts.textAnchor.MiddleRight, textStyle.Normal, _textSize, _colorText + _alphaText));
                i++;
            }

            //parte negativa (sotto lo 0)
            int negI = i > 0 ? -1 : 0; //the 0 is already in the normalized part
            // Continues below _zero: for the same example it labels -20 at 0.15 and -40 at 0.05,
            // then stops at -0.05.
            for (double j = _zero + negI * val_step; j > 0.0; j -= val_step)
            {

                if (j != 0)
                    this.AddLine(_XOffset, j, 1, j, _colorGrid + _alphaGrid);

                num = (_stepValue * negI).ToString("N" + num_cifre_dopo_virgola);

                this.texts.Add(new Text(-0.05, j, num, 0, Charts.textAnchor.MiddleRight, textStyle.Normal, _textSize, _colorText + _alphaText));
                negI--;
            }


            // Xlabels go after the generated y labels. The title follows at (0, 1.05), marked as a
            // graph title.
            foreach (Text t in this.Xlabels)
                this.texts.Add(t);

            //asse y
            this.texts.Add(new Text(0, 1.05, this.yText, 0, Charts.textAnchor.MiddleLeft, textStyle.Normal, this._titleTextSize, _colorText + _alphaText, false, true));

        }
    }
}
