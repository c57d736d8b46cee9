// Stands in for the Unity engine: UnityEngine.Object, the base of every engine object.
namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        private string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        // Marks the object; EngineLoop destroys it at the end of the frame, as Unity does.
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj._destroyed) EngineLoop._pending.Add(obj);
        }

        static bool dead(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
        public static bool operator ==(Object a, Object b) { return dead(a) || dead(b) ? dead(a) && dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !dead(o); }
        public override bool Equals(object o) { return this == o as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }
    }
}
