// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>A copy of the spec that may be changed apart from it.</summary>
        public DataSpec Clone() { return (DataSpec)MemberwiseClone(); }
    }
}
