using Melmedex.ACT.Core.Data;
using Melmedex.ACT.Core.DataObjects;
using Melmedex.ACT.Core.Math;

using Melmedex.ACT.Core.Internal.Mechanical;

using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;

using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Analysis;
using Melmedex.ACT.Core.Geometry;

using Melmedex.ACT.Common;
using Melmedex.ACT.Common.Graphics;
using Melmedex.ACT.Math;

using Melmedex.ACT.Automation.Interfaces.Mechanical;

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
