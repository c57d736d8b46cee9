/*
 * Converts colours between Unity's Color32 and the packed 0xAARRGGBB form, both ways with the same
 * byte order, and samples a gradient of colour stops.
 */
using UnityEngine;

public static class syvelinMathUtility
{
    #region Public Methods

    // "RRGGBBAA"
    public static string ColorToHex(Color32 color)
    {
        return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");
    }

    // Colour at t of the gradient whose stops are colors[i] at ranges[i] (ascending)
    public static Color Gradient(Color[] colors, float[] ranges, float t)
    {
        if (t <= ranges[0])
        {
            return colors[0];
        }
        for (int i = 1; i < ranges.Length; i++)
        {
            if (t <= ranges[i])
            {
                // e.g. ranges {0, 10, 20} and t = 15 give i = 2 and a blend halfway from colors[1]
                // to colors[2].
                return Color.Lerp(colors[i - 1], colors[i], (t - ranges[i - 1]) / (ranges[i] - ranges[i - 1]));
            }
        }
        // Past the last stop, the last colour is kept.
        return colors[ranges.Length - 1];
    }

    // 0xAARRGGBB, as the server holds a colour
    public static Color ColorFromUint32(uint value)
    {
        return new Color32((byte)(value >> 16), (byte)(value >> 8), (byte)value, (byte)(value >> 24));
    }

    public static uint ColorUint32FromColor(Color32 color)
    {
        return ((uint)color.a << 24) | ((uint)color.r << 16) | ((uint)color.g << 8) | color.b;
    }

    #endregion
}
