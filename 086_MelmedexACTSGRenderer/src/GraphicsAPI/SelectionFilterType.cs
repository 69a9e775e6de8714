using System;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    /// <summary>
    /// The types of selectable sub-scene objects.
    /// </summary>
    [Flags]
    public enum SelectionFilterType
    {
        /// <summary>
        /// Do not select anything
        /// </summary>
        None = 0x0,
        /// <summary>
        /// Body is the element owning all "derived" topology objects in a scene. Only
        /// useful if your graphics manager is managing more than one body at a time. 
        /// </summary>
        Body = 0x1,
        /// <summary>
        /// A face is a collection of elements that represent a 2-D continuous surface.
        /// </summary>
        Faces = 0x2,
        /// <summary>
        /// An edge is a collection of elements that represent a continuous 1-D linear feature.
        /// </summary>
        Edges = 0x4,
        /// <summary>
        /// A vertex is a single node or point. It is the boundary point of one or more 
        /// edges. 
        /// </summary>
        Vertices = 0x8,
    }
}
