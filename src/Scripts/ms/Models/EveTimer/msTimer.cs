/*
 * Wraps a System.Timers.Timer that calls the onTimerElapsed delegate each time the interval
 * passes. The timer does nothing until Start is called. Term stops and disposes it, after which
 * Start and Stop do nothing.
 */
using System;
using System.Timers;

namespace Assets.ms.Models.EveTimer
{
    class msTimer
    {
        private System.Timers.Timer _timer = null;
        private TimeSpan _tick;

        private msTimerEvent _onTimerElapsed;
        public msTimerEvent onTimerElapsed
        {
            get { return _onTimerElapsed; }
            set { _onTimerElapsed = value; }
        }

        public msTimer(TimeSpan interval)
        {
            _tick = interval;
            // System.Timers.Timer throws ArgumentException for an interval of zero or less.
            // Elapsed is raised on a thread-pool thread, so the delegate runs off the calling
            // thread.
            _timer = new System.Timers.Timer(interval.TotalMilliseconds);
            _timer.Elapsed += _timer_Elapsed;
        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_onTimerElapsed != null)
            {
                _onTimerElapsed();
            }
        }

        public void Start()
        {
            if (_timer != null)
            {
                // Stopping first makes Start restart the full interval even when the timer is
                // already running.
                _timer.Stop();
                _timer.Start();
            }
        }

        public void Stop()
        {
            if (_timer != null)
            {
                _timer.Stop();
            }
        }

        public void Term()
        {
            if (_timer != null)
            {
                Stop();
                _timer.Dispose();
                _timer = null;
            }
        }
    }
}
