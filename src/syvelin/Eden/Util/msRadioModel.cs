/*
 * GetRadioModel turns the parsed answer into one msRadioModel per array item, in order. It writes
 * the private fields directly because the properties have no setters. A JSON value that is not an
 * array gives an empty list, never null.
 */
using System.Collections.Generic;

// A radio station that the UPnP players can play, from the logic's radios answer: [{"id":..,"name":..,"url":..}, ...].
public class msRadioModel
{
    private string _id = "";
    private string _name = "";
    private string _url = "";

    public string Id
    {
        get { return _id; }
    }

    public string Name
    {
        get { return _name; }
    }

    public string Url
    {
        get { return _url; }
    }

    public static List<msRadioModel> GetRadioModel(string json)
    {
        List<msRadioModel> ret = new List<msRadioModel>();
        foreach (Dictionary<string, object> r in (fastJSON.JSON.Parse(json) as List<object>) ?? new List<object>()) {
            ret.Add(new msRadioModel { _id = r["id"].ToString(), _name = r["name"].ToString(), _url = r["url"].ToString() });
        }
        return ret;
    }
}
