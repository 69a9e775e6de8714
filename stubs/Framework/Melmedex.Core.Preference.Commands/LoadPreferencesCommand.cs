// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Commands
{
    /// <summary>Loads a preference system, so that its preferences can be queried; their values are read by GetPreferenceValueQuery.</summary>
    public static partial class LoadPreferencesCommand
    {
        private static readonly HashSet<string> loaded = new HashSet<string>();

        public static bool IsLoaded(string preferenceSystem) { lock (loaded) return loaded.Contains(preferenceSystem); }

        public static void InvokeAndWait(IProtectedContext context, string preferenceSystem)
        {
            lock (loaded) loaded.Add(preferenceSystem);
            // The preference system's file, where an add-in ships one (Addins/<add-in>/<name>.xml, as
            // PreferenceSystemCreator writes it), gives the defaults of its preferences.
            string addins = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Addins");
            if (!Directory.Exists(addins)) return;
            foreach (string file in Directory.GetFiles(addins, preferenceSystem + ".xml", SearchOption.AllDirectories))
                foreach (XElement preference in XDocument.Load(file).Descendants("Preference"))
                {
                    string name = (string)preference.Attribute("name"), value = (string)preference.Attribute("default");
                    lock (GetPreferenceValueQuery.Defaults)
                    {
                        if ((string)preference.Attribute("kind") == "option")
                        {
                            if (!GetPreferenceValueQuery.ListDefaults.ContainsKey(name)) GetPreferenceValueQuery.ListDefaults[name] = new[] { value };
                        }
                        else if (!GetPreferenceValueQuery.Defaults.ContainsKey(name)) GetPreferenceValueQuery.Defaults[name] = value;
                    }
                }
        }
    }
}
