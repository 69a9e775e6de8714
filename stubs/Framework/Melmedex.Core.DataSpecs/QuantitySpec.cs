// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of a quantity: the physical quantity its values are of.</summary>
    public partial class QuantitySpec : DataSpec
    {
        public QuantitySpec(string name) : base(name) { }
        public string QuantityName { get; set; }
    }
}
