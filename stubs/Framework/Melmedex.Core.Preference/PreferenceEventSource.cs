// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Preference
{
    /// <summary>Tells its subscribers when one preference changes.</summary>
    public partial class PreferenceEventSource
    {
        public event EventHandler<PreferenceValueChangedEventArgs> PreferenceValueChanged;

        internal void Raise(string name, object value)
        {
            if (PreferenceValueChanged != null) PreferenceValueChanged(this, new PreferenceValueChangedEventArgs(name, value));
        }
    }
}
