// Stands in for the Unity engine: UnityEngine.MonoBehaviour. EngineLoop sends its messages (Awake, Start, Update, OnDestroy) and runs its coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.Run(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return EngineLoop.Run(this, (IEnumerator)Find(methodName).Invoke(this, null), methodName); }

        public void StopCoroutine(string methodName) { EngineLoop.Stop(c => c._owner == this && c._name == methodName); }
        public void StopCoroutine(Coroutine routine) { EngineLoop.Stop(c => c == routine); }
        public void StopAllCoroutines() { EngineLoop.Stop(c => c._owner == this); }

        internal override void Added() { EngineLoop._behaviours.Add(this); Send("Awake"); }
        internal override void Removed() { Send("OnDestroy"); EngineLoop._behaviours.Remove(this); }

        // Calls a parameterless instance method of that name, as Unity sends messages; an exception is logged.
        internal void Send(string message)
        {
            MethodInfo m = Find(message);
            try { if (m != null) m.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        MethodInfo Find(string name)
        {
            for (global::System.Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, global::System.Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }
    }
}
