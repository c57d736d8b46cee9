/*
 * Init clears the device list before reading, so each call replaces the devices rather than adding
 * to them. A parsed value that is not an object, or has no "devices" key, leaves the list empty.
 * Every array item must be an object with udn, friendlyName and type, each copied as text with
 * ToString.
 */
using System.Collections.Generic;

// The UPnP devices that the logic knows, media servers and players, from its upnpGraph answer:
// {"devices":[{"udn":..,"friendlyName":..,"type":"MediaServer"|"MediaRenderer"}, ...]}.
public class UPnPGraph
{
    public class Device
    {
        public string udn = "";
        public string friendlyName = "";
        public string type = "";
    }

    private List<Device> _devices = new List<Device>();

    public List<Device> devices
    {
        get { return _devices; }
    }

    public void Init(string json)
    {
        _devices.Clear();
        Dictionary<string, object> graph = fastJSON.JSON.Parse(json) as Dictionary<string, object>;
        if (graph == null || !graph.ContainsKey("devices")) {
            return;
        }
        foreach (Dictionary<string, object> d in (List<object>)graph["devices"]) {
            _devices.Add(new Device { udn = d["udn"].ToString(), friendlyName = d["friendlyName"].ToString(), type = d["type"].ToString() });
        }
    }
}
