using System;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    /// <summary>
	/// Identifies a derived or native topology element type. 
	/// </summary>
	[Flags]
    public enum TopologyTypes
    {
        /// <summary>
        /// The absence of an object type.
        /// </summary>
        None = 0x0,
        /// <summary>
        /// A face is a collection of elements that represent a 2-D continuous surface.
        /// </summary>
        Face = 0x1,
        /// <summary>
        /// An edge is a collection of elements that represent a continuous 1-D linear feature.
        /// </summary>
        Edge = 0x2,
        /// <summary>
        /// A vertex is a single node or point. It is the boundary point of one or more 
        /// edges. 
        /// </summary>
        Vertex = 0x4,
    }
}
