/*
 * Describes one chart label: text, position, rotation, size, colour and two flags. The anchor and
 * style enums are turned into short codes at construction. TextGroup reads the codes, the colour
 * and Transform, which builds a new ChartTransform from position, rotation and size on each read.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    public class Text
    {
        private double _x = 0.0f;
        private double _y = 0.0f;
        private double _rotation = 0.0f;
        private string _textAnchor;
        private string _textStyle;
        private bool _isYText = true;
        private bool _isGTitle = false;

        #region Properties
        /// <summary>
        /// isYText defaults to true and isGTitle to false; AxisChart sets both the other way for
        /// its title.
        /// </summary>
        public bool isYText
        {
            get { return this._isYText; }
        }

        public bool isGTitle
        {
            get { return this._isGTitle; }
        }

        private string _text = "";
        private string _color = "FFFFFFFF";
        private double _size = 10;
        #endregion

        public Text(double x/*Logaritmica scale*/, double y, string text, double rotation, textAnchor textAnchor, textStyle textType, double size, string color = "FFFFFFFF", bool isYText = true, bool isGTitle = false)
        {
            this._text = text;
            this._size = size;
            this._x = x;
            this._y = y;
            this._rotation = rotation;
            this._isYText = isYText;
            this._isGTitle = isGTitle;

            // Anchor codes are two letters, vertical then horizontal; for example, MiddleRight
            // becomes "mr". An anchor not listed leaves _textAnchor null.
            switch (textAnchor)
            {
                case textAnchor.LowerCenter: _textAnchor = "lc"; break;
                case textAnchor.LowerLeft: _textAnchor = "ll"; break;
                case textAnchor.LowerRight: _textAnchor = "lr"; break;
                case textAnchor.MiddleCenter: _textAnchor = "mc"; break;
                case textAnchor.MiddleLeft: _textAnchor = "ml"; break;
                case textAnchor.MiddleRight: _textAnchor = "mr"; break;
                case textAnchor.UpperCenter: _textAnchor = "uc"; break;
                case textAnchor.UpperLeft: _textAnchor = "ul"; break;
                case textAnchor.UpperRight: _textAnchor = "ur"; break;
            }
            // Style codes are n, i, b and bi; an unlisted style leaves _textStyle null.
            switch (textType)
            {
                case textStyle.Normal: _textStyle = "n"; break;
                case textStyle.Italic: _textStyle = "i"; break;
                case textStyle.Bold: _textStyle = "b"; break;
                case textStyle.BoldItalic: _textStyle = "bi"; break;
            }

            // The colour is kept as the whole RGBA string, unlike Line, which splits it.
            this._color = color;

        }

        public string TextValue
        {
            get { return this._text; }
        }
        public string TextAnchor
        {
            get { return this._textAnchor; }
        }
        public string TextStyle
        {
            get { return this._textStyle; }
        }
        public string TextColor
        {
            get { return this._color; }
        }
        public Assets.ms.Models.Chart.ChartModel.ChartTransform Transform
        {
            get { return new Assets.ms.Models.Chart.ChartModel.ChartTransform(new Point(_x, _y), _rotation, _size); }
        }
    }
}
