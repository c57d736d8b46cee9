/*
 * Checks the logic data tunnel: how a protocol message goes to JSON text and back, which receivers
 * accept it, and how managers and the ping component use a tunnel node. Outgoing messages are read
 * from the node's json after a send, and incoming ones are fed in as the node's server value.
 * Parameters travel in base64 and are read back through DecodeBase64. Dispose resets the engine
 * loop after each test.
 */
using System.Collections.Generic;
using syvelin.Eden.SceneGraph;
using UnityEngine;
using Xunit;

// The ping runs in the engine's frame loop and the managers share msUPnPMessage's instance id, so these run with the other engine tests, one at a time.
[Collection("Engine")]
public class LogicTunnelTests : System.IDisposable
{
    public void Dispose()
    {
        EngineLoop.Reset();
    }

    static Dictionary<string, string> Params(string key, string value)
    {
        return new Dictionary<string, string> { { key, value } };
    }

    // A message as the server sends it (parameters in base64): its JSON text is the tunnel node's value.
    static void Receive(LogicDataTunnel node, LogicDataTunnelProtocol message)
    {
        node.ApplyServerValue(message.ToString());
    }

    [Fact]
    public void ProtocolGoesToJsonAndBack_AndIgnoresOtherReceivers()
    {
        // Built by the app for receiver EVE_Logic, with one parameter.
        LogicDataTunnelProtocol sent = new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.TimerCalendar, ELogicDataTunnelCommandType.Request, "app", "EVE_Logic", "combo1", Params("set", "[\"2024-05-01\"]"));
        Dictionary<string, object> json = fastJSON.JSON.Parse(sent.ToString()) as Dictionary<string, object>;

        // Reading the parsed JSON as receiver EVE_Logic gives every field back.
        LogicDataTunnelProtocol got = LogicDataTunnelProtocol.ToLogicDataTunnelProtocol(json, "EVE_Logic");
        Assert.Equal(ELogicDataTunnelPluginType.TimerCalendar, got.plugin);
        Assert.Equal(ELogicDataTunnelCommandType.Request, got.command);
        Assert.Equal("app", got.senderID);
        Assert.Equal("combo1", got.componentReference);
        Assert.Equal("[\"2024-05-01\"]", LogicDataTunnelProtocol.DecodeBase64(got.parameters["set"]));

        // Another receiver gets null, unless the receiver field holds the broadcast id.
        Assert.Null(LogicDataTunnelProtocol.ToLogicDataTunnelProtocol(json, "other"));
        json["receiver"] = LogicDataTunnelProtocol.EVEBroadcastID;
        Assert.NotNull(LogicDataTunnelProtocol.ToLogicDataTunnelProtocol(json, "other"));
    }

    [Fact]
    public void ProtocolTextKeepsAQuoteOrBackslashInTheComponentReference()
    {
        LogicDataTunnelProtocol sent = new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.ForceTimer, ELogicDataTunnelCommandType.Request, "app", "EVE_Logic", "combo \"a\\b\"");
        Dictionary<string, object> json = fastJSON.JSON.Parse(sent.ToString()) as Dictionary<string, object>;
        // The quote and the backslash survive ToString and parsing.
        Assert.Equal("combo \"a\\b\"", LogicDataTunnelProtocol.ToLogicDataTunnelProtocol(json, "EVE_Logic").componentReference);
    }

    [Fact]
    public void MessageTextsOfTheSameSecondOrWithAnUnreadableTimestampAreAllRead()
    {
        // Two messages built one after the other are each parsed from their text as receiver app.
        // The third text is written by hand with its own timestamp value and must still parse.
        string first = new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.LogicPing, ELogicDataTunnelCommandType.Response, "EVE_Logic", "app", "", Params("pluginVersion", "1")).ToString();
        string second = new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.LogicPing, ELogicDataTunnelCommandType.Response, "EVE_Logic", "app", "", Params("pluginVersion", "2")).ToString();
        Assert.Equal("1", LogicDataTunnelProtocol.DecodeBase64(LogicDataTunnelProtocol.ToLogicDataTunnelProtocol(first, "app").parameters["pluginVersion"]));
        Assert.Equal("2", LogicDataTunnelProtocol.DecodeBase64(LogicDataTunnelProtocol.ToLogicDataTunnelProtocol(second, "app").parameters["pluginVersion"]));
        Assert.NotNull(LogicDataTunnelProtocol.ToLogicDataTunnelProtocol("{\"plugin\":\"logicping\",\"command\":\"response\",\"sender\":\"EVE_Logic\",\"receiver\":\"app\",\"timestamp\":\"1765494881\",\"componentreference\":\"\"}", "app"));
    }

    [Fact]
    public void EachManagerSendsThroughItsOwnNode()
    {
        // Two tunnels get a manager each, and a refresh through the first manager writes its upnp
        // request only into the first node.
        LogicDataTunnel first = TestScene.Tunnel(), second = TestScene.Tunnel();
        LogicDataTunnelManager manager = new LogicDataTunnelManager(first, "app");
        new LogicDataTunnelManager(second, "app");
        manager.RefreshUPnPGraph();
        Assert.Equal("upnp", first.json["plugin"]);
        Assert.Null(second.json);
    }

    [Fact]
    public void ManagerHandsOnUPnPGraphAndBrowseResponses()
    {
        LogicDataTunnel node = TestScene.Tunnel();
        LogicDataTunnelManager manager = new LogicDataTunnelManager(node, "app");
        int refreshed = 0;
        object browsed = null;
        manager.onUPnPGraphRefresh = () => refreshed++;
        manager.onUPnPBrowseResponse = data => browsed = data;

        // A browse answer before any graph is dropped.
        Receive(node, new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.UPnP, ELogicDataTunnelCommandType.Response, "EVE_Logic", "app", "", Params("browse", "[{\"id\":\"1\",\"title\":\"Music\"}]")));
        Assert.Null(browsed);

        Receive(node, new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.UPnP, ELogicDataTunnelCommandType.Response, "EVE_Logic", "app", "", Params("upnpGraph", "{\"devices\":[{\"udn\":\"uuid:1\",\"friendlyName\":\"Living room\",\"type\":\"MediaRenderer\"}]}")));
        // The graph answer fires the refresh callback once and is kept in UpnpGraph.
        Assert.Equal(1, refreshed);
        Assert.Equal("Living room", manager.UpnpGraph.devices[0].friendlyName);

        Receive(node, new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.UPnP, ELogicDataTunnelCommandType.Response, "EVE_Logic", "app", "", Params("browse", "[{\"id\":\"1\",\"title\":\"Music\"}]")));
        // Once a graph is in place, a browse answer reaches the callback as a list of
        // UPnPFolderItem.
        Assert.Equal("Music", ((List<UPnPFolderItem>)browsed)[0].Title);
    }

    [Fact]
    public void LogicPingAnswerGivesVersionAndActivity()
    {
        LogicDataTunnel node = TestScene.Tunnel();
        msLogicPing ping = new GameObject().AddComponent<msLogicPing>();
        // The manager takes the app's instance id as its own id, so the answer below is addressed
        // to it.
        ping.logicDataTunnelManager = new LogicDataTunnelManager(node, msUtility.InstanceID());
        int answers = 0;
        ping.onResponseReceived = () => answers++;
        // Init sends a logicping request, which is read back from the node's json; the logic
        // counts as inactive until an answer comes.
        ping.Init();

        Dictionary<string, object> request = node.json;
        Assert.Equal("logicping", request["plugin"]);
        Assert.False(ping.IsLogicActive);

        Receive(node, new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.LogicPing, ELogicDataTunnelCommandType.Response, "EVE_Logic", msUtility.InstanceID(), "", Params("pluginVersion", "01/06/2018 1.0")));
        Assert.Equal(1, answers);
        Assert.True(ping.IsLogicActive);
        // The pluginVersion text 01/06/2018 1.0 is expected to come back as 2018.6.1.
        Assert.Equal("2018.6.1", ping.LogicVersion);
    }
}

/// <summary>
/// Loads tunnel nodes for the tests in this file.
/// </summary>
static class TestScene
{
    // A tunnel node, loaded as the scene loader loads it.
    public static LogicDataTunnel Tunnel()
    {
        return Scene.Load("{\"logicDataTunnel\":{\"type\":\"LogicDataTunnel\",\"reference\":\"tunnel\"}}").logicDataTunnel;
    }
}
