/*
 * Keeps an ordered list of labels and writes them as comma-separated JSON objects with name, x, y,
 * r, s, a, pt and rgba fields. No surrounding brackets are written; ChartContainer supplies those.
 * The thread culture is switched while writing so decimals use a dot.
 */
using System.Collections.Generic;

namespace GarvoTix.libs.Charts
{
    public class TextGroup
    {
        private List<Text> list = new List<Text>();

        /// <summary>
        /// Exposes the live list, so callers can change it directly.
        /// </summary>
        public List<Text> Texts
        {
            get { return this.list; }
        }

        public void Add(Text t)
        {
            this.list.Add(t);
        }
        public void Clear()
        {
            this.list.Clear();
        }

        public string toJSONText()
        {
            string ret = "";
            System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                customCulture.NumberFormat.NumberDecimalSeparator = ".";
                System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

                foreach (var t in this.list)
                {
                    // Read once per label, because each Transform read builds a new object.
                    Assets.ms.Models.Chart.ChartModel.ChartTransform ct = t.Transform;
                    ret += "\t{ " +
                                "\"name\":\"" + t.TextValue + "\"," +
                                "\"x\":\"" + ct.Position.x + "\"," +
                                "\"y\":\"" + ct.Position.y + "\"," +
                                "\"r\":\"" + ct.Rotation + "\"," +
                                "\"s\":\"" + t.TextStyle + "\"," +
                                "\"a\":\"" + t.TextAnchor + "\"," +
                                "\"pt\":\"" + ct.FontSize + "\"," +
                                "\"rgba\":\"" + t.TextColor + "\"" +
                            " }";

                    // The comma test compares against the last element by reference.
                    if (t != list[list.Count - 1])
                    {
                        ret += ",";
                    }
                }
            }
            catch { }
            // Runs after any exception is swallowed, so the culture is always restored and the
            // labels written so far are returned.
            System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;

            return ret;
        }
    }
}
