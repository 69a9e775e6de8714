// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Core.DataSpecs
{
    public partial class TypeSpec
    {
        /// <summary>The spec of a type made at run time (a DataEntitySpec): no class stands behind it.</summary>
        protected TypeSpec() { }
    }
}
