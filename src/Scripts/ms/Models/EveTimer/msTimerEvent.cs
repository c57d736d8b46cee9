/*
 * A timer callback that passes no arguments to its handlers.
 */
namespace Assets.ms.Models.EveTimer
{
    public delegate void msTimerEvent();
}
