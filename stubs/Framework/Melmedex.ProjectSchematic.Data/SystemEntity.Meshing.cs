// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        /// <summary>Named attributes of the system (its physics type, ...), as add-ins set them.</summary>
        [Spec]
        public Dictionary<string, string> Attributes = new Dictionary<string, string>();
    }
}
