/*
 * Keeps a date node's value as a DateTime. Store parses strings that arrive, and
 * GetValueForDispatch writes the value back in the sortable "s" form, yyyy-MM-ddTHH:mm:ss.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A date (and time); it goes to the server as an ISO 8601 string.
    public class DatePicker : Base
    {
        private bool _dateOnly;

        public bool dateOnly { get { return _dateOnly; } }
        /// <summary>
        /// Anything that is not a DateTime, such as a missing value, reads as DateTime.MinValue and
        /// is dispatched as that.
        /// </summary>
        public DateTime value { get { return _value is DateTime ? (DateTime)_value : DateTime.MinValue; } }

        public override object GetValueForDispatch() { return value.ToString("s", CultureInfo.InvariantCulture); }

        protected override void Store(object value)
        {
            string s = value as string;
            // Null or empty text is stored as it is. Any other string must parse, or Store throws,
            // both on load and on a server echo.
            _value = string.IsNullOrEmpty(s) ? value : DateTime.Parse(s, CultureInfo.InvariantCulture);
        }

        internal override void Read(Dictionary<string, object> j)
        {
            base.Read(j);
            _dateOnly = Flag(j, "dateOnly");
        }
    }
}
