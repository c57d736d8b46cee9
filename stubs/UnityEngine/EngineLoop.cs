// Stands in for the Unity engine's player loop. Stand-in only API, called by the host and by tests.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal static readonly List<Object> _pending = new List<Object>();

        // One frame: Time advances, Start (once) then Update on each live enabled behaviour,
        // coroutines go on, and the objects passed to Destroy are destroyed.
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour b in _behaviours.ToArray())
                if (live(b) && !b._started) { b._started = true; b.Send("Start"); }
            foreach (MonoBehaviour b in _behaviours.ToArray())
                if (live(b) && b._started) b.Send("Update");
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c._owner._destroyed || !c._owner.gameObject.activeInHierarchy) c._done = true;
                else if (!c._done && c._frame != Time.frameCount && Time.time >= c._wakeAt && (c._waitFor == null || c._waitFor._done)) Step(c);
            }
            _coroutines.RemoveAll(c => c._done);
            Input.EndFrame();
            while (_pending.Count > 0)
            {
                Object o = _pending[0];
                _pending.RemoveAt(0);
                Kill(o);
            }
        }

        // Forgets every object and resets Time.
        public static void Reset()
        {
            _behaviours.Clear();
            _coroutines.Clear();
            _pending.Clear();
            Physics._colliders.Clear();
            Time.time = Time.deltaTime = 0f;
            Time.frameCount = 0;
        }

        static bool live(MonoBehaviour b) { return !b._destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        // Runs the routine at once up to its first yield, as Unity does.
        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { _owner = owner, _name = name };
            c._stack.Push(routine);
            Step(c);
            if (!c._done) _coroutines.Add(c);
            return c;
        }

        internal static void Stop(global::System.Predicate<Coroutine> match)
        {
            foreach (Coroutine c in _coroutines) if (match(c)) c._done = true;
        }

        // yield null waits one frame, WaitForSeconds waits on Time.time, a Coroutine is waited for, an IEnumerator runs nested.
        static void Step(Coroutine c)
        {
            c._frame = Time.frameCount;
            c._waitFor = null;
            while (c._stack.Count > 0)
            {
                IEnumerator e = c._stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (global::System.Exception x) { Debug.LogError(x); break; }
                if (!more) { c._stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator n) { c._stack.Push(n); continue; }
                if (y is WaitForSeconds w) c._wakeAt = Time.time + w._seconds;
                c._waitFor = y as Coroutine;
                return;
            }
            c._done = true;
        }

        static void Kill(Object o)
        {
            if (o._destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform) Kill(t.gameObject);
                g.transform.SetParent(null, false);
                foreach (Component c in g._components.ToArray()) Kill(c);
            }
            else if (o is Component k)
            {
                k.Removed();
                k.gameObject._components.Remove(k);
            }
            o._destroyed = true;
        }
    }
}
