/*
 * Wraps an axis chart built from a value range, axis text, three colour strings, axis type, zoom
 * bounds, font size and a date. It keeps an ID and the raw range alongside it, so ChartModel can
 * treat the whole thing as one chart item. Its type is fixed to Axis and its layer to 0, so
 * ChartModel.DrawGraphic adds it in the first pass.
 */
using Assets.ms.Extension;
using GarvoTix.libs.Charts;
using GarvoTix.PopUp.Utility;
using System;
using UnityEngine;

namespace Assets.ms.Models.Chart.ChartModel
{
    public class ChartAxisModel : ChartBaseModel
    {
        private int _id = -1;
        private AxisChart _axis;

        /// <summary>
        /// Both stay -1 only until the constructor copies minValue and maxValue in. They hold the
        /// range as it was passed, not anything read back from the axis.
        /// </summary>
        private double _valueMin = -1;
        private double _valueMax = -1;

        public EChartModelType ChartModelType
        {
            get { return EChartModelType.Axis; }
        }

        public int ID
        {
            get { return this._id; }
        }

        public int layer
        {
            get { return 0; }
        }

        public AxisChart Axis
        {
            get { return this._axis; }
        }

        public double valueMin
        {
            get { return _valueMin; }
        }


        public double valueMax
        {
            get { return _valueMax; }
        }

        public ChartAxisModel(
            double minValue, double maxValue,
            string yText, string colorAxis, string colorGrid, string colorText,
            EAxisXType eGType, double zoomMin, double zoomMax, double fontSize, DateTime date)
        {
            _axis = new AxisChart();
            _axis = ChartExtension.CreateAxis(
                minValue, maxValue,
                yText, colorAxis, colorGrid, colorText,
                eGType, zoomMin, zoomMax, fontSize, date
            );
            _id = ChartExtension.GetID();
            _valueMin = minValue;
            _valueMax = maxValue;
        }


        /// <summary>
        /// Each read wraps the current axis in a new AxisProperty.
        /// </summary>
        public AxisProperty Property
        {
            get { return new AxisProperty(_axis); }
        }
    }
}
