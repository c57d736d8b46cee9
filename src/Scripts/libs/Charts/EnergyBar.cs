/*
 * A bar that AddEnergy fills with three segments in a fixed order and with fixed colours. Each
 * call appends three more segments rather than replacing the existing ones.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    public class EnergyBar : Bar
    {
        public void AddEnergy(double e1, double e2, double e3)
        {
            BarItem e1Item = new BarItem(e1, "FF0000FF"); // EVE1/DIURNA
            this.items.Add(e1Item);
            BarItem e2Item = new BarItem(e2, "ff7e00FF"); // ARANCIONE EVE2/SERALE
            this.items.Add(e2Item);
            BarItem e3Item = new BarItem(e3, "ffde00FF"); // GIALLO EVE3/NOTTURNA
            this.items.Add(e3Item);


        }
    }
}
