// Stands in for the Unity engine: UnityEngine.GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        private Transform _transform;
        private bool _activeSelf = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            _transform = AddComponent<Transform>();
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// This keeps any int; Unity refuses layers outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// This only sets the flag; Unity also sends OnEnable or OnDisable to the behaviours it
        /// switches.
        /// </summary>
        public void SetActive(bool value) { _activeSelf = value; }

        // Awake runs at once, as in Unity.
        public T AddComponent<T>() where T : Component
        {
            T c = (T)global::System.Activator.CreateInstance(typeof(T), true);
            c._gameObject = this;
            _components.Add(c);
            c.Added();
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in _components) if (c is T t && !c._destroyed) return t;
            return null;
        }

        // Swaps the Transform for a RectTransform (a Canvas needs one), keeping the hierarchy.
        internal void MakeRect()
        {
            if (_transform is RectTransform) return;
            RectTransform r = new RectTransform();
            r._gameObject = this;
            r.Take(_transform);
            _components[_components.IndexOf(_transform)] = r;
            _transform = r;
        }
    }
}
