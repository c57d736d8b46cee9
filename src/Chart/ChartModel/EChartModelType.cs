/*
 * The kinds of chart model; each model reports its own through ChartModelType.
 */
namespace Assets.ms.Models.Chart.ChartModel
{
    public enum EChartModelType
    {
        Axis,
        Bar,
        Line,
        Area
    }
}
