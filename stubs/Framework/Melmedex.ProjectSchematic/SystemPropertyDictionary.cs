// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    /// <summary>A system's properties (SystemType, AnalysisType, SolverType, ...), each with its values.</summary>
    public partial class SystemPropertyDictionary : Dictionary<string, List<string>>
    {
        public SystemPropertyDictionary() { }
        public SystemPropertyDictionary(IDictionary<string, List<string>> properties) : base(properties) { }
    }
}
