/*
 * Describes an icon. When its JSON has a canvas size, the icon gets a precomputed scale and offset
 * that map its pixel rectangle onto texture coordinates; without one, the transform stays at scale
 * 1,1 and offset 0,0.
 */
using System.Collections.Generic;

namespace syvelin.Eden.SceneGraph
{
    // A node's icon: an image (srcId), optionally a part of it (size and position on a canvas) and a tint.
    public class Icon
    {
        private string _srcId = "";
        private SizePx _size, _canvasSize;
        private PositionPx _position;
        private bool _enableColors;
        private ColorByte _color;
        private TextureTransform _textureTransform = new TextureTransform(new float[] { 1, 1 }, new float[] { 0, 0 });

        public string srcId { get { return _srcId; } set { _srcId = value; } }
        public SizePx size { get { return _size; } set { _size = value; } }
        public PositionPx position { get { return _position; } set { _position = value; } }
        public SizePx canvasSize { get { return _canvasSize; } set { _canvasSize = value; } }
        public bool enableColors { get { return _enableColors; } }
        public ColorByte color { get { return _color; } }
        public TextureTransform textureTransform { get { return _textureTransform; } }

        // Texture coordinates start at the bottom left, pixel positions at the top left.
        public static void ComputeTextureTransform(Icon icon)
        {
            // Needs size, position and canvas size all set. FromJson checks only the canvas, so a
            // missing size or position throws here, and a zero canvas dimension yields infinite or
            // NaN values.
            float w = icon._canvasSize.w, h = icon._canvasSize.h;
            // Example: a 32x32 icon at x 64, y 0 on a 128x64 canvas gives scale 0.25, 0.5. The
            // offset is 64/128 = 0.5 and 1 - (0+32)/64 = 0.5, because y is flipped to count from
            // the bottom.
            icon._textureTransform = new TextureTransform(
                new float[] { icon._size.w / w, icon._size.h / h },
                new float[] { icon._position.x / w, 1f - (icon._position.y + icon._size.h) / h });
        }

        // {"srcId":…,"enableColors":…,"color":{…},"size":{…},"position":{…},"canvasSize":{…}}
        internal static Icon FromJson(Dictionary<string, object> j)
        {
            Icon icon = new Icon();
            icon._srcId = Base.Text(j, "srcId");
            icon._enableColors = Base.Flag(j, "enableColors");
            icon._color = ColorByte.FromJson(Base.Field(j, "color") as Dictionary<string, object>);
            icon._size = SizePx.FromJson(Base.Field(j, "size") as Dictionary<string, object>);
            icon._position = PositionPx.FromJson(Base.Field(j, "position") as Dictionary<string, object>);
            icon._canvasSize = SizePx.FromJson(Base.Field(j, "canvasSize") as Dictionary<string, object>);
            // Only a canvas size triggers the transform; icons without one keep the default.
            if (icon._canvasSize != null) ComputeTextureTransform(icon);
            return icon;
        }
    }
}
