// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataModel
{
    public partial class DataEntitySpec
    {
        private static readonly Dictionary<string, DataEntitySpec> types = new Dictionary<string, DataEntitySpec>();

        /// <summary>Whether journals reuse one variable for the objects of the type (the stand-in's journals name each object).</summary>
        public bool ReuseJournalVariables { get; set; }

        /// <summary>The spec of an entity type no object of the project stands for, one per type for the session.</summary>
        public static DataEntitySpec OfType(string type)
        {
            lock (types)
            {
                DataEntitySpec spec;
                if (!types.TryGetValue(type, out spec)) types[type] = spec = new DataEntitySpec(type);
                return spec;
            }
        }
    }
}
