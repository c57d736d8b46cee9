/*
 * Reads a Hue light node. Its colour, power and intensity are child nodes loaded through the
 * scene, so they are registered by reference like any other node.
 */
using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    public enum HUELightType { Colored, White }

    // A Hue light, made of a colour, a power switch and an intensity node.
    public class HUELight : Base
    {
        private RGBLight _color;
        private Switch _virtualPower;
        private Slider _intensity;
        private HUELightType _lightType;

        public RGBLight color { get { return _color; } }
        public Switch virtualPower { get { return _virtualPower; } }
        public Slider intensity { get { return _intensity; } }
        public HUELightType lightType { get { return _lightType; } }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            // Each as cast gives null when the key is missing or holds a node of another type.
            _color = Node(j, "color") as RGBLight;
            _virtualPower = Node(j, "virtualPower") as Switch;
            _intensity = Node(j, "intensity") as Slider;
            // lightType text that cannot be parsed gives Colored, the first member.
            _lightType = Choice<HUELightType>(j, "lightType");
        }
    }
}
