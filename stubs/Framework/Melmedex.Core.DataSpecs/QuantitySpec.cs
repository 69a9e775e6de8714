// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Units;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>A member holding a Quantity; Min and Max are quantities as text ("1 [m]").</summary>
    public partial class QuantitySpec : DataSpec
    {
        public QuantitySpec() : base(typeof(Quantity)) { }
        public string Min { get; set; }
        public string Max { get; set; }
    }
}
