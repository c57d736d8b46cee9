/*
 * A bar chart whose two-value AddFasciaBar adds two separate single-segment bars, both at x, with
 * width 0.1 and an empty colour string.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    class EvvanixBarChart : BarChart
    {
        public void AddFasciaBar(double x, double F1, double F2)
        {
            Bar B1 = new Bar(x, 0.1);
            BarItem BI1 = new BarItem(F1, "");
            B1.Add(BI1);
            this.Add(B1);

            Bar B2 = new Bar(x, 0.1);
            BarItem BI2 = new BarItem(F2, "");
            B2.Add(BI2);
            this.Add(B2);
        }

        public void AddFasciaBar(double x, double F1, double F2, double F3)
        {
        }
    }
}
