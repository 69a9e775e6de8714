using System.Collections.Generic;

namespace Melmedex.DesignXplorer.Utils
{
    public static class DXSettingsExtensions
    {
        /// <summary>The settings of the keys given that the set holds, by key (017 calls it as the engine's get_Settings).</summary>
        public static IDictionary<string, object> get_Settings(this IDXSettings settings, IEnumerable<string> keys)
        {
            var values = new Dictionary<string, object>();
            foreach (string key in keys)
                if (settings.get_Exists(key)) values[key] = settings.get_Setting(key);
            return values;
        }
    }
}
