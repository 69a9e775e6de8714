// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>The name a GUI operation's user preferences (pinning to a toolbar) are kept under.</summary>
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

    [Flags]
    public enum AttributePreferences
    {
        None = 0,
        PinAdjustable = 1
    }
}
