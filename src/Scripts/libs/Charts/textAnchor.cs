/*
 * Nine text anchors, listed row by row from upper to lower and, in each row, left, center, right.
 */
namespace GarvoTix.libs.Charts
{
    public enum textAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }
}
