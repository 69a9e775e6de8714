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
    /// Gives the kind of geometry a data object is attached to, such as vertex, edge, face or body,
    /// so callers can branch on it without inspecting the selection.
    /// </summary>
    public interface ISingleAttachedDataObject
    {
        /// <summary>
        /// Geometry attachment type:
        /// Vertex, Edge, Face, Body or Multiple
        /// </summary>
        AttachmentTypeEnum GeometryAttachment { get; }
    }
}
