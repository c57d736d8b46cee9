/*
 * Reads a choice node. Base Read loads the chosen index as the raw value, then the option texts
 * and the per-option enabled flags are read from two arrays, in order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A choice among descriptions (one icon each); its value is the chosen index.
    public class Combo : Base
    {
        /// <summary>
        /// The two lists are parallel by index but come from separate arrays, so their lengths
        /// match only if the JSON's do.
        /// </summary>
        private List<string> _descriptions = new List<string>();
        private List<bool> _descriptionsEnabled = new List<bool>();
        private bool _onlyView;
        private EComponentGuiViewMode _viewMode;

        public List<string> descriptions { get { return _descriptions; } }
        public List<bool> descriptionsEnabled { get { return _descriptionsEnabled; } }
        public bool onlyView { get { return _onlyView; } }
        /// <summary>
        /// Hides Base.viewMode behind a different enum. Code that holds the node as Base still sees
        /// the base field, which is parsed from the same key as EIPCameraViewMode.
        /// </summary>
        public new EComponentGuiViewMode viewMode { get { return _viewMode; } }
        /// <summary>
        /// Convert.ToByte throws for a negative value or one over 255, and returns 0 for a missing
        /// value.
        /// </summary>
        public byte value { get { return Convert.ToByte(_value, CultureInfo.InvariantCulture); } }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            foreach (object o in Items(j, "descriptions")) _descriptions.Add(Convert.ToString(o));
            foreach (object o in Items(j, "descriptionsEnabled")) _descriptionsEnabled.Add(Convert.ToBoolean(o));
            _onlyView = Flag(j, "onlyView");
            _viewMode = Choice<EComponentGuiViewMode>(j, "viewMode");
        }
    }
}
