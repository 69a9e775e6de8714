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
        /// <summary>A single precision real, and a vector of reals (031); a single precision real (017).</summary>
        DVT_real,
        DVT_rvec,
        Float32,
        /// <summary>The names of the types as the Engineering Data GUI's variables give them (031).</summary>
        DVT_boolean = Boolean,
        DVT_integer = Integer,
        DVT_uint = UnsignedInteger,
        DVT_string = String,
        DVT_double = Double,
        DOUBLE = Double,
        // Spellings part 017 uses.
        Int = Integer,
        eInt = Integer,
        Float = Double,
        Float64 = Double,
        eDouble = Double,
        eFloat = Float32,
        eString = String,
        Quantity = QuantityType,
        text = String, real = Double, integer = Integer, extended_integer = 10
    }
}
