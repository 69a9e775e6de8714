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
    /// Stress limit contact breakability extension. Specifies additional information.
    /// </summary>
    public interface IStressBreakability : IContactBreakability
    {
        /// <summary>
        /// Stress exponent in normal direction.
        /// </summary>
        Quantity NormalStressExponent { get; }

        /// <summary>
        /// Limit stress in normal direction.
        /// </summary>
        Quantity NormalStressLimit { get; }

        /// <summary>
        /// Stress exponent in shear direction.
        /// </summary>
        Quantity ShearStressExponent { get; }

        /// <summary>
        /// Stress limit in shear direction.
        /// </summary>
        Quantity ShearStressLimit { get; }
    }
}
