// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Preference.Queries;

namespace Melmedex.Addins.Infrastructure.Preferences
{
    /// <summary>
    /// Maps the host's preferences (WB2 names) to the names an external editor knows them by (WB1 names),
    /// as read from an add-in's preference map: &lt;PreferenceMap&gt;&lt;Preference WB2="..." WB1="..."/&gt;...
    /// </summary>
    public partial class PreferenceHandler
    {
        public PreferenceHandler()
        {
            WB2ToWB1Preferences = new Dictionary<string, string>();
        }

        public Dictionary<string, string> WB2ToWB1Preferences { get; private set; }

        public event EventHandler<PreferencesChangedEventArgs> PreferencesChanged;

        public void Load(string preferenceMapPath)
        {
            foreach (XElement preference in XDocument.Load(preferenceMapPath).Root.Elements("Preference"))
                WB2ToWB1Preferences[(string)preference.Attribute("WB2")] = (string)preference.Attribute("WB1");
        }

        /// <summary>The mapped preferences' current values, under the editor's names.</summary>
        public Dictionary<string, object> GetWB1Preferences(IProtectedContext context)
        {
            var values = new Dictionary<string, object>();
            foreach (KeyValuePair<string, string> map in WB2ToWB1Preferences)
                values[map.Value] = GetPreferenceValueQuery.InvokeAndWait(context, map.Key);
            return values;
        }

        public void FirePreferencesChanged(IFullContext context)
        {
            if (PreferencesChanged != null)
                PreferencesChanged(this, new PreferencesChangedEventArgs(context, GetWB1Preferences(context)));
        }
    }
}
