/*
 * Helpers for chart models: one builds a coloured axis with an X label at each whole step of the
 * zoom window, and one hands out increasing IDs.
 */
using Assets.ms.Models.Chart.ChartModel;
using GarvoTix.libs.Charts;
using System;

namespace Assets.ms.Extension
{
    public static class ChartExtension
    {
        private static int _id = -1;

        public static AxisChart CreateAxis(
            double minValue, double maxValue,
            string yText, string colorAxis, string colorGrid, string colorText,
            EAxisXType eGType, double zoomMin, double zoomMax, double fontSize, DateTime date)
        {
            AxisChart axis = new AxisChart();
            axis.setMinMax(minValue, maxValue);
            axis.yText = yText;
            axis.setAxisRGBAColor(colorAxis);
            axis.setGridRGBAColor(colorGrid);
            axis.setTextRGBAColor(colorText);
            axis._textSize = fontSize;

            // X labels: one per step from date, for the steps zoomMin..zoomMax spread over 0..1
            for (int i = (int)Math.Ceiling(zoomMin); i <= zoomMax; i++)
            {
                string label = eGType == EAxisXType.Hours ? date.AddHours(i).ToString("HH")
                    : eGType == EAxisXType.Days ? date.AddDays(i).ToString("dd")
                    : date.AddMonths(i).ToString("MM");
                // With zoomMin 0.5 and zoomMax 3, i runs 1, 2, 3 at X 0.2, 0.6 and 1.0. With Hours
                // and a date at 10:00, the labels read 11, 12 and 13.
                axis.AddText((i - zoomMin) / (zoomMax - zoomMin), -0.05, label, 0, textAnchor.UpperCenter, textStyle.Normal, fontSize, colorText, false);
            }

            axis.Refresh();
            return axis;
        }

        public static int GetID()
        {
            // Pre-increment from -1, so the first ID is 0, then 1, 2 and so on, for the life of
            // the process.
            return ++_id;
        }
    }
}
