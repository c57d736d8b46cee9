/*
 * Read-only bundle describing one device for a remote controller: navigation pad, key pad, title,
 * icon and an extra model, all fixed in the constructor.
 */
using UnityEngine;

public class MultimediaDeviceModel
{
    #region Public Variables

    private NavigationPadModel _navigator = null;

    public NavigationPadModel Navigator { get { return _navigator; } }

    private KeyPadModel _keyPad = null;

    public KeyPadModel KeyPad { get { return _keyPad; } }

    private string _title = "";

    public string Title { get { return _title; } }

    private IconModel _icon = null;
    public IconModel Icon { get { return _icon; } }


    /// <summary>
    /// Typed as BaseModel, so it can hold any subclass, such as a ListViewModel or KeyPadModel.
    /// </summary>
    private BaseModel _more = null;
    public BaseModel More { get { return _more; } }

    #endregion

    #region Public Methods

    public MultimediaDeviceModel(NavigationPadModel navigator, KeyPadModel keyPad, string title, IconModel icon, BaseModel more)
    {
        _navigator = navigator;
        _keyPad = keyPad;
        _title = title;
        _icon = icon;
        _more = more;
    }

    #endregion
}
