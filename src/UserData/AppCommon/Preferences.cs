/*
 * Holds app preferences as plain string properties: connection details (name, ip, port, user,
 * password), display and power options, language, auto-resolve-IP and screen orientation. Every
 * value starts as an empty string, and nothing is parsed or checked here.
 */
using UnityEngine;

public class customAppSettings {

    private string _name = "";
    private string _ip = "";
    private string _port = "";
    private string _user = "";
    private string _password = "";
    /// <summary>
    /// Option flags are kept as strings like every other field, so callers have to parse them.
    /// </summary>
    private string _forcescreenalwayson = "";
    private string _logoutwheninbackground = "";
    private string _useeffect = "";
    private string _powerconsumption = "";
    private string _displaysize = "";
    private string _arabic = "";
    private string _useAutoResolveIP = "";
    /// <summary>
    /// Backs the displayOrientation property, not a property of the same name.
    /// </summary>
    private string _screenOrientation = "";
    private string _language = "";
    #region getAndSet
    public string name
    {
    set { _name = value; }
        get { return _name; }
    }

    public string ip
    {
    set { _ip = value; }
    get { return _ip; }
    }

    public string port
    {
    set { _port = value; }
    get { return _port; }
    }

    public string user
    {
    set { _user = value; }
    get { return _user; }
    }

    public string password
    {
    set { _password = value; }
    get { return _password; }
    }

    public string forceScreenAlwayson
    {
    set { _forcescreenalwayson = value; }
    get { return _forcescreenalwayson; }
    }

    public string logoutWhenInBackground {
        set { _logoutwheninbackground = value; }
        get { return _logoutwheninbackground; }
    }

    public string useEffect {
        set { _useeffect = value; }
        get { return _useeffect; }
    }

    public string powerConsumption {
        set { _powerconsumption = value; }
        get { return _powerconsumption; }
    }

    public string language{
        set{_language = value;}
        get{ return _language;}
    }

    public string displaySize {
        set { _displaysize = value; }
        get { return _displaysize; }
    }

    public string arabic {
        set { _arabic = value; }
        get { return _arabic; }
    }
    
    public string useAutoResolveIP {
        set { _useAutoResolveIP = value; }
        get { return _useAutoResolveIP; }
    }
    
    /// <summary>
    /// Reads and writes _screenOrientation.
    /// </summary>
    public string displayOrientation {
        set { _screenOrientation = value; }
        get { return _screenOrientation; }
    }

    #endregion
}
