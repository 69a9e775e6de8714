using Melmedex.ACT.Core.Graphics.Primitives;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.Graphics.MeshTessellation
{
    /// <summary>
    /// A tessellation representing a Quad4 element.
    /// </summary>
    public class Quad4 : Tessellation
    {
        /// <summary>
        /// Create a Quad4 element tesselation. Node order must be 0,1,2,3.
        /// </summary>
        public Quad4(IList<double> vertexCoordinates) : base(vertexCoordinates)
        {
            // Two triangles (0,1,3) and (1,2,3) split the quad along the 1-3 diagonal.
            Connectivities = new List<int> { 0, 1, 3, 1, 2, 3 };
        }
    }

    /// <summary>
    /// A tessellation representing a Quad8 element.
    /// </summary>
    public class Quad8 : Tessellation
    {
        /// <summary>
        /// Create a Quad8 element tesselation. Node order must be 0,1,2,3,4,5,6,7.
        /// </summary>
        public Quad8(IList<double> vertexCoordinates) : base(vertexCoordinates)
        {
            // Six triangles built from the corners 0-3 and the midside nodes 4-7, where 4 lies
            // between 0 and 1, 5 between 1 and 2, 6 between 2 and 3, and 7 between 3 and 0.
            Connectivities = new List<int> { 0, 4, 7, 4, 1, 5, 7, 4, 6, 4, 5, 6, 3, 7, 6, 6, 5, 2 };
            // Unlike the other shapes, this one marks its type, so renderers can treat it
            // differently from plain triangles.
            TessellationType = TessellationType.Quad8;
        }
    }

    /// <summary>
    /// A tessellation representing a Tri3 element.
    /// </summary>
    public class Tri3 : Tessellation
    {
        /// <summary>
        /// Create a Tri3 element tesselation. Node order must be 0,1,2.
        /// </summary>
        public Tri3(IList<double> vertexCoordinates) : base(vertexCoordinates)
        {
            Connectivities = new List<int> { 0, 1, 2 };
        }
    }

    /// <summary>
    /// A tessellation representing a Tri6 element.
    /// </summary>
    public class Tri6 : Tessellation
    {
        /// <summary>
        /// Create a Tri6 element tesselation. Node order must be 0,1,2,3,4,5.
        /// </summary>
        public Tri6(IList<double> vertexCoordinates) : base(vertexCoordinates)
        {
            // Four triangles: three corner triangles and the centre one (3,4,5), with midside
            // nodes 3, 4 and 5 on edges 0-1, 1-2 and 2-0.
            Connectivities = new List<int> { 0, 3, 5, 3, 4, 5, 3, 1, 4, 5, 4, 2 };
        }
    }
}
