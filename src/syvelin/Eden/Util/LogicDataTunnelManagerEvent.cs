/// <summary>
/// Callback types for tunnel events: bare, with a protocol message, or with UPnP data.
/// </summary>
public delegate void LogicDataTunnelManagerEvent();
public delegate void LogicDataTunnelManagerMessageEvent(LogicDataTunnelProtocol message);
public delegate void LogicDataTunnelManagerUPnPMethodEvent(object data);
