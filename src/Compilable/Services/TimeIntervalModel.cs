/*
 * Holds a time span as six separate integer parts and converts it to and from a flat JSON object
 * whose keys are years, months, days, hours, minutes and seconds.
 */
using UnityEngine;
using fastJSON;
using System.Collections.Generic;


public class TimeIntervalModel
{
    #region Private Variables

    #endregion

    #region Public Variables

    public int Years { get; set; }
    public int Months { get; set; }
    public int Days { get; set; }
    public int Hours { get; set; }
    public int Minutes { get; set; }
    public int Seconds { get; set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns true only when the text parses to a JSON object containing all six keys and each
    /// value converts to an int. Null or empty text, a non-object root, a missing key or a parse
    /// exception all give false.
    /// </summary>
    public bool FromJson(string json)
    {
        if (!string.IsNullOrEmpty(json))
        {
            try
            {
                Dictionary<string, object> data = JSON.Parse(json) as Dictionary<string, object>;

                if (data != null)
                {
                    if (data.ContainsKey("years") && data.ContainsKey("months") && data.ContainsKey("days") && data.ContainsKey("hours") && data.ContainsKey("minutes") && data.ContainsKey("seconds"))
                    {
                        int val = 0;

                        // Each value goes through ToString before int.TryParse, so both quoted
                        // strings, as ToJson writes them, and plain numbers are accepted. Fields
                        // are assigned one at a time: for years "2" and months "x", Years becomes
                        // 2, the method returns false, and the later fields stay unchanged.
                        if (int.TryParse(data["years"].ToString(), out val))
                        {
                            Years = val;
                        }
                        else
                        {
                            return false;
                        }

                        if (int.TryParse(data["months"].ToString(), out val))
                        {
                            Months = val;
                        }
                        else
                        {
                            return false;
                        }

                        if (int.TryParse(data["days"].ToString(), out val))
                        {
                            Days = val;
                        }
                        else
                        {
                            return false;
                        }

                        if (int.TryParse(data["hours"].ToString(), out val))
                        {
                            Hours = val;
                        }
                        else
                        {
                            return false;
                        }

                        if (int.TryParse(data["minutes"].ToString(), out val))
                        {
                            Minutes = val;
                        }
                        else
                        {
                            return false;
                        }

                        if (int.TryParse(data["seconds"].ToString(), out val))
                        {
                            Seconds = val;
                        }
                        else
                        {
                            return false;
                        }

                        return true;

                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Writes every part as a quoted string, so Years 1 and Seconds 30 give "years":"1" and
    /// "seconds":"30"; FromJson reads this form back.
    /// </summary>
    public string ToJson()
    {
        return "{\"years\":\"" + Years + "\",\"months\":\"" + Months + "\",\"days\":\"" + Days + "\",\"hours\":\"" + Hours + "\",\"minutes\":\"" + Minutes + "\",\"seconds\":\"" + Seconds + "\"}";
    }

    #endregion
}
