using System;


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
    /// Read-only quadrilateral beam section. Abscissa and Ordinate are parallel arrays of four
    /// corner values, so index i in one pairs with index i in the other.
    /// </summary>
    public interface IQuadrilateralSection : IAAPBeamSection
    {
        /// <summary>
        /// Quadrilateral abscissa values.
        /// Index 0 = C1, Index 1 = C2, Index 2 = C3, Index 3 = C4
        /// </summary>
        Quantity[] Abscissa { get; }

        /// <summary>
        /// Quadrilateral ordinate values.
        /// Index 0 = H1, Index 1 = H2, Index 2 = H3, Index 3 = H4
        /// </summary>
        Quantity[] Ordinate { get; }
    }
}
