/*
 * A line segment from pStart to pEnd with a colour, an alpha, and a flag that marks it as an axis
 * line.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    public class Line
    {

        public Point pStart;
        public Point pEnd;
        public bool _isAxis;

        public string _color = "FFFFFF";
        public string _alpha = "FF";

        /// <summary>
        /// color needs at least eight characters: the first six become the colour and the next two
        /// the alpha.
        /// </summary>
        public Line(double x0, double y0, double x1, double y1, string color = "FFFFFFFF", bool isAxis = false)
        {
            this.pStart = new Point(x0, y0);
            this.pEnd = new Point(x1, y1);
            this._color = color.Substring(0, 6);
            this._alpha = color.Substring(6, 2);
            this._isAxis = isAxis;

        }

    }
}
