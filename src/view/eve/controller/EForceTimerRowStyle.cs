//! What a force timer row shows: a start and an end date, or a start date alone.
public enum EForceTimerRowStyle
{
  StartEndDate,
  StartDate
}
