/*
 * Collects chart items and serializes them together. AddChartItem appends to a list, and each
 * DrawGraphic call builds a fresh ChartContainer and sorts the items into layer 0 and layer 1. It
 * then adds the underlying chart object of every Bar, Axis and Line item in that order and returns
 * the container's JSON. Items on any other layer, and Area items, are left out. Because the
 * container lists charts in insertion order, layer 0 entries come first in both the text and data
 * arrays.
 */
using Assets.ms.Extension;
using GarvoTix.libs.Charts;
using GarvoTix.PopUp.Utility;
using System.Collections.Generic;

namespace Assets.ms.Models.Chart.ChartModel
{
    public class ChartModel
    {
        private List<ChartBaseModel> charts = new List<ChartBaseModel>();

        private static int _id = -1;

        /// <summary>
        /// Created in the constructor so that AddChartItem's null check passes; DrawGraphic
        /// replaces it with a new container on each call.
        /// </summary>
        private ChartContainer _baseChart = null;

        public List<ChartBaseModel> ChartItems
        {
            get { return this.charts; }
        }

        #region DDD

        public ChartModel()
        {
            _baseChart = new ChartContainer();
        }

        /// <summary>
        /// Items are neither checked nor deduplicated, so the same item added twice is drawn twice.
        /// A null item is stored, and DrawGraphic then throws a NullReferenceException when it
        /// reads its layer.
        /// </summary>
        public void AddChartItem(ChartBaseModel item)
        {
            if (_baseChart != null)
            {
                charts.Add(item);
            }
        }


        public string DrawGraphic()
        {
            // Starting from an empty container keeps charts from an earlier call from being
            // serialized again.
            _baseChart = null;
            _baseChart = new ChartContainer();

            //layer = 0 grantito avere le barre sotto
            List<ChartBaseModel> layer0 = new List<ChartBaseModel>();
            List<ChartBaseModel> layer1 = new List<ChartBaseModel>();
            // Example: items axis (layer 0), line (layer 1) and bar (layer 0) end up in the
            // container as axis, bar, line.
            foreach (var item in charts)
            {
                if (item.layer == 0) layer0.Add(item);
                if (item.layer == 1) layer1.Add(item);
            }

            // The switch picks the concrete model from ChartModelType. Axis and Line items whose
            // cast fails are skipped rather than added.
            foreach (var item in layer0)
            {
                switch (item.ChartModelType)
                {
                    case EChartModelType.Bar:
                        #region BARRE
                        ChartBarModel b = item as ChartBarModel;
                        //La barra potra' essere suddivisa in diverse parti, le parti che comporranno una barra
                        // potra' essere interpretata dallo script come una pila di barre o come lista 
                        // di barre tutte associate al primo item
                        b.Bar.container = _baseChart;
                        _baseChart.Add(b.Bar);
                        #endregion
                        break;
                    case EChartModelType.Axis:
                        #region ASSE
                        ChartAxisModel a = item as ChartAxisModel;
                        if (a != null)
                        {
                            a.Axis.container = _baseChart;
                            _baseChart.Add(a.Axis);
                        }
                        #endregion
                        break;
                    case EChartModelType.Line:
                        #region RETTA
                        ChartLineModel l = item as ChartLineModel;
                        if (l != null)
                        {
                            l.Lines.container = _baseChart;
                            _baseChart.Add(l.Lines);
                        }
                        #endregion
                        break;
                    // Area items add nothing to the output.
                    case EChartModelType.Area:
                        break;
                }

            }

            // Same dispatch as the first pass, run after it so that layer 1 charts follow layer 0
            // charts in the container.
            foreach (var item in layer1)
            {
                switch (item.ChartModelType)
                {
                    case EChartModelType.Bar:
                        #region BARRE
                        ChartBarModel b = item as ChartBarModel;
                        //La barra potra' essere suddivisa in diverse parti, le parti che comporranno una barra
                        // potra' essere interpretata dallo script come una pila di barre o come lista 
                        // di barre tutte associate al primo item
                        b.Bar.container = _baseChart;
                        _baseChart.Add(b.Bar);
                        #endregion
                        break;
                    case EChartModelType.Axis:
                        #region ASSE
                        ChartAxisModel a = item as ChartAxisModel;
                        if (a != null)
                        {
                            a.Axis.container = _baseChart;
                            _baseChart.Add(a.Axis);
                        }
                        #endregion
                        break;
                    case EChartModelType.Line:
                        #region RETTA
                        ChartLineModel l = item as ChartLineModel;
                        if (l != null)
                        {
                            l.Lines.container = _baseChart;
                            _baseChart.Add(l.Lines);
                        }
                        #endregion
                        break;
                    case EChartModelType.Area:
                        break;
                }

            }

            // The result holds the container's text array followed by its data array.
            return _baseChart.toJSONString();
        }


        #endregion

    }
}
