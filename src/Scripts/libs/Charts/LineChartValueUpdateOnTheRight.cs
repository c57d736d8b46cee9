/*
 * A line chart whose label output is four fixed entries at x 0 and heights 0, 0.1, 0.5 and 1,
 * regardless of title, colour or range. Its data output is the inherited line JSON.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    class LineChartValueUpdateOnTheRight : LineChart
    {
        public override string toJSONText()
        {
            string ret = "\t{ \"name\":\"Origin 0\t\",\"x\":\"0\",\"y\":\"0\",\"r\":\"45\",\"s\":\"b\",\"a\":\"mr\",\"pt\":\"17\",\"rgba\":\"FFFFFFFF\" },";
            ret += "\t{ \"name\":\"Threshold (10)\t\",\"x\":\"0\",\"y\":\"0.1\",\"r\":\"0\",\"s\":\"n\",\"a\":\"mr\",\"pt\":\"17\",\"rgba\":\"FFFFFF44\" },";
            ret += "\t{ \"name\":\"Average   (50)\t\",\"x\":\"0\",\"y\":\"0.5\",\"r\":\"0\",\"s\":\"n\",\"a\":\"mr\",\"pt\":\"17\",\"rgba\":\"FFFFFFAA\" },";
            ret += "\t{ \"name\":\"Max      (100)\t\",\"x\":\"0\",\"y\":\"1\",\"r\":\"0\",\"s\":\"n\",\"a\":\"mr\",\"pt\":\"17\",\"rgba\":\"FF000099\" }";

            return ret;
        }
    }
}
