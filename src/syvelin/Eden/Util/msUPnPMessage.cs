/*
 * Keeps the app instance's id in a static field that is read at each call. Builds the upnpGraph
 * request as a UPnP Request protocol carrying that id, LogicDataTunnelProtocol.EVELogicID and one
 * "upnpGraph" parameter with an empty value, and returns it as text.
 */
using System.Collections.Generic;

// The logic tunnel's UPnP requests of this app instance.
public static class msUPnPMessage
{
    private static string _instanceID = "";

    public static string InstanceID
    {
        set { _instanceID = value; }
        get { return _instanceID; }
    }

    public static string CreateGetUPnPGraphLogicDataProtocolRequest()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("upnpGraph", "");
        return new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.UPnP, ELogicDataTunnelCommandType.Request, _instanceID, LogicDataTunnelProtocol.EVELogicID, "", parameters).ToString();
    }
}
