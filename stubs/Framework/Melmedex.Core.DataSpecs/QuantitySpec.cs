// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Units;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of a member holding a Quantity: the physical quantity its values are of; Min and Max are quantities as text ("1 [m]").</summary>
    public partial class QuantitySpec : DataSpec
    {
        public QuantitySpec(string name) : base(name) { }

        public QuantitySpec() : base(typeof(Quantity)) { }

        public string QuantityName { get; set; }

        public string Min { get; set; }

        public string Max { get; set; }
    }
}
