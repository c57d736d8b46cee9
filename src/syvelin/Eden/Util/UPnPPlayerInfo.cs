using System.Collections.Generic;

// What a UPnP player (renderer) is playing, from the logic's playerInfo answer.
public class UPnPPlayerInfo
{
    private string _udn = "";
    private Dictionary<string, object> _info = null;

    public string Udn
    {
        get { return _udn; }
    }

    public Dictionary<string, object> Info
    {
        get { return _info; }
    }

    public static UPnPPlayerInfo GetPlayerInfo(string playerInfoJson, string udn)
    {
        UPnPPlayerInfo ret = new UPnPPlayerInfo();
        ret._udn = udn;
        ret._info = fastJSON.JSON.Parse(playerInfoJson) as Dictionary<string, object>;
        return ret;
    }
}
