/*
 * Holds the AxisChart given to its constructor privately and exposes nothing of it.
 */
using GarvoTix.libs.Charts;

namespace Assets.ms.Models.Chart.ChartModel
{
    public class AxisProperty
    {
        private AxisChart _axis;

        public AxisProperty(AxisChart axis)
        {
            _axis = axis;
        }
    }
}
