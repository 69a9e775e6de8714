// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Preference
{
    /// <summary>The session's preferences: the event source of each one that is watched.</summary>
    public partial class PreferenceManager
    {
        private static readonly PreferenceManager instance = new PreferenceManager();
        private readonly Dictionary<string, PreferenceEventSource> sources = new Dictionary<string, PreferenceEventSource>();

        public static PreferenceManager Instance { get { return instance; } }

        public PreferenceEventSource GetPreferenceEventSource(string name)
        {
            lock (sources)
            {
                PreferenceEventSource source;
                if (!sources.TryGetValue(name, out source)) sources[name] = source = new PreferenceEventSource();
                return source;
            }
        }
    }
}
