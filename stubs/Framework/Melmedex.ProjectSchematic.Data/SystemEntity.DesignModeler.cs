// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        /// <summary>Named marks the system's cells leave on it (such as "IsCreated").</summary>
        [Spec]
        public Dictionary<string, string> Attributes = new Dictionary<string, string>();
    }
}
