// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of a real number a cell edits.</summary>
    public partial class DoubleSpec : DataSpec
    {
        public DoubleSpec() : base(typeof(double)) { }
    }
}
