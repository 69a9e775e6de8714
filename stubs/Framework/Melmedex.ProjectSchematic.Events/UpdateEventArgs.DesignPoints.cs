// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class UpdateEventArgs
    {
        /// <summary>The design points the update action covers.</summary>
        public List<DataReference> DesignPointsToUpdate { get; set; }

        /// <summary>The design point whose update has just completed (Completing events).</summary>
        public DataReference DesignPointJustCompleted { get; set; }
    }
}
