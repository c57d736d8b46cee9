//! A row for a week timer calendar.
public interface syvelinIGui3dEveRowWeekTimerCalendarProController : syvelinIGui3dEveRowProController
{
  void                                  SetIcon(IconModel icon);
}
