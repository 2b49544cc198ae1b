// Stands in for Prism.Regions.NavigationParameters (Prism is not served here): key/value pairs rendered as a query string.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Regions
{
    public class NavigationParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public void Add(string key, object value)
        {
            _entries.Add(new KeyValuePair<string, object>(key, value));
        }

        /// <summary>
        /// "?key=value&amp;key2=value2" with escaped keys and values; empty when there are none.
        /// </summary>
        public override string ToString()
        {
            if (_entries.Count == 0)
                return string.Empty;
            return "?" + string.Join("&", _entries.Select(e =>
                Uri.EscapeDataString(e.Key) + "=" + Uri.EscapeDataString(e.Value?.ToString() ?? string.Empty)));
        }
    }
}
