//! One forced value of a node over dates, as the logic stores it.
public class ForceTimerModel
{
}
