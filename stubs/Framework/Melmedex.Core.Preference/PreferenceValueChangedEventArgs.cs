// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Preference
{
    /// <summary>Tells which preference changed and its new value.</summary>
    public partial class PreferenceValueChangedEventArgs : EventArgs
    {
        public PreferenceValueChangedEventArgs(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }
}
