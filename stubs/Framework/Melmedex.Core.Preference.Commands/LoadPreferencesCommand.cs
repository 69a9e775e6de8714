// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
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
        }
    }
}
