/*
 * Connects a LogicDataTunnel scene node to the rest of the app. Outgoing messages are serialised
 * LogicDataTunnelProtocol strings written with SetValue. Incoming values arrive through the node's
 * value-change callback. On each Input change, the node's json dictionary is parsed for the single
 * generic message listener, then parsed again for UPnP handling. UPnP responses replace the cached
 * UPnPGraph or are decoded into browse, player info, services or radios models and passed to the
 * matching callback.
 */
using UnityEngine;
using System.Collections.Generic;
using syvelin.Eden.SceneGraph;
using fastJSON;

public class LogicDataTunnelManager
{
    /// <summary>
    /// Set by the constructor or replaced by each upnpGraph response. The browse, player info,
    /// services and radios callbacks fire only while it is non-null.
    /// </summary>
    private UPnPGraph _upnpGraph = null;
    private LogicDataTunnel _logicDataTunnelNode = null;

    private LogicDataTunnelManagerEvent _onUPnPGraphRefresh = null;
    private LogicDataTunnelManagerUPnPMethodEvent _onUPnPBrowseResponse = null;
    private LogicDataTunnelManagerUPnPMethodEvent _onUPnPPlayerInfoResponse = null;
    private LogicDataTunnelManagerUPnPMethodEvent _onUPnPServicesResponse = null;
    private LogicDataTunnelManagerUPnPMethodEvent _onUPnPRadiosResponse = null;

    /// <summary>
    /// Generic listener for every message addressed to this instance. msLogicPing attaches to it
    /// with += through the property.
    /// </summary>
    private LogicDataTunnelManagerMessageEvent _onLogicDataProtocolMessageReceive = null;

    public LogicDataTunnelManagerEvent onUPnPGraphRefresh
    {
        set { _onUPnPGraphRefresh = value; }
        get { return _onUPnPGraphRefresh; }
    }

    public LogicDataTunnelManagerUPnPMethodEvent onUPnPBrowseResponse
    {
        set { _onUPnPBrowseResponse = value; }
        get { return _onUPnPBrowseResponse; }
    }

    public LogicDataTunnelManagerUPnPMethodEvent onUPnPPlayerInfoResponse
    {
        set { _onUPnPPlayerInfoResponse = value; }
        get { return _onUPnPPlayerInfoResponse; }
    }

    public LogicDataTunnelManagerUPnPMethodEvent onUPnPServicesResponse
    {
        set { _onUPnPServicesResponse = value; }
        get { return _onUPnPServicesResponse; }
    }

    public LogicDataTunnelManagerUPnPMethodEvent onUPnPRadiosResponse {
        set { _onUPnPRadiosResponse = value; }
        get { return _onUPnPRadiosResponse; }
    }


    

    public LogicDataTunnelManagerMessageEvent onLogicDataProtocolMessageReceive {
        set { _onLogicDataProtocolMessageReceive = value; }
        get { return _onLogicDataProtocolMessageReceive; }
    }

    public UPnPGraph UpnpGraph
    {
        get
        {
            return _upnpGraph;
        }
    }

    private string _instanceID = "";
    /// <summary>
    /// Subscribes to the node's value changes when a node is given. It also sets the static
    /// msUPnPMessage.InstanceID, so the most recently constructed manager decides the id used
    /// there.
    /// </summary>
    public LogicDataTunnelManager(LogicDataTunnel logicDataTunnelNode, string instanceID, UPnPGraph upnpGraph = null)
    {
        _logicDataTunnelNode = logicDataTunnelNode;
        if (_logicDataTunnelNode != null) {
            _logicDataTunnelNode.onValueChangeCallback += onLogicDataChange;
        }
        _upnpGraph = upnpGraph;
        _instanceID = instanceID;
        msUPnPMessage.InstanceID = instanceID;
    }

    /// <summary>
    /// Only Input changes are handled. The generic listener is served first, and only when one is
    /// set, before the separate UPnP parse of the same json.
    /// </summary>
    private void onLogicDataChange(Base sender, EChanger eChanger)
    {
        LogicDataTunnel logicDataTunnelNode =  (sender as LogicDataTunnel);
        if ( eChanger == EChanger.Input ) {
            if (_onLogicDataProtocolMessageReceive != null) {
                LogicDataTunnelProtocol message = LogicDataTunnelProtocol.ToLogicDataTunnelProtocol(logicDataTunnelNode.json, _instanceID);
                if (message != null) {
                    _onLogicDataProtocolMessageReceive(message);
                }
            }
            parseLogicDataTunnelResponse(logicDataTunnelNode.json);
		} 
    }

    /// <summary>
    /// Sends only the request. The graph arrives later through onLogicDataChange and is announced
    /// by onUPnPGraphRefresh.
    /// </summary>
    public void RefreshUPnPGraph()
    {
        if (_logicDataTunnelNode != null) {
            string message = msUPnPMessage.CreateGetUPnPGraphLogicDataProtocolRequest();
            _logicDataTunnelNode.SetValue(message);
        }
    }

    /// <summary>
    /// Handles UPnP responses only. Parameters are tested in a fixed order: upnpGraph, browse,
    /// playerInfo with udn, services, radios. The first match wins, and its Base64 value is decoded
    /// before being handed to the model parser.
    /// </summary>
    private void parseLogicDataTunnelResponse(Dictionary<string, object> response)
    {
        LogicDataTunnelProtocol logicDataTunnelProtocol = LogicDataTunnelProtocol.ToLogicDataTunnelProtocol(response, _instanceID);
        if (logicDataTunnelProtocol != null) {
            switch (logicDataTunnelProtocol.plugin) {
                case ELogicDataTunnelPluginType.UPnP: {
                        switch (logicDataTunnelProtocol.command) {
                            case ELogicDataTunnelCommandType.Response: {
                                    //SE RICEVO RISPOSTA SETTA UPNP GRAPH
                                    if ( logicDataTunnelProtocol.parameters.ContainsKey("upnpGraph")) {
                                        // The graph is created before Init, so it is already
                                        // non-null for the check that follows.
                                        _upnpGraph = new UPnPGraph();
                                        _upnpGraph.Init(LogicDataTunnelProtocol.DecodeBase64(logicDataTunnelProtocol.parameters["upnpGraph"]));
                                        if (_onUPnPGraphRefresh != null && _upnpGraph != null) {
                                            _onUPnPGraphRefresh();
                                        }
                                    }
                                    //Browse
                                    else if (logicDataTunnelProtocol.parameters.ContainsKey("browse")) {
                                        // Without a graph or a registered callback the response is
                                        // dropped without notice. The same rule applies to the
                                        // branches below.
                                        if (_onUPnPBrowseResponse != null && _upnpGraph != null) {
                                         _onUPnPBrowseResponse(UPnPFolderItem.GetFolderItems(LogicDataTunnelProtocol.DecodeBase64(logicDataTunnelProtocol.parameters["browse"])));
                                        }
                                    }
                                    else if (logicDataTunnelProtocol.parameters.ContainsKey("playerInfo") && logicDataTunnelProtocol.parameters.ContainsKey("udn")) {
                                        if (_onUPnPPlayerInfoResponse != null && _upnpGraph != null) {
                                            _onUPnPPlayerInfoResponse(UPnPPlayerInfo.GetPlayerInfo(
                                                LogicDataTunnelProtocol.DecodeBase64(logicDataTunnelProtocol.parameters["playerInfo"]), 
                                                LogicDataTunnelProtocol.DecodeBase64(logicDataTunnelProtocol.parameters["udn"])));
                                        }
                                    }
                                    else if (logicDataTunnelProtocol.parameters.ContainsKey("services")) {
                                        if (_onUPnPServicesResponse != null && _upnpGraph != null) {
                                            _onUPnPServicesResponse(msServiceModel.GetServiceModel(LogicDataTunnelProtocol.DecodeBase64(logicDataTunnelProtocol.parameters["services"])));
                                        }

                                    }
                                    else if (logicDataTunnelProtocol.parameters.ContainsKey("radios")) {
                                        if (_onUPnPRadiosResponse != null && _upnpGraph != null) {
                                            _onUPnPRadiosResponse(msRadioModel.GetRadioModel(LogicDataTunnelProtocol.DecodeBase64(logicDataTunnelProtocol.parameters["radios"])));
                                        }
                                    }
                                    break;
                                }
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Does nothing for a null message or when there is no node. Otherwise the message's JSON text
    /// becomes the node's value.
    /// </summary>
    public void SendMessage(LogicDataTunnelProtocol message)
    {
        if (message != null && _logicDataTunnelNode != null) {
            _logicDataTunnelNode.SetValue(message.ToString());
        }
    }
}
