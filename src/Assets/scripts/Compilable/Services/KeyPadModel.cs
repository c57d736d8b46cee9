/*
 * Holds a key pad's own icon plus an ordered list of key icons; each AddKey call builds and
 * initialises a new IconModel and appends it, so keys keep the order they were added in.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeyPadModel : BaseModel
{
    #region Public Variables

    private IconModel _icon = null;

    public IconModel Icon
    {
        get { return _icon; }
    }

    /// <summary>
    /// The setter swaps the whole list, and later AddKey calls append to the new one.
    /// </summary>
    public List<IconModel> Keys { get { return _keys; } set { _keys = value; } }
    private List<IconModel> _keys = new List<IconModel>(0);

    #endregion

    #region Public Methods

    public KeyPadModel(IconModel icon)
    {
        _icon = icon;
    }

    public void AddKey(Texture2D icon, Vector3 iconSize, Vector3 iconOffset, Color32 iconColor, Texture2D iconSelected, Vector3 iconSelectedSize, Vector3 iconSelectedOffset, Color32 iconSelectedColor, string text, bool isSwitch = false, bool switchValue = false)
    {
        IconModel iconModel = new IconModel();

        iconModel.Init(icon, iconSize, iconOffset, iconColor, iconSelected, iconSelectedSize, iconSelectedOffset, iconSelectedColor, text, isSwitch, switchValue);

        _keys.Add(iconModel);
    }

    #endregion
}
