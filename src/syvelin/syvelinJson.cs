using System.Collections.Generic;

namespace syvelin
{
    // JSON text to objects: Dictionary<string, object>, List<object>, strings, numbers and booleans.
    public static class syvelinJson
    {
        public static Dictionary<string, object> Parse(string json) { return fastJSON.JSON.Parse(json) as Dictionary<string, object>; }

        public static List<object> ParseAsArray(string json) { return fastJSON.JSON.Parse(json) as List<object>; }
    }
}
