// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Melmedex.Utilities
{
    /// <summary>Times a block of work under a profile id; entries opened inside it are its children (by depth).</summary>
    public sealed class HierarchicalProfileEntry : IDisposable
    {
        [ThreadStatic]
        private static int _depth;

        private static readonly List<Tuple<string, string, int, TimeSpan>> _entries = new List<Tuple<string, string, int, TimeSpan>>();

        private readonly string _profileId;
        private readonly string _name;
        private readonly int _level;
        private readonly Stopwatch _watch = Stopwatch.StartNew();

        public HierarchicalProfileEntry(string profileId, string name)
        {
            _profileId = profileId;
            _name = name;
            _level = _depth++;
        }

        /// <summary>The finished entries: profile id, name, depth and time taken.</summary>
        public static IList<Tuple<string, string, int, TimeSpan>> Entries
        {
            get { lock (_entries) return _entries.ToArray(); }
        }

        public void Dispose()
        {
            _watch.Stop();
            _depth--;
            lock (_entries) _entries.Add(Tuple.Create(_profileId, _name, _level, _watch.Elapsed));
        }
    }
}
