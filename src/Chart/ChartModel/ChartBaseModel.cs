/*
 * A read-only chart model contract: its model type, an integer ID and a layer.
 */
namespace Assets.ms.Models.Chart.ChartModel
{
    public interface ChartBaseModel
    {
        EChartModelType ChartModelType { get; }
        int ID { get; }
        int layer { get; }
    }
}
