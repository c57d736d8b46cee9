/*
 * Keeps a node's week timer as a list of events whose fields are set only by their constructor,
 * filled by AddEvent or FromJson and written out by ToJson with the same keys, so a ToJson result
 * fed to FromJson gives back the name and events. The node is not in the JSON and is passed to
 * FromJson instead. The name-only constructor leaves the node null.
 */
using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // A named week timer of a node: events that set the node's value at a time on the days of daysMask
    // (bits 0-6 Monday to Sunday, bit 7 set while the event is enabled).
    public class SceneWeekTimer
    {
        public class Event
        {
            private byte _hour, _minutes, _seconds, _daysMask, _mode;
            private string _value;
            public byte hour { get { return _hour; } }
            public byte minutes { get { return _minutes; } }
            public byte seconds { get { return _seconds; } }
            public byte daysMask { get { return _daysMask; } }
            public byte mode { get { return _mode; } }
            public string value { get { return _value; } }

            public Event(byte hour, byte minutes, byte seconds, byte daysMask, byte mode, string value)
            {
                _hour = hour; _minutes = minutes; _seconds = seconds; _daysMask = daysMask; _mode = mode; _value = value;
            }
        }

        #region member
        internal Base _node;
        private string _name;
        private List<Event> _events = new List<Event>();
        #endregion

        public string name { get { return _name; } }
        public List<Event> events { get { return _events; } }
        // The node the timer belongs to (its reference goes with the timer to the server).
        public Base node { get { return _node; } }

        public SceneWeekTimer(string name) { _name = name; }

        public SceneWeekTimer(SceneWeekTimer source)
        {
            _node = source._node;
            _name = source._name;
            // The copy gets its own list holding the same Event objects, so adding or removing
            // events on the copy leaves the source's list as it is.
            _events.AddRange(source._events);
        }

        /// <summary>
        /// Bit 7 is masked off, so the enabled flag alone never makes a match and disabled events
        /// are returned too; e.g. an event with 0x81 matches a query of 0x01 but not one of 0x80.
        /// </summary>
        public List<Event> GetEventsByDaysMask(byte daysMask) { return _events.FindAll(e => (e.daysMask & daysMask & 0x7F) != 0); }

        public Event AddEvent(byte hour, byte minutes, byte seconds, byte daysMask, byte mode, string value)
        {
            Event evt = new Event(hour, minutes, seconds, daysMask, mode, value);
            _events.Add(evt);
            return evt;
        }

        /// <summary>
        /// Removes by reference, and only the first occurrence; an event not in the list is
        /// ignored.
        /// </summary>
        public void RemoveEvent(Event evt) { _events.Remove(evt); }

        #region json
        // {"name":…,"events":[{"hour":…,"minutes":…,"seconds":…,"daysMask":…,"mode":…,"value":…}]}
        public Dictionary<string, object> ToJson()
        {
            List<object> events = new List<object>();
            foreach (Event e in _events)
                events.Add(new Dictionary<string, object> { { "hour", e.hour }, { "minutes", e.minutes }, { "seconds", e.seconds }, { "daysMask", e.daysMask }, { "mode", e.mode }, { "value", e.value } });
            return new Dictionary<string, object> { { "name", _name }, { "events", events } };
        }

        public static SceneWeekTimer FromJson(Dictionary<string, object> json, Base node)
        {
            SceneWeekTimer timer = new SceneWeekTimer(Base.Text(json, "name"));
            timer._node = node;
            foreach (object o in Base.Items(json, "events"))
            {
                Dictionary<string, object> e = o as Dictionary<string, object>;
                // Each number is cast to byte, the type that AddEvent takes.
                timer.AddEvent((byte)Base.Number(e, "hour"), (byte)Base.Number(e, "minutes"), (byte)Base.Number(e, "seconds"), (byte)Base.Number(e, "daysMask"), (byte)Base.Number(e, "mode"), Base.Text(e, "value"));
            }
            return timer;
        }
        #endregion
    }
}
