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
    /// Symmetry settings. As well as symmetry region.
    /// </summary>
    public interface ISymmetryDataObject : ISingleScopedDataObject, IDataObject
    {
        /// <summary>
        /// Normal direction of this symmetry.
        /// </summary>        
        SymmetryNormalEnum NormalDirection { get; }

        /// <summary>
        /// Symmetry type. : Rotational, Cyclic, General mirror etc.
        /// </summary>
        SymmetryTypeEnum SymmetryType { get; }
    }
}
