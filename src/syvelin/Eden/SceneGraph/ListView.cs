/*
 * Shows a node's children, optionally filtered by name, and notifies its listener when a child is
 * removed.
 */
using System;
using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // A row that opens a list of its children; filterValue keeps those whose name contains it.
    public class ListView : Base
    {
        public delegate void PtrOnComponentsChangeCallback(ListView sender);

        private string _filterValue;
        private PtrOnComponentsChangeCallback _onComponentsChangeCallback;

        public string filterValue { get { return _filterValue; } }
        public int totalComponents { get { return children.Count; } }
        public List<Base> components
        {
            // The filter is a case-insensitive substring match. With no filter, the live children
            // list itself is returned; otherwise a new list is. So changes to the result affect
            // children only in the first case.
            get { return string.IsNullOrEmpty(_filterValue) ? children : children.FindAll(c => c.name.IndexOf(_filterValue, StringComparison.OrdinalIgnoreCase) >= 0); }
        }
        public PtrOnComponentsChangeCallback onComponentsChangeCallback { get { return _onComponentsChangeCallback; } set { _onComponentsChangeCallback = value; } }

        public override void RemoveChild(Base child)
        {
            base.RemoveChild(child);
            // Fires after the base removal, even when the child was not in the list.
            if (_onComponentsChangeCallback != null) _onComponentsChangeCallback(this);
        }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            _filterValue = Text(j, "filterValue");
        }
    }
}
