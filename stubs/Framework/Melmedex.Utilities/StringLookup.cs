// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;

namespace Melmedex.Utilities
{
    /// <summary>Looks strings up by id in a resource file of "ID=text" lines; an unknown id stands for itself.</summary>
    public partial class StringLookup
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public void SetResource(string path)
        {
            strings.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                if (equals > 0) strings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
        }

        /// <summary>Values and the texts they are shown as.</summary>
        public Dictionary<string, string> ValueMap { get; set; }

        public string GetString(string id)
        {
            string text;
            return strings.TryGetValue(id, out text) ? text : id;
        }
    }
}
