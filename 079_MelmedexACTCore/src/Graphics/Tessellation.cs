using Melmedex.ACT.Core.Graphics.Primitives;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.Graphics
{
    /// <summary>
    /// A tessellation.
    /// </summary>
    public class Tessellation
    {
        IList<double> _vertexCoordinates;
        IList<double> _normalCoordinates;
        IList<int> _connectivities;
        TessellationType _tessellationType;

        /// <summary>
        /// Contructor for a tesselation.
        /// </summary>
        /// <param name="vertexCoordinates">A collection of coordinates (x,y,z) of the vertices.</param>
        /// <param name="normalCoordinates">A collection of normals indexed in the same way as the vertices.</param>
        /// <param name="connectivities">A collection of indices describing how the ordered collection of vertices must be connected.</param>
        public Tessellation(IList<double> vertexCoordinates, IList<double> normalCoordinates = null, IList<int> connectivities = null)
        {
            _vertexCoordinates = vertexCoordinates;
            // Goes through the property setter so the count check applies; it must run after the
            // vertex list is stored, because the setter compares against VertexCoordinates. A null
            // vertex list with non-null normals throws a NullReferenceException.
            if (normalCoordinates != null) NormalCoordinates = normalCoordinates;
            _connectivities = connectivities;
            // Every tessellation starts as triangles; subclasses override this after the base
            // constructor runs.
            _tessellationType = TessellationType.Triangles;
        }

        /// <summary>
        /// A collection of coordinates (x,y,z) of the vertices.
        /// </summary>
        public IList<double> VertexCoordinates { get { return _vertexCoordinates; } }

        /// <summary>
        /// A collection of normals indexed in the same way as the vertices.
        /// </summary>
        public IList<double> NormalCoordinates
        {
            get
            {
                return _normalCoordinates;
            }
            set
            {
                // Counts compare raw coordinate entries, not vertices: 4 vertices give 12 values,
                // so exactly 12 normal values are accepted. A null value throws a
                // NullReferenceException.
                int normalCount = value.Count;
                if (normalCount == VertexCoordinates.Count)
                    _normalCoordinates = value;
                else
                    throw new ArgumentOutOfRangeException(string.Format("The number of normals ({0}) must be the same as the number of vertices ({1}).", normalCount, VertexCoordinates.Count));
            }
        }

        /// <summary>
        /// A collection of indices describing how the ordered collection of vertices must be connected.
        /// </summary>
        public IList<int> Connectivities
        {
            set
            {
                _connectivities = value;
            }
            get
            {
                return _connectivities;
            }
        }

        /// <summary>
        /// Optional tessellation type (triangles by default).
        /// </summary>
        public TessellationType TessellationType
        {
            set
            {
                _tessellationType = value;
            }
            get
            {
                return _tessellationType;
            }
        }
    }
}
