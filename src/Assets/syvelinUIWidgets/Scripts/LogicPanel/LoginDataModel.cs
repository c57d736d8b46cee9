/*
 * Holds one saved login entry: its name, host, credentials, display colours, image and four flags.
 * It converts itself to a syvelin.syvelinAccount for storage. Every string field starts empty,
 * both colours start white, the image starts null, and the flags default to not favourite,
 * notifications on, editable and no IP auto-resolve.
 */
using UnityEngine;

public class LoginDataModel {

    private string _name = "";

    public string name {
        get { return _name; }
        set { _name = value; }
    }

    private string _host = "";

    public string host {
        get { return _host; }
        set { _host = value; }
    }


    private string _password = "";

    public string password {
        get { return _password; }
        set { _password = value; }
    }


    private string _username = "";

    public string username {
        get { return _username; }
        set { _username = value; }
    }

    Color32 _imageColor = Color.white;

    public Color32 imageColor {
        get { return _imageColor; }
        set { _imageColor = value; }
    }

    Color32 _textColor = Color.white;

    public Color32 textColor {
        get { return _textColor; }
        set { _textColor = value; }
    }

    Texture2D _image;

    public Texture2D image {
        get { return _image; }
        set { _image = value; }
    }


    bool _isFavorite = false;

    bool _notificationEnabled = true;

    bool _isEditable = true;

    bool _autoResolveIP = false;

    /// <summary>
    /// Copies every argument into its field as given. No value is checked, so null strings or a
    /// null image are kept.
    /// </summary>
    public LoginDataModel(string name, string host, string password, string username, Color32 imageColor, Color32 textColor, Texture2D image, bool isFavorite, bool notificationEnabled, bool isEditable, bool autoResolveIP) {
        _name = name;
        _host = host;
        _password = password;
        _username = username;
        _imageColor = imageColor;
        _textColor = textColor;
        _image = image;
        _isFavorite = isFavorite;
        _notificationEnabled = notificationEnabled;
        _isEditable = isEditable;
        _autoResolveIP = autoResolveIP;
    }

    public bool isFavorite
    {
        set { _isFavorite = value; }
        get { return _isFavorite; }
    }


    public bool notificationEnabled {
        set { _notificationEnabled = value; }
        get { return _notificationEnabled; }
    }

    public bool isEditable {
        get { return _isEditable; }
        set { _isEditable = value; }
    }

    public bool autoResolveIP {
        get { return _autoResolveIP; }
        set { _autoResolveIP = value; }
    }

    /// <summary>
    /// Builds the account record field by field. Both colours become hex strings through
    /// syvelinMathUtility.ColorToHex. The image becomes PNG bytes, or null when there is none.
    /// </summary>
    public syvelin.syvelinAccount ConvertTo_syvelinAccount()
    {
        syvelin.syvelinAccount ret = new syvelin.syvelinAccount();
        ret.name = _name;
        ret.host = _host;
        ret.password = _password;
        ret.user = _username;
        ret.color = syvelinMathUtility.ColorToHex(_imageColor);
        ret.colorName = syvelinMathUtility.ColorToHex(_textColor);
        if (_image != null) {
            // Texture2D.EncodeToPNG needs a texture whose pixels the CPU can read.
            ret.image = _image.EncodeToPNG();
        }
        else {
            ret.image = null;
        }
        ret.isFavorite = _isFavorite;
        // notification and isEditable are stored as the strings "true" or "false", because
        // bool.ToString gives "True" or "False" and that is lowercased here. isFavorite and
        // autoResolveIP stay as bools.
        ret.notification = notificationEnabled.ToString().ToLower();
        ret.isEditable = _isEditable.ToString().ToLower();
        ret.autoResolveIP = _autoResolveIP;

        return ret;
    }
}
