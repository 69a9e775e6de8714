// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    public enum DatamType
    {
        Void,
        Integer,
        UnsignedInteger,
        Boolean,
        String,
        Double,
        QuantityType,
        // Spellings part 017 uses.
        Int = Integer,
        eInt = Integer,
        Float = Double,
        Float32,
        Float64 = Double,
        eDouble = Double,
        eFloat = Float32,
        eString = String,
        Quantity = QuantityType
    }
}
