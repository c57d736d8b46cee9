using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // A node's week timers. The copy constructor gives copies to edit; SetTimer stores an edited one.
    public class SceneWeekTimerCollection
    {
        private List<SceneWeekTimer> _timers = new List<SceneWeekTimer>();
        public List<SceneWeekTimer> timers { get { return _timers; } }

        public SceneWeekTimerCollection() { }

        public SceneWeekTimerCollection(SceneWeekTimerCollection source)
        {
            foreach (SceneWeekTimer t in source._timers) _timers.Add(new SceneWeekTimer(t));
        }

        public SceneWeekTimer GetTimerWeekByIndex(int index) { return index >= 0 && index < _timers.Count ? _timers[index] : null; }

        public IEnumerable<string> GetAllTimersWeekNames() { return _timers.ConvertAll(t => t.name); }

        // Replaces the timer of the same name, or adds it.
        internal void Set(SceneWeekTimer timer)
        {
            int i = _timers.FindIndex(t => t.name == timer.name);
            if (i < 0) _timers.Add(timer); else _timers[i] = timer;
        }
    }
}
