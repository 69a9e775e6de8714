// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Commands
{
    /// <summary>Writes the preference values set in this session ("name=value" lines) to &lt;user's application data&gt;/Melmedex/&lt;system&gt;.prefs.</summary>
    public static partial class SavePreferencesCommand
    {
        public static void InvokeAndWait(IProtectedContext context, string preferenceSystem)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Melmedex");
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, preferenceSystem + ".prefs"), Environment.GetEnvironmentVariables().Cast<DictionaryEntry>()
                .Where(e => ((string)e.Key).StartsWith("MELMEDEX_PREF_")).Select(e => ((string)e.Key).Substring(14) + "=" + e.Value).OrderBy(l => l));
        }
    }
}
