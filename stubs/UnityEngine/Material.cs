// Stands in for the Unity engine: UnityEngine.Material, keeping its properties by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, object> _values;
        private readonly Shader _shader;

        public Material(Shader shader) { _values = new Dictionary<string, object>(); _shader = shader; }
        public Material(Material source) { _values = new Dictionary<string, object>(source._values); _shader = source._shader; name = source.name; }

        public Shader shader { get { return _shader; } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        /// <summary>
        /// An unset property gives a fixed value here (white; below that 0, null, scale one or
        /// offset zero), not the shader's own default for that property as in Unity.
        /// </summary>
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetColor(string name, Color value) { _values[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetFloat(string name, float value) { _values[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTexture(string name, Texture value) { _values[name] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST.scale", Vector2.one); }
        public void SetTextureScale(string name, Vector2 value) { _values[name + "_ST.scale"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST.offset", Vector2.zero); }
        public void SetTextureOffset(string name, Vector2 value) { _values[name + "_ST.offset"] = value; }

        T Get<T>(string key, T otherwise) { object v; return _values.TryGetValue(key, out v) ? (T)v : otherwise; }
    }
}
