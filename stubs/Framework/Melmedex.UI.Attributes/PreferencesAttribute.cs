// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>The preference name of a GUI operation and what the preferences may change of it.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PreferencesAttribute : Attribute
    {
        public PreferencesAttribute(string name) : this(name, AttributePreferences.None) { }

        public PreferencesAttribute(string name, AttributePreferences preferences)
        {
            Name = name;
            Preferences = preferences;
        }

        public string Name { get; private set; }
        public AttributePreferences Preferences { get; private set; }
    }
}
