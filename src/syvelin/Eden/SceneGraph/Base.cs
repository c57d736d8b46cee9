/*
 * Holds what every scene node shares and the two paths by which its value and timers change. App
 * changes go through SetValue and SetTimer, which mark the node or timer as awaiting the server
 * and raise the callbacks with EChanger.Model. The server's echoes go through ApplyServerValue and
 * ApplyServerTimer, which clear that mark and raise the callbacks with Input or GUI. Read fills a
 * node from its parsed JSON and loads its children through the owning Scene, so _scene must be set
 * before Read runs. The static helpers read typed values from JSON maps, with defaults for missing
 * keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    /// <summary>
    /// Choice returns default(T) when parsing fails, so any viewMode text that names no member ends
    /// up as VIF_NONE, the only member.
    /// </summary>
    public enum EIPCameraViewMode { VIF_NONE }

    // A scene node: what every page, row and sub-node has, its value and its week timers.
    // SetValue is the app's change (Model); ApplyServerValue / ApplyServerTimer set what the server sent.
    public class Base
    {
        /// <summary>
        /// The EChanger argument tells where a change came from: Model from SetValue and SetTimer,
        /// Input from ApplyServerValue, and GUI from ApplyServerTimer.
        /// </summary>
        public delegate void PtrOnValueChangeCallback(Base sender, EChanger eChanger);
        public delegate void PtrOnGuiBehaviourChangeCallback(Base sender);
        public delegate void PtrOnTimerChangeCallback(Base sender, SceneWeekTimer timer, EChanger eChanger);

        #region member
        /// <summary>
        /// Scene.LoadNode sets this before Read. Read and Node use it to build children, so a Base
        /// created any other way has it null and cannot load children.
        /// </summary>
        internal Scene _scene;
        internal Base _parent;
        internal EType _eType;
        /// <summary>
        /// The raw value as left by Store. Typed getters in subclasses convert it on each read.
        /// </summary>
        protected object _value;
        private string _reference = "";
        private string _name = "";
        private string _hideIcon = "";
        private bool _isHide, _isDisable, _isBlinking, _isWaitingResponse, _boldText, _disableCircle;
        private EIPCameraViewMode _viewMode;
        private List<Icon> _icons = new List<Icon>();
        private List<Base> _children = new List<Base>();
        /// <summary>
        /// Read never sets this; it stays null until it is assigned through favoriteList.
        /// </summary>
        private List<Base> _favoriteList;
        private SceneWeekTimerCollection _timers = new SceneWeekTimerCollection();
        /// <summary>
        /// Holds the names of timers sent through SetTimer whose echo has not come yet. Entries are
        /// keyed by name, so two pending changes to the same timer share one entry, and the first
        /// echo clears it.
        /// </summary>
        private HashSet<string> _waitingTimers = new HashSet<string>();
        private PtrOnValueChangeCallback _onValueChangeCallback;
        private PtrOnGuiBehaviourChangeCallback _onGuiBehaviourChangeCallback;
        private PtrOnTimerChangeCallback _onTimerChangeCallback;
        #endregion

        #region property
        public string reference { get { return _reference; } }
        public string name { get { return _name; } set { _name = value; } }
        public EType eType { get { return _eType; } }
        public List<Icon> icons { get { return _icons; } }
        public Base parent { get { return _parent; } }
        public List<Base> children { get { return _children; } }
        public Scene scene { get { return _scene; } }
        public bool isHide { get { return _isHide; } }
        public bool isDisable { get { return _isDisable; } }
        public bool isBlinking { get { return _isBlinking; } }
        public bool isWaitingResponse { get { return _isWaitingResponse; } }
        /// <summary>
        /// True when at least one timer has one or more events. With no timers, or only empty ones,
        /// the node counts as untimed.
        /// </summary>
        public bool isTimed { get { return _timers.timers.Exists(t => t.events.Count > 0); } }
        public EIPCameraViewMode viewMode { get { return _viewMode; } }
        public bool boldText { get { return _boldText; } }
        public string hideIcon { get { return _hideIcon; } }
        public bool disableCircle { get { return _disableCircle; } }
        public List<Base> favoriteList { get { return _favoriteList; } set { _favoriteList = value; } }
        public PtrOnValueChangeCallback onValueChangeCallback { get { return _onValueChangeCallback; } set { _onValueChangeCallback = value; } }
        public PtrOnGuiBehaviourChangeCallback onGuiBehaviourChangeCallback { get { return _onGuiBehaviourChangeCallback; } set { _onGuiBehaviourChangeCallback = value; } }
        public PtrOnTimerChangeCallback onTimerChangeCallback { get { return _onTimerChangeCallback; } set { _onTimerChangeCallback = value; } }
        #endregion

        #region value
        /// <summary>
        /// Nothing is sent here; Store runs first so the callback sees the new value. The node then
        /// stays waiting until ApplyServerValue runs.
        /// </summary>
        public void SetValue(object value)
        {
            Store(value);
            _isWaitingResponse = true;
            if (_onValueChangeCallback != null) _onValueChangeCallback(this, EChanger.Model);
        }

        public void ApplyServerValue(object value)
        {
            Store(value);
            _isWaitingResponse = false;
            if (_onValueChangeCallback != null) _onValueChangeCallback(this, EChanger.Input);
        }

        // The value as it goes in {"reference":…,"value":…}.
        public virtual object GetValueForDispatch() { return _value; }

        /// <summary>
        /// Subclasses override this to convert incoming values. It runs on load, on app changes and
        /// on server echoes alike, so the stored form is the same whichever path set it.
        /// </summary>
        protected virtual void Store(object value) { _value = value; }
        #endregion

        #region timers
        public SceneWeekTimerCollection GetTimers() { return _timers; }

        /// <summary>
        /// Sets the timer's owner before storing it. Its name stays in _waitingTimers until the
        /// server echoes a timer with the same name.
        /// </summary>
        public void SetTimer(SceneWeekTimer timer)
        {
            timer._node = this;
            _timers.Set(timer);
            _waitingTimers.Add(timer.name);
            if (_onTimerChangeCallback != null) _onTimerChangeCallback(this, timer, EChanger.Model);
        }

        // A timer from {"reference":…,"timer":{…}}.
        public void ApplyServerTimer(Dictionary<string, object> json)
        {
            SceneWeekTimer timer = SceneWeekTimer.FromJson(json, this);
            _timers.Set(timer);
            // Remove leaves the set unchanged for a name that was never pending, so a timer the
            // server sends unasked raises the callback only.
            _waitingTimers.Remove(timer.name);
            if (_onTimerChangeCallback != null) _onTimerChangeCallback(this, timer, EChanger.GUI);
        }

        public bool IsWaitingTimerResponse(SceneWeekTimer timer) { return _waitingTimers.Contains(timer.name); }
        #endregion

        public void ComputeGuiBehaviour()
        {
            if (_onGuiBehaviourChangeCallback != null) _onGuiBehaviourChangeCallback(this);
        }

        public virtual void RemoveChild(Base child)
        {
            // Only a child that was actually in the list loses its parent link. Removing any other
            // node changes nothing.
            if (_children.Remove(child)) child._parent = null;
        }

        public void SetEditUI(EditUIModel model) { _name = model.Name; }

        #region loading
        internal virtual void Read(Dictionary<string, object> j)
        {
            // Missing keys fall back to the helpers' defaults: empty text and false flags.
            _reference = Text(j, "reference");
            _name = Text(j, "name");
            _hideIcon = Text(j, "hideIcon");
            _isHide = Flag(j, "isHide");
            _isDisable = Flag(j, "isDisable");
            _isBlinking = Flag(j, "isBlinking");
            _boldText = Flag(j, "boldText");
            _disableCircle = Flag(j, "disableCircle");
            _viewMode = Choice<EIPCameraViewMode>(j, "viewMode");
            // Store is virtual and runs here, before a subclass's Read has read its own fields, so
            // an override must not rely on them.
            Store(Field(j, "value"));
            foreach (object o in Items(j, "icons")) _icons.Add(Icon.FromJson(o as Dictionary<string, object>));
            foreach (object o in Items(j, "timers")) _timers.Set(SceneWeekTimer.FromJson(o as Dictionary<string, object>, this));
            // Children are loaded recursively through the scene, which also registers each one by
            // reference.
            foreach (object o in Items(j, "children")) _children.Add(_scene.LoadNode(o as Dictionary<string, object>, this));
        }

        /// <summary>
        /// Gives null when the key is missing or not an object, because LoadNode returns null for
        /// null.
        /// </summary>
        protected Base Node(Dictionary<string, object> j, string key) { return _scene.LoadNode(Field(j, key) as Dictionary<string, object>, this); }

        internal static object Field(Dictionary<string, object> j, string key)
        {
            object v;
            // Null when the map itself is null or the key is missing, so every helper below
            // accepts a missing object.
            return j != null && j.TryGetValue(key, out v) ? v : null;
        }

        /// <summary>
        /// Converts with the invariant culture, so a number such as 1.5 reads the same on any
        /// device locale.
        /// </summary>
        internal static string Text(Dictionary<string, object> j, string key) { return Convert.ToString(Field(j, key) ?? "", CultureInfo.InvariantCulture); }
        internal static float Number(Dictionary<string, object> j, string key) { return Convert.ToSingle(Field(j, key) ?? 0, CultureInfo.InvariantCulture); }
        internal static bool Flag(Dictionary<string, object> j, string key) { return Convert.ToBoolean(Field(j, key) ?? false); }
        /// <summary>
        /// Anything other than a JSON array, including a missing key, gives an empty list, so the
        /// loops in Read just do nothing.
        /// </summary>
        internal static List<object> Items(Dictionary<string, object> j, string key) { return Field(j, key) as List<object> ?? new List<object>(); }

        /// <summary>
        /// The parse is case-sensitive and its result is ignored. Text that names no member, or a
        /// missing key, gives default(T), the first member (for EType, None).
        /// </summary>
        internal static T Choice<T>(Dictionary<string, object> j, string key) where T : struct
        {
            T t;
            Enum.TryParse(Text(j, key), out t);
            return t;
        }
        #endregion
    }
}
