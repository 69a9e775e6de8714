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
    /// Read-only view of a point or distributed mass scoped to one geometry selection. Mass,
    /// TotalMass and MassPerUnitArea are separate getters; which of them applies follows
    /// IsDistributedMass and DistributedMassType.
    /// </summary>
    public interface IPointMassDataObject : ISingleScopedDataObject, IDataObject, ISingleAttachedDataObject
    {
        /// <summary>
        /// PointMass mass value
        /// </summary>
        Quantity Mass { get; }

        /// <summary>
        /// PointMass principal mass moments
        /// </summary>
        Quantity[] PrincipalMassMoments { get; }

        /// <summary>
        /// PointMass mass per unit area
        /// </summary>
        Quantity MassPerUnitArea { get; }

        /// <summary>
        /// PointMass total mass
        /// </summary>
        Quantity TotalMass { get; }

        /// <summary>
        /// PointMass distributed status - true if PointMass is distributed
        /// </summary>
        bool IsDistributedMass { get; }

        /// <summary>
        /// PointMass distributed type.
        /// </summary>
        DistributedMassTypeEnum DistributedMassType { get; }
    }
}
