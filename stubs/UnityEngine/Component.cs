// Stands in for the Unity engine: UnityEngine.Component.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return _gameObject.GetComponent<T>(); }

        // Engine hooks, when the component is added and when it is destroyed.
        internal virtual void Added() { }
        internal virtual void Removed() { }
    }
}
