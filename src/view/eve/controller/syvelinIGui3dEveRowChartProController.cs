//! A row that shows a chart.
public interface syvelinIGui3dEveRowChartProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon);
}
