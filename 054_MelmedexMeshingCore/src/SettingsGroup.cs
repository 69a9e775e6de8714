/*
 * Stores string settings by key; adding an existing key throws, while reading a missing key
 * returns null.
 */
using System.Collections.Generic;

namespace Melmedex.Meshing.Core
{
    internal class SettingsGroup
    {
        private Dictionary<string, string> _settings;

        public SettingsGroup()
        {
            _settings = new Dictionary<string, string>();
        }

        public void AddSetting(string key, string value)
        {
            _settings.Add(key, value);
        }

        public string GetSetting(string key)
        {
            string value = null;
            // On a missing key, TryGetValue sets value to null, so no exception is raised.
            _settings.TryGetValue(key, out value);
            return value;
        }
    }
}
