/*
 * Builds an axis-aligned rectangle in the plane Z = Origin.Z, with one corner at Origin, Length
 * along +X and Width along +Y. The setters store new values through TryChangeValue. On each call,
 * CalculateTessellations derives four corners, a shared +Z normal and two triangles from the
 * current values.
 */
namespace Melmedex.ACT.Core.Graphics.PrimitiveShape
{
    using System.Collections.Generic;
    
    using Math;

    /// <summary>
    /// Quad geometry primitive
    /// </summary>
    public class Quad : Primitive
    {
        private double _length;
        private double _width;
        private Vector3D _origin;

        /// <summary>
        /// Constructor
        /// </summary>
        public Quad(Vector3D origin, double length, double width)
        {
            _origin = origin;
            _length = length;
            _width = width;
        }

        /// <summary>
        /// Origin
        /// </summary>
        public Vector3D Origin
        {
            get { return _origin; }
            set
            {
                TryChangeValue(_origin, value, () =>
                {
                    _origin = value;
                });
            }
        }

        /// <summary>
        /// Length of the quad
        /// </summary>
        public double Length
        {
            get { return _length; }
            set
            {
                this.TryChangeValue(_length, value, () =>
                {
                    _length = value;
                });
            }
        }

        /// <summary>
        /// Width of the quad
        /// </summary>
        public double Width
        {
            get { return _width; }
            set
            {
                this.TryChangeValue(_width, value, () =>
                {
                    _width = value;
                });
            }
        }

        /// <summary>
        /// Method to calculate the tessellation
        /// </summary>
        public sealed override IList<Tessellation> CalculateTessellations()
        {
            var minx = Origin.X;
            var miny = Origin.Y;
            var minz = Origin.Z;

            // Corners run counterclockwise as seen from +Z. For example, origin (0,0,0), length 2
            // and width 1 give (0,0,0), (2,0,0), (2,1,0), (0,1,0). Negative sizes mirror the
            // rectangle and so reverse this order.
            var verts = new List<double>
                {
                    minx, miny, minz,
                    minx + _length, miny, minz,
                    minx + _length, miny + _width, minz,
                    minx, miny + _width, minz
                };

            var normals = new List<double>
                {
                    0, 0, 1,
                    0, 0, 1,
                    0, 0, 1,
                    0, 0, 1,
                };

            // The rectangle is split along the diagonal from corner 1 to corner 3. Both triangles
            // wind the same way as the corner order, matching the +Z normals.
            var connectivities = new List<int>
                {
                    0, 1, 3,
                    1, 2, 3,
                };

            var tessellations = new List<Tessellation>();
            var tessellation = new Tessellation(verts, normals, connectivities);
            tessellations.Add(tessellation);

            return tessellations;
        }
    }
}
