using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A row built from its value, a JSON list (stringlist or formlist).
    public class Dynamic : Base
    {
        public string value { get { return Convert.ToString(_value ?? "", CultureInfo.InvariantCulture); } }
    }
}
