/*
 * Wraps one line chart for the chart model list. The constructor sets the value range and RGBA
 * colour, builds the line from the values with makeDistribution, and takes the next shared ID.
 */
using Assets.ms.Extension;
using GarvoTix.libs.Charts;
using System.Collections.Generic;

namespace Assets.ms.Models.Chart.ChartModel
{
    public class ChartLineModel : ChartBaseModel
    {
        private int _id = -1;
        private LineChart _lines;

        public EChartModelType ChartModelType
        {
            get { return EChartModelType.Line; }
        }

        public int ID
        {
            get { return this._id; }
        }

        public int layer
        {
            // Layer 1, above the bars of ChartBarModel on layer 0.
            get { return 1; }
        }

        public LineChart Lines
        {
            get { return this._lines; }
        }

        public ChartLineModel(double minValue, double maxValue, List<double> values, string color)
        {
            _lines = new LineChart();
            _lines.setMinMax(minValue, maxValue);
            _lines.setRGBAColor(color);
            _lines.makeDistribution(values);
            _id = ChartExtension.GetID();
        }
    }
}
