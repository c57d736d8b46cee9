using System;
using System.Collections.Generic;
using System.Globalization;
using fastJSON;

//! One forced value of a node from a start date to an end date, as the logic's force timer and timer calendar keep it.
public class ForceTimerModel
{
    #region Public Variables

    public string ComponentID { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public string Value { get; set; }

    #endregion

    #region Public Methods

    //! [{"componentId":…,"startDate":…,"endDate":…,"value":…}], the dates as yyyy-MM-ddTHH:mm:ss.
    public static string ToJSON(List<ForceTimerModel> list)
    {
        List<string> items = new List<string>();
        foreach (ForceTimerModel ftm in list)
        {
            // The "s" format has no fraction and no offset, so milliseconds and DateTime.Kind are
            // lost on a round trip.
            items.Add("{\"componentId\":\"" + msUtility.EscapeJSON(ftm.ComponentID) + "\",\"startDate\":\"" + ftm.StartDate.ToString("s", CultureInfo.InvariantCulture) +
                      "\",\"endDate\":\"" + ftm.EndDate.ToString("s", CultureInfo.InvariantCulture) + "\",\"value\":\"" + msUtility.EscapeJSON(ftm.Value) + "\"}");
        }
        // An empty list gives "[]".
        return "[" + string.Join(",", items) + "]";
    }

    //! The list that ToJSON wrote; an empty list when the text is not such a list.
    public static List<ForceTimerModel> FromJSON(string json)
    {
        List<ForceTimerModel> ret = new List<ForceTimerModel>();
        try
        {
            // A non-array, a missing key or a bad date throws here. The catch then returns an
            // empty list rather than a partial one.
            foreach (Dictionary<string, object> data in (List<object>)JSON.Parse(json))
            {
                ret.Add(new ForceTimerModel
                {
                    ComponentID = data["componentId"].ToString(),
                    StartDate = DateTime.Parse(data["startDate"].ToString(), CultureInfo.InvariantCulture),
                    EndDate = DateTime.Parse(data["endDate"].ToString(), CultureInfo.InvariantCulture),
                    Value = data["value"].ToString()
                });
            }
        }
        catch
        {
            ret.Clear();
        }
        return ret;
    }

    #endregion
}
