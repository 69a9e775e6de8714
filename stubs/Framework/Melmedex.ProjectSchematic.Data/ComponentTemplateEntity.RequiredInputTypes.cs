// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class ComponentTemplateEntity
    {
        /// <summary>The sets of inputs the cell takes, one of which it may be connected to: each input's "Type" and
        /// "MaxNumberOfInputs".</summary>
        [Spec]
        public List<List<Dictionary<string, object>>> RequiredInputTypes;
    }
}
