// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>A quantity is a number with its bounds (017 takes a parameter of a quantity as a continuous one).</summary>
    public partial class QuantitySpec : INumberSpecProperties
    {
        object INumberSpecProperties.Min { get { return Min; } }
        object INumberSpecProperties.Max { get { return Max; } }
    }
}
