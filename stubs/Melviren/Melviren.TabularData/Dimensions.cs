// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    public enum Dimensions
    {
        Dimension_0D,
        Dimension_1D,
        Dimension_2D,
        // Other spellings (017).
        Scalar = Dimension_0D,
        DimOne = Dimension_1D
    }
}
