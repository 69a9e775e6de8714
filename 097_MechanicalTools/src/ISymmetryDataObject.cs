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
