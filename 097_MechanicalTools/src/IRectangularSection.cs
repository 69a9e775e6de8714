using Melmedex.ACT.Core.Math;


using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;

using Melmedex.ACT.Core;

using Melmedex.ACT.Common;


using Melmedex.Core.Units;

namespace MechanicalTools
{
    /// <summary>
    /// Read-only rectangular beam section given by two dimensions. Height and Width are Quantity
    /// values, so callers convert units before comparing them.
    /// </summary>
    public interface IRectangularSection : IAAPBeamSection
    {
        /// <summary>
        /// Rectangular section Height value
        /// </summary>
        Quantity Height { get; }

        /// <summary>
        /// Rectangular section Width value
        /// </summary>
        Quantity Width { get; }
    }
}
