/*
 * Converts between RGB colours and hue, saturation and brightness, with hue in 0..1 as a fraction
 * of the colour wheel. The constructor goes from Color and ToColor goes back. Grey keeps hue and
 * saturation at 0.
 */
using UnityEngine;

//! A colour as hue, saturation and brightness (each 0..1) and alpha.
public struct HSBColor
{
    public float h;
    public float s;
    public float b;
    public float a;

    #region Public Methods

    public HSBColor(Color color)
    {
        float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
        float dif = max - Mathf.Min(color.r, Mathf.Min(color.g, color.b));
        h = 0.0f;
        s = max > 0.0f ? dif / max : 0.0f;
        b = max;
        a = color.a;
        if (dif > 0.0f)
        {
            if (color.r == max)
            {
                h = (color.g - color.b) / dif;
            }
            else if (color.g == max)
            {
                h = 2.0f + ((color.b - color.r) / dif);
            }
            else
            {
                h = 4.0f + ((color.r - color.g) / dif);
            }
            // Cyan (0,1,1) has green largest, so h = 2 + 1 = 3, giving 0.5. Magenta (1,0,1) gives
            // -1, which is lifted to 5, so 5/6.
            h = (h < 0.0f ? h + 6.0f : h) / 6.0f;
        }
    }

    public Color ToColor()
    {
        float sector = h * 6.0f;
        int i = (int)sector;
        float f = sector - i;
        float p = b * (1.0f - s);
        float q = b * (1.0f - (s * f));
        float t = b * (1.0f - (s * (1.0f - f)));
        // Hue 1 gives sector 6, and 6 % 6 is 0, the same colour as hue 0.
        switch (i % 6)
        {
            case 0: return new Color(b, t, p, a);
            case 1: return new Color(q, b, p, a);
            case 2: return new Color(p, b, t, a);
            case 3: return new Color(p, q, b, a);
            case 4: return new Color(t, p, b, a);
            default: return new Color(b, p, q, a);
        }
    }

    #endregion
}
