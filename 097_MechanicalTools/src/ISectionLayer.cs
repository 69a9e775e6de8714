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
    /// One layer of a layered section. Offset, Orientation and Thickness are Quantity values, so
    /// unit conversion is left to the caller.
    /// </summary>
    public interface ISectionLayer
    {
        /// <summary>
        /// Material of a layer.
        /// </summary>
        string Material { get; }

        /// <summary>
        /// Layer offset.
        /// </summary>
        Quantity Offset { get; }

        /// <summary>
        /// Layer orientation.
        /// </summary>
        Quantity Orientation { get; }

        /// <summary>
        /// Layer thickness.
        /// </summary>
        Quantity Thickness { get; }
    }
}
