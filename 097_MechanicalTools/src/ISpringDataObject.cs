using System.Collections.Generic;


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
    /// Spring between two scopings. Stiffness and Damping are Quantity values only for linear
    /// behavior; for any other behavior they are tables, so callers must check SpringBehavior
    /// before casting.
    /// </summary>
    public interface ISpringDataObject : IDualScopedDataObject, IDataObject, IDualAttachedDataObject
    {
        /// <summary>
        /// Spring type : Torsional, or Translational.
        /// </summary>
        SpringTypeEnum SpringType { get; }

        /// <summary>
        /// Spring behavior : Linear or non-linear.
        /// </summary>
        SpringBehaviorEnum SpringBehavior { get; }

        /// <summary>
        /// Spring Preload : Stiff contact or no preload.
        /// </summary>
        SpringPreloadTypeEnum SpringPreload { get; }

        /// <summary>
        /// If the spring behavior is linear, then the stiffness will be in type of Quantity.
        /// Otherwise it will be defined as a workbench "table-object", thus it needs special
        /// handling.
        /// </summary>
        object Stiffness { get;}

        /// <summary>
        /// If the spring behavior is linear, then the damping will be in type of Quantity.
        /// Otherwise it will be defined as a workbench "table-object", thus it needs special
        /// handling.
        /// </summary>
        object Damping { get;}

        /// <summary>
        /// Spring initial length.
        /// </summary>
        Quantity InitialLength { get; }

        /// <summary>
        /// List of command editors.
        /// </summary>
        List<ICommandEditor> CommandEditors { get; }
    }
}
