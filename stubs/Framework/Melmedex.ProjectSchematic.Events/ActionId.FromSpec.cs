// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.ObjectModel;

namespace Melmedex.ProjectSchematic.Events
{
    public sealed partial class ActionId
    {
        private ActionId(Guid id) { Id = id; }

        /// <summary>The id saved as its spec (its "Id" entry).</summary>
        public static ActionId FromSpec(ReadOnlyDictionary<string, object> spec)
        {
            return new ActionId(Guid.Parse(Convert.ToString(spec["Id"])));
        }
    }
}
