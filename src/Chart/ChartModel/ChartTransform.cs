/*
 * Holds a chart element's position, rotation and font size. All three are set once in the
 * constructor and only read afterwards, so an instance never changes.
 */
using GarvoTix.libs.Charts;

namespace Assets.ms.Models.Chart.ChartModel
{
    public class ChartTransform
    {
        private Point _position;
        private double _rotation;
        private double _fontSize;

        public Point Position
        {
            get { return this._position; }
        }

        public double Rotation
        {
            get { return this._rotation; }
        }

        public double FontSize
        {
            get { return this._fontSize; }
        }

        public ChartTransform(Point position, double rotation, double fontSize)
        {
            _position = position;
            _rotation = rotation;
            _fontSize = fontSize;
        }
    }
}
