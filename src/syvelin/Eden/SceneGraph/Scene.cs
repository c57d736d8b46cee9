/*
 * Builds the whole node tree from the server's JSON and indexes every node by its reference. Load
 * reads the scene fields, then the colour presets, the logic tunnel and the pages, each through
 * LoadNode. LoadNode picks the class, sets the scene, parent and type, and lets the node read
 * itself and its children. GetComponentByReference then finds a loaded node at any depth without
 * walking the tree.
 */
using System;
using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // The scene the server sends: pages of rows, the colour presets and the logic tunnel.
    // Its JSON: {"name","isGuiMapStyle","isSunriseSunsetPresent","colorPresets":[nodes],"logicDataTunnel":node,"children":[pages]};
    // a node is {"type":EType name,"reference","name","value","icons":[…],"timers":[…],"children":[…], per-type fields}.
    public class Scene
    {
        #region member
        private string _name;
        private bool _isGuiMapStyle;
        private bool _isSunriseSunsetPresent;
        private List<Base> _pages = new List<Base>();
        private List<ColorPreset> _colorPresets = new List<ColorPreset>();
        private LogicDataTunnel _logicDataTunnel;
        /// <summary>
        /// Only LoadNode fills this. A later node with the same reference replaces the earlier one
        /// in the index, and nodes with an empty reference are left out.
        /// </summary>
        private Dictionary<string, Base> _nodes = new Dictionary<string, Base>();
        #endregion

        #region property
        public string name { get { return _name; } }
        public bool isGuiMapStyle { get { return _isGuiMapStyle; } }
        public bool isSunriseSunsetPresent { get { return _isSunriseSunsetPresent; } }
        public List<Base> pages { get { return _pages; } }
        public List<ColorPreset> colorPresets { get { return _colorPresets; } }
        public LogicDataTunnel logicDataTunnel { get { return _logicDataTunnel; } }
        #endregion

        /// <summary>
        /// Returns null for an unknown reference; a null reference makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public Base GetComponentByReference(string reference)
        {
            Base node;
            _nodes.TryGetValue(reference, out node);
            return node;
        }

        #region loading
        public static Scene Load(string json) { return Load(syvelinJson.Parse(json)); }

        public static Scene Load(Dictionary<string, object> json)
        {
            Scene scene = new Scene();
            scene._name = Base.Text(json, "name");
            scene._isGuiMapStyle = Base.Flag(json, "isGuiMapStyle");
            scene._isSunriseSunsetPresent = Base.Flag(json, "isSunriseSunsetPresent");
            // Presets and the tunnel are loaded with no parent, and an entry of another type
            // becomes null in the list through the as cast.
            foreach (object o in Base.Items(json, "colorPresets")) scene._colorPresets.Add(scene.LoadNode(o as Dictionary<string, object>, null) as ColorPreset);
            scene._logicDataTunnel = scene.LoadNode(Base.Field(json, "logicDataTunnel") as Dictionary<string, object>, null) as LogicDataTunnel;
            foreach (object o in Base.Items(json, "children")) scene._pages.Add(scene.LoadNode(o as Dictionary<string, object>, null));
            return scene;
        }

        // The node's class is the one named like its type, or Base.
        internal Base LoadNode(Dictionary<string, object> json, Base parent)
        {
            if (json == null) return null;
            EType eType = Base.Choice<EType>(json, "type");
            // Looks for a class whose full name is the namespace plus the enum name; for example,
            // Dimmer maps to syvelin.Eden.SceneGraph.Dimmer.
            Type type = typeof(Base).Assembly.GetType(typeof(Base).Namespace + "." + eType);
            // CreateInstance needs a public parameterless constructor. IsSubclassOf rejects Base
            // itself, which is also the fallback.
            Base node = type != null && type.IsSubclassOf(typeof(Base)) ? (Base)Activator.CreateInstance(type) : new Base();
            // These are set before Read because Read uses _scene to load children.
            node._scene = this;
            node._parent = parent;
            node._eType = eType;
            node.Read(json);
            // Registration happens after Read, so the children that Read loads are indexed before
            // their parent.
            if (node.reference != "") _nodes[node.reference] = node;
            return node;
        }
        #endregion
    }
}
