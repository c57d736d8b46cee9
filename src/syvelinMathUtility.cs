using UnityEngine;

public static class syvelinMathUtility
{
    #region Public Methods

    // "RRGGBBAA"
    public static string ColorToHex(Color32 color)
    {
        return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");
    }

    #endregion
}
