/*
 * Reads a shutter's value as an integer mapped to EShutterValue: 0 Stop, 1 Open, 2 Close.
 */
using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    public enum EShutterValue { Stop, Open, Close }

    public class Shutter : Base
    {
        public EShutterValue value { get { return (EShutterValue)Convert.ToInt32(_value, CultureInfo.InvariantCulture); } }
    }
}
