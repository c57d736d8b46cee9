/*
 * Holds the look of one widget icon: a texture with its size, offset and tint for the normal
 * state, the same four values for the selected state, a text and two switch flags. The
 * normal-state values and the text can also be set one at a time through their properties. The
 * selected-state values and both switch flags have getters only, so Init is the only way to change
 * them, and Init overwrites every field in one call. Until Init runs, each field keeps its
 * default: no texture, unit size, zero offset, white tint, empty text and both flags false.
 */
using UnityEngine;
using syvelin.Eden;

// The icon of a widget: its texture with size, offset and tint, the same for the selected state, and a text.
public class IconModel
{
    #region Private Variables

    private Texture2D _icon = null;
    private Vector3 _iconTextureSize = Vector3.one;
    private Vector3 _iconTextureOffset = Vector3.zero;
    private Color32 _iconTextureColor = Color.white;

    /// <summary>
    /// A caller that wants to change only the selected texture must call Init again and pass all
    /// the normal-state values along with it.
    /// </summary>
    private Texture2D _iconSelected = null;
    private Vector3 _iconSelectedTextureSize = Vector3.one;
    private Vector3 _iconSelectedTextureOffset = Vector3.zero;
    private Color32 _iconSelectedTextureColor = Color.white;

    private string _text = "";
    private bool _isSwitch = false;
    private bool _switchValue = false;

    #endregion

    #region Public Variables

    // Shown for a notification without a component icon: no texture, untinted.
    public static IconModel NotificationDefaultIcon
    {
        // Builds a fresh instance on every read, so changing the returned model never alters the
        // next one handed out.
        get { return new IconModel(); }
    }

    public Texture2D Icon
    {
        get { return _icon; }
        set { _icon = value; }
    }

    public Vector3 IconTextureSize
    {
        get { return _iconTextureSize; }
        set { _iconTextureSize = value; }
    }

    public Vector3 IconTextureOffset
    {
        get { return _iconTextureOffset; }
        set { _iconTextureOffset = value; }
    }

    public Color32 IconTextureColor
    {
        get { return _iconTextureColor; }
        set { _iconTextureColor = value; }
    }

    public Texture2D IconSelected
    {
        get { return _iconSelected; }
    }

    public Vector3 IconSelectedTextureSize
    {
        get { return _iconSelectedTextureSize; }
    }

    public Vector3 IconSelectedTextureOffset
    {
        get { return _iconSelectedTextureOffset; }
    }

    public Color32 IconSelectedTextureColor
    {
        get { return _iconSelectedTextureColor; }
    }

    public string text
    {
        get { return _text; }
        set { _text = value; }
    }

    public bool isSwitch
    {
        get { return _isSwitch; }
    }

    public bool switchValue
    {
        get { return _switchValue; }
    }

    #endregion

    #region Public Methods

    public void Init(Texture2D icon, Vector3 iconSize, Vector3 iconOffset, Color32 iconColor, Texture2D iconSelected, Vector3 iconSelectedSize, Vector3 iconSelectedOffset, Color32 iconSelectedColor, string text = "", bool isSwitch = false, bool switchValue = false, float value = -1f, EEditMode mode = EEditMode.Normal)
    {
        _icon = icon;
        _iconTextureSize = iconSize;
        _iconTextureOffset = iconOffset;
        _iconTextureColor = iconColor;
        _iconSelected = iconSelected;
        _iconSelectedTextureSize = iconSelectedSize;
        _iconSelectedTextureOffset = iconSelectedOffset;
        _iconSelectedTextureColor = iconSelectedColor;
        _text = text;
        _isSwitch = isSwitch;
        _switchValue = switchValue;
    }

    /// <summary>
    /// Passes the same text, switch and value defaults that the full Init declares, so a caller can
    /// give a mode without spelling out the optional arguments that come before it.
    /// </summary>
    public void Init(Texture2D icon, Vector3 iconSize, Vector3 iconOffset, Color32 iconColor, Texture2D iconSelected, Vector3 iconSelectedSize, Vector3 iconSelectedOffset, Color32 iconSelectedColor, EEditMode mode)
    {
        Init(icon, iconSize, iconOffset, iconColor, iconSelected, iconSelectedSize, iconSelectedOffset, iconSelectedColor, "", false, false, -1f, mode);
    }

    #endregion
}
