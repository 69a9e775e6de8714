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
    /// Read-only shell section. Thickness is typed object because its content depends on
    /// SectionType, so callers must check SectionType before casting.
    /// </summary>
    public interface IShellSection : ISingleScopedDataObject, IDataObject
    {
        /// <summary>
        /// Shell section type enumerations.
        /// </summary>
        ShellSectionTypeEnum SectionType { get; }

        /// <summary>
        /// If ShellSectionType is SameThicknessType, then it contains Quantity object.
        /// Otherwise it contains an integer id which is used to access variable thickness values.
        /// </summary>        
        object Thickness { get; }

        /// <summary>
        /// Shell section offset value. Note that offset
        /// value may be disabled if section type is not
        /// SameThickness.
        /// </summary>
        Quantity Offset { get; }

        /// <summary>
        /// How Offset is applied; it is read together with Offset, which may be disabled for
        /// variable thickness.
        /// </summary>
        ShellSectionOffsetTypeEnum OffsetType { get; }
    }

    
}
