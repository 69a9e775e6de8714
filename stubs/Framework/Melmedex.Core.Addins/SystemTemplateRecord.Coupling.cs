// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Addins
{
    public partial class SystemTemplateRecord
    {
        /// <summary>The properties the template gives its systems (Solver, PhysicsType, AnalysisType), by name.</summary>
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }
}
