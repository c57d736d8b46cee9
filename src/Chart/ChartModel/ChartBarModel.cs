/*
 * Wraps one bar chart for the chart model list. The constructor builds a BarChart on the given
 * value range with the bars and takes a fresh ID from ChartExtension.GetID. The type and layer are
 * fixed.
 */
using Assets.ms.Extension;
using GarvoTix.libs.Charts;
using System.Collections.Generic;

namespace Assets.ms.Models.Chart.ChartModel
{
    public class ChartBarModel : ChartBaseModel
    {
        private int _id = -1;
        private BarChart _bar;

        public EChartModelType ChartModelType
        {
            get { return EChartModelType.Bar; }
        }

        public int ID
        {
            get { return this._id; }
        }

        // layer 0: bars lie under the lines
        public int layer
        {
            get { return 0; }
        }

        public BarChart Bar
        {
            get { return this._bar; }
        }

        public ChartBarModel(double minValue, double maxValue, List<Bar> bars)
        {
            _bar = new BarChart();
            _bar.setMinMax(minValue, maxValue);
            _bar.bars.AddRange(bars);
            // The counter is shared with ChartLineModel, so IDs differ across both kinds.
            _id = ChartExtension.GetID();
        }
    }
}
