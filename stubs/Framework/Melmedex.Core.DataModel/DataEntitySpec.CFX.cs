// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    /// <summary>An entity's spec is the spec of a structure of its members.</summary>
    public partial class DataEntitySpec : StructSpec
    {
    }
}
