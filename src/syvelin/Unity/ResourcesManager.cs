using System.Collections.Generic;
using UnityEngine;

namespace syvelin.Unity
{
    //! Hands out one texture per key, cached. An icon's art is not shipped: its texture is a blank placeholder named after it.
    public class ResourcesManager
    {
        #region Private Variables
        private Dictionary<string, Texture2D> _textures = new Dictionary<string, Texture2D>();
        #endregion

        #region Public Methods
        public Texture2D GetTexture2D(string id)
        {
            return GetOrCreateTexture2D(id, null);
        }

        //! The texture of that key; a new one is loaded from data, if any, else blank.
        public Texture2D GetOrCreateTexture2D(string id, byte[] data)
        {
            Texture2D texture;
            if (!_textures.TryGetValue(id, out texture))
            {
                texture = new Texture2D(1, 1);
                texture.name = id;
                if (data != null)
                {
                    texture.LoadImage(data);
                }
                _textures[id] = texture;
            }
            return texture;
        }

        public string GetTexture2DKey(Texture2D texture)
        {
            foreach (KeyValuePair<string, Texture2D> pair in _textures)
            {
                if (pair.Value == texture)
                {
                    return pair.Key;
                }
            }
            return null;
        }

        public void DestoryTexture2D(string id)
        {
            Texture2D texture;
            if (id != null && _textures.TryGetValue(id, out texture))
            {
                _textures.Remove(id);
                Object.Destroy(texture);
            }
        }
        #endregion
    }
}
