/*
 * Keeps charts in insertion order and serializes them as one object with a text array and a data
 * array. The text array joins each chart's toJSONText, and the data array joins each chart's
 * toJSONString, in the same order. Add also points the chart's container field back here; removing
 * a chart leaves that field unchanged.
 */
using System.Collections.Generic;

namespace GarvoTix.libs.Charts
{
    public class ChartContainer
    {
        private List<ChartBase> listOfCharts = new List<ChartBase>();

        public void Add(ChartBase chart)
        {
            this.listOfCharts.Add(chart);
            chart.container = this;
        }

        public void removeChart(ChartBase chart)
        {
            this.listOfCharts.Remove(chart);
        }

        public void removeAt(int index)
        {
            this.listOfCharts.RemoveAt(index);
        }

        public string toJSONString()
        {
            //Prima chiamata
            string jsonStr = "{\"text\":[";
            for (int i = 0; i < this.listOfCharts.Count; i++)
            {
                jsonStr += this.listOfCharts[i].toJSONText();
                // A comma follows every entry except the last, even when a chart's text output is
                // empty.
                if (i != this.listOfCharts.Count - 1)
                {
                    jsonStr += ",";
                }
            }
            jsonStr += "],";

            //Seconda chiamata
            jsonStr += "\"data\":[";
            for (int i = 0; i < this.listOfCharts.Count; i++)
            {
                jsonStr += this.listOfCharts[i].toJSONString();
                if (i != this.listOfCharts.Count - 1)
                {
                    jsonStr += ",";
                }
            }
            jsonStr += "]}";

            return jsonStr;
        }
    }
}
