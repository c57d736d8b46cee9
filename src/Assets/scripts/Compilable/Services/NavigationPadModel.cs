/*
 * Holds the icons for a directional pad, its OK key, four function keys, six presets and the pad's
 * own icon. Init sets every slot at once, and each getter returns its slot, which is null until
 * Init runs.
 */
using UnityEngine;

public class NavigationPadModel
{
    #region Private Variables

    private IconModel _up = null;
    private IconModel _down = null;
    private IconModel _left = null;
    private IconModel _right = null;
    private IconModel _Ok = null;
    private IconModel _F1 = null;
    private IconModel _F2 = null;
    private IconModel _F3 = null;
    private IconModel _F4 = null;

    private IconModel _icon = null;


    /// <summary>
    /// The preset fields count from zero, while the public properties and Init parameters count
    /// from one: Preset1 reads _preset0 and Preset6 reads _preset5.
    /// </summary>
    private IconModel _preset0 = null;
    private IconModel _preset1 = null;
    private IconModel _preset2 = null;
    private IconModel _preset3 = null;
    private IconModel _preset4 = null;
    private IconModel _preset5 = null;



    #endregion

    #region Public Variables

    public IconModel Icon
    {
        get { return _icon; }
    }

    public IconModel Up
    {
        get { return _up; }
    }

    public IconModel Down
    {
        get { return _down; }
    }

    public IconModel Left
    {
        get { return _left; }
    }

    public IconModel Right
    {
        get { return _right; }
    }

    public IconModel Ok
    {
        get { return _Ok; }
    }

    public IconModel F1
    {
        get { return _F1; }
    }

    public IconModel F2
    {
        get { return _F2; }
    }

    public IconModel F3
    {
        get { return _F3; }
    }

    public IconModel F4
    {
        get { return _F4; }
    }

    public IconModel Preset1
    {
        get { return _preset0; }
    }

    public IconModel Preset2
    {
        get { return _preset1; }
    }

    public IconModel Preset3
    {
        get { return _preset2; }
    }

    public IconModel Preset4
    {
        get { return _preset3; }
    }

    public IconModel Preset5
    {
        get { return _preset4; }
    }

    public IconModel Preset6
    {
        get { return _preset5; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Overwrites all sixteen slots in one call, so any argument passed as null clears that slot.
    /// The F1 to F4 parameters go into the underscore fields of the same name, and the presets are
    /// shifted down by one.
    /// </summary>
    public void Init(IconModel up, IconModel down, IconModel left, IconModel right, IconModel ok, IconModel F1, IconModel F2, IconModel F3, IconModel F4, IconModel Preset1, IconModel Preset2, IconModel Preset3, IconModel Preset4, IconModel Preset5, IconModel Preset6, IconModel icon)
    {
        _up = up;
        _down = down;
        _left = left;
        _right = right;
        _Ok = ok;
        _F1 = F1;
        _F2 = F2;
        _F3 = F3;
        _F4 = F4;

        _icon = icon;

        // Example: the value passed as Preset3 lands in _preset2 and comes back from the Preset3
        // property.
        _preset0 = Preset1;
        _preset1 = Preset2;
        _preset2 = Preset3;
        _preset3 = Preset4;
        _preset4 = Preset5;
        _preset5 = Preset6;
    }

    #endregion
}
