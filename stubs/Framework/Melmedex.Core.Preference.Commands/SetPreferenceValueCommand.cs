// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Commands
{
    /// <summary>Sets a user preference for this session: the value GetPreferenceValueQuery reads (MELMEDEX_PREF_&lt;Name&gt;).</summary>
    public static partial class SetPreferenceValueCommand
    {
        public static void InvokeAndWait(IProtectedContext context, string name, object value)
        {
            Environment.SetEnvironmentVariable("MELMEDEX_PREF_" + name, Convert.ToString(value));
            PreferenceManager.Instance.GetPreferenceEventSource(name).Raise(name, value);
        }
    }
}
