// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    /// <summary>An entity's spec is the spec of a type: a structure of its members, made at run time.</summary>
    public partial class DataEntitySpec : TypeSpec
    {
    }
}
