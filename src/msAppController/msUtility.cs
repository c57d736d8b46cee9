using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using syvelin.Eden;

public delegate void msUtilityEvent(EEditMode mode);

// The app's shared services, reached from everywhere.
public static class msUtility
{
    // Rows that one screen's height holds.
    private const float kRowsPerScreen = 12.0f;

    /// <summary>
    /// Made once when the class is first used, so each run of the app has its own id.
    /// </summary>
    private static string _instanceID = System.Guid.NewGuid().ToString();
    private static EEditMode _editMode = EEditMode.Normal;
    private static msUtilityEvent _onChangeEditMode;
    private static syvelin.Unity.ResourcesManager _resources = new syvelin.Unity.ResourcesManager();
    private static WebPageManager _webPageManager = new WebPageManager();

    // What the rows are edited for; the app's menu sets it, and each change is told to onChangeEditMode.
    public static EEditMode editMode
    {
        get { return _editMode; }
        // Listeners are told even when the value is unchanged.
        set
        {
            _editMode = value;
            if (_onChangeEditMode != null)
            {
                _onChangeEditMode(value);
            }
        }
    }

    /// <summary>
    /// A property, not an event: += and -= work through get and set, but a plain assignment
    /// replaces every listener.
    /// </summary>
    public static msUtilityEvent onChangeEditMode
    {
        get { return _onChangeEditMode; }
        set { _onChangeEditMode = value; }
    }

    // The id of this app instance on the logic tunnel (sender and receiver of its messages).
    public static string InstanceID()
    {
        return _instanceID;
    }

    public static LogicDataTunnelManager logicDataTunnelManager()
    {
        return msAppController.instance.logicDataTunnelManager;
    }

    // The app's textures: icons and images.
    public static syvelin.Unity.ResourcesManager Resources()
    {
        return _resources;
    }

    // The part of a texture to show, from an icon's size and offset (fractions of the texture).
    public static Rect textureTransform(float[] size, float[] offset)
    {
        // size and offset each need at least two entries.
        return new Rect(offset[0], offset[1], size[0], size[1]);
    }

    // The height of a row, and of each more line that it takes.
    public static float CalculateHeightRow(int row = 0)
    {
        // For example, AppHeight 1200 gives 100 for one row and 300 with row 2.
        return (row + 1) * msScreen.AppHeight / kRowsPerScreen;
    }

    // The icon model of a scene icon: its texture and the part of it to show, in its own colour where it enables colours,
    // else in the colour given; and so the icon shown selected (none if null), whose texture is its srcId with the suffix.
    public static IconModel CreateIconModel(syvelin.Eden.SceneGraph.Icon icon, Color32 color, syvelin.Eden.SceneGraph.Icon selected = null, Color32 selectedColor = default(Color32), string suffix = "")
    {
        IconModel model = new IconModel();
        // Without a selected icon, the selected part has a clear colour and the default size and
        // offset.
        IconModel shown = selected == null ? new IconModel { IconTextureColor = Color.clear } : CreateIconModel(selected, selectedColor);
        model.Init(_resources.GetTexture2D(icon.srcId),
                   new Vector3(icon.textureTransform.size[0], icon.textureTransform.size[1]),
                   new Vector3(icon.textureTransform.offset[0], icon.textureTransform.offset[1]),
                   icon.enableColors ? new Color32(icon.color.r, icon.color.g, icon.color.b, icon.color.a) : color,
                   selected == null ? null : _resources.GetTexture2D(selected.srcId + suffix),
                   shown.IconTextureSize, shown.IconTextureOffset, shown.IconTextureColor);
        return model;
    }

    public static Color32 colorToColor32(Color c)
    {
        return c;
    }

    // The lowercase hex MD5 of the text's UTF-8 bytes.
    public static string CalculateMD5Hash(string input)
    {
        // A null input throws from GetBytes.
        return hex(MD5.HashData(Encoding.UTF8.GetBytes(input)));
    }

    private static string hex(byte[] hash)
    {
        return System.Convert.ToHexString(hash).ToLowerInvariant();
    }

    // The lowercase hex SHA-1 of the text's UTF-8 bytes.
    public static string SHA1HashStringForUTF8String(string text)
    {
        return hex(SHA1.HashData(Encoding.UTF8.GetBytes(text)));
    }

    // The app's web pages.
    public static WebPageManager WebPageManager()
    {
        return _webPageManager;
    }

    // A value written as the text format says: the format's "%s" stands for the value.
    public static string AsTextFormatString(string value, string format)
    {
        // format is a string.Format format, so a server format must go through AsMSTextFormat
        // first. Stray braces in it throw a FormatException.
        return string.Format(format, value);
    }

    // The server's text format as a format of string.Format.
    public static string AsMSTextFormat(string textFormat)
    {
        // For example, "%s kWh" becomes "{0} kWh".
        return textFormat.Replace("%s", "{0}");
    }

    // The text as a JSON string holds it: its backslashes and double quotes escaped.
    public static string EscapeJSON(string text)
    {
        // Null gives an empty string. Backslashes are escaped first, so those added before quotes
        // are not doubled: a"b becomes a\"b.
        return (text ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
    }

    // Whether the server gives the times of sunrise and sunset, for timer events at those times, as the loaded scene says.
    public static bool isSunriseSunsetPresent
    {
        get { return msAppController.instance.eve.scene.isSunriseSunsetPresent; }
    }
}
