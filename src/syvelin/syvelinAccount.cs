/*
 * Holds one stored account as read-write properties, which lets syvelinAccounts fill a list of
 * them from accounts.json with System.Text.Json. A JSON key naming a property sets it, and a key
 * left out keeps the default here. Only name, user, license and notification are seen through
 * syvelinIAccount.
 */
namespace syvelin
{
    public class syvelinAccount : syvelinIAccount
    {
        #region Private Variables

        private string _name = "";
        private string _host = "";
        private string _user = "";
        private string _password = "";
        private string _color = "";
        private string _colorName = "";
        /// <summary>
        /// System.Text.Json reads a byte array from a Base64 string.
        /// </summary>
        private byte[] _image = null;
        private bool _isFavorite = false;
        /// <summary>
        /// Kept as text, not bool, like isEditable, so the file has to give both as JSON strings
        /// such as "true".
        /// </summary>
        private string _notification = "true";
        private string _license = "";
        private string _isEditable = "true";
        private bool _autoResolveIP = false;

        #endregion

        #region Public Variables

        public string name { get { return _name; } set { _name = value; } }
        public string host { get { return _host; } set { _host = value; } }
        public string user { get { return _user; } set { _user = value; } }
        public string password { get { return _password; } set { _password = value; } }
        public string color { get { return _color; } set { _color = value; } }
        public string colorName { get { return _colorName; } set { _colorName = value; } }
        public byte[] image { get { return _image; } set { _image = value; } }
        public bool isFavorite { get { return _isFavorite; } set { _isFavorite = value; } }
        public string notification { get { return _notification; } set { _notification = value; } }
        public string license { get { return _license; } set { _license = value; } }
        public string isEditable { get { return _isEditable; } set { _isEditable = value; } }
        public bool autoResolveIP { get { return _autoResolveIP; } set { _autoResolveIP = value; } }

        #endregion
    }
}
