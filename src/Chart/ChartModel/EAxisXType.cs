namespace Assets.ms.Models.Chart.ChartModel
{
    // Unit of one step on the X axis
    public enum EAxisXType
    {
        Hours,
        Days,
        Months
    }
}
