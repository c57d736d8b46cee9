using System.Collections.Generic;

// A music service that the UPnP players offer, from the logic's services answer: [{"id":..,"name":..}, ...].
public class msServiceModel
{
    private string _id = "";
    private string _name = "";

    public string Id
    {
        get { return _id; }
    }

    public string Name
    {
        get { return _name; }
    }

    public static List<msServiceModel> GetServiceModel(string json)
    {
        List<msServiceModel> ret = new List<msServiceModel>();
        foreach (Dictionary<string, object> s in (fastJSON.JSON.Parse(json) as List<object>) ?? new List<object>()) {
            ret.Add(new msServiceModel { _id = s["id"].ToString(), _name = s["name"].ToString() });
        }
        return ret;
    }
}
