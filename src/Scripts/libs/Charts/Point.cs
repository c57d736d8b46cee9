/*
 * A mutable x and y pair; as a class with no equality override shown, == and != compare instances.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    public class Point
    {
        public double x, y;

        public Point(double xx, double yy)
        {
            x = xx;
            y = yy;
        }
    }
}
