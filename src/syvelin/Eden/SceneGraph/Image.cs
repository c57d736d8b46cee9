/*
 * Reads a picture node. It may carry a scene image with decoded bytes, a base64 string kept as
 * text, and a tint that defaults to opaque white.
 */
using System;
using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // A picture: an image of the scene ({"id","data" in base64}) or a base64 image, with a tint.
    public class Image : Base
    {
        private ImageData _image;
        private string _imageBase64;
        private ColorByte _color;

        public ImageData image { get { return _image; } }
        public string imageBase64 { get { return _imageBase64; } }

        public ColorByte GetColor() { return _color; }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            Dictionary<string, object> image = Field(j, "image") as Dictionary<string, object>;
            if (image != null)
                _image = new ImageData(Text(image, "id"), Field(image, "data") == null ? null : Convert.FromBase64String(Text(image, "data")));
            _imageBase64 = Text(j, "imageBase64");
            // A missing colour becomes white with alpha 255 instead of null, so after Read,
            // GetColor never returns null.
            _color = ColorByte.FromJson(Field(j, "color") as Dictionary<string, object>) ?? new ColorByte(255, 255, 255, 255);
        }
    }
}
