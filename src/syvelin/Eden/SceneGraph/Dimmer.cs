using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // A dimmer, made of a power switch and an intensity node.
    public class Dimmer : Base
    {
        private Switch _power;
        private Slider _intensity;

        public Switch power { get { return _power; } }
        public Slider intensity { get { return _intensity; } }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            _power = Node(j, "power") as Switch;
            _intensity = Node(j, "intensity") as Slider;
        }
    }
}
