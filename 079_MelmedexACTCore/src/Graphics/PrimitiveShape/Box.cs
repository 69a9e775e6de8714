/*
 * Builds an axis-aligned box spanning from Origin to Origin plus (Length, Width, Height) along X,
 * Y and Z. It is made of six separate quad tessellations, each with four corners, one outward
 * normal repeated per corner and two triangles. Setters go through Primitive.TryChangeValue, which
 * rejects negative sizes and clears any cached tessellations on a real change.
 */
using Melmedex.ACT.Core.Math;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.Graphics.PrimitiveShape
{
    public class Box : Primitive
    {
        private double _length;
        private double _width;
        private double _height;

        private Vector3D _origin;

        public Box(Vector3D origin, double length, double width, double height)
        {
            _origin = origin;
            _length = length;
            _width = width;
            _height = height;
        }
    
        public Vector3D Origin
        {
            get { return _origin; }
            set
            {
                TryChangeValue(_origin, value, () => _origin = value);
            }
        }

        public double Length
        {
            get { return _length; }
            set { this.TryChangeValue(_length, value, () => { _length = value; }); }
        }

        public double Width
        {
            get { return _width; }
            set { TryChangeValue(_width, value, () => { _width = value; }); }
        }

        public double Height
        {
            get { return _height; }
            set { TryChangeValue(_height, value, () => { _height = value; }); }
        }

        public sealed override IList<Tessellation> CalculateTessellations()
        {
            double x = Origin.X;
            double y = Origin.Y;
            double z = Origin.Z;
            List<double> pts;
            List<double> normals; 
            // These are indices into each face's four corners. Triangles 0-1-3 and 1-2-3 split the
            // quad along the 1-3 diagonal, and the same list instance is passed to all six faces.
            List<int> connectivities = new List<int>{0, 1, 3, 1, 2, 3};

            var tessellations = new List<Tessellation>();

            // Top
            pts = new List<double>{x, y, _height + z, _length + x, y, _height + z, _length + x, _width + y, _height + z, x, _width + y, _height + z};
            // On every face, corners are ordered so that (corner1 − corner0) × (corner3 − corner0)
            // points along the listed normal. For origin 0 and size 2×1×3, the top corners are
            // (0,0,3), (2,0,3), (2,1,3) and (0,1,3), giving (2,0,0)×(0,1,0) = (0,0,2), which
            // matches +Z.
            normals = new List<double>{0.0, 0.0, 1.0, 0.0, 0.0, 1.0, 0.0, 0.0, 1.0, 0.0, 0.0, 1.0};
            AddTessellation(tessellations, pts, normals, connectivities);

            // Bottom
            pts = new List<double>{x, y, z, x, _width + y, z, _length + x, _width + y, z, _length + x, y, z};
            // The bottom lists its corners turning the opposite way from the top, so the same
            // cross product gives −Z.
            normals = new List<double>{0.0, 0.0, -1.0, 0.0, 0.0, -1.0, 0.0, 0.0, -1.0, 0.0, 0.0, -1};
            AddTessellation(tessellations, pts, normals, connectivities);

            // Right
            pts = new List<double>{_length + x, y, _height + z, _length + x, y, z, _length + x, _width + y, z, _length + x, _width + y, _height + z};
            normals = new List<double>{1.0, 0.0, 0.0, 1.0, 0.0, 0.0, 1.0, 0.0, 0.0, 1.0, 0.0, 0.0};
            AddTessellation(tessellations, pts, normals, connectivities);

            // Left
            pts = new List<double>{x, y, _height + z, x, _width + y, _height + z, x, _width + y, z, x, y, z};
            normals = new List<double>{-1, 0.0, 0.0, -1, 0.0, 0.0, -1, 0.0, 0.0, -1, 0.0, 0.0};
            AddTessellation(tessellations, pts, normals, connectivities);

            // Front
            pts = new List<double>{x, _width + y, z, x, _width + y, _height + z, _length + x, _width + y, _height + z, _length + x, _width + y, z};
            // Front is the face at Y + Width with normal +Y. Back, below, is the face at the
            // origin's Y with normal −Y.
            normals = new List<double>{0.0, 1.0, 0.0, 0.0, 1.0, 0.0, 0.0, 1.0, 0.0, 0.0, 1.0, 0.0};
            AddTessellation(tessellations, pts, normals, connectivities);

            // Back
            pts = new List<double>{x, y, z, _length + x, y, z, _length + x, y, _height + z, x, y, _height + z};
            normals = new List<double>{0.0, -1.0, 0.0, 0.0, -1.0, 0.0, 0.0, -1.0, 0.0, 0.0, -1.0, 0.0};
            AddTessellation(tessellations, pts, normals, connectivities);

            return tessellations;
        }

        /// <summary>
        /// Wraps one face in a Tessellation and appends it, so the returned list holds six entries
        /// in the order top, bottom, right, left, front, back.
        /// </summary>
        private void AddTessellation(List<Tessellation> tessellations, List<double> points, List<double> normals,
                                     List<int> connectivities)
        {
            Tessellation tess = new Tessellation(points, normals, connectivities);
            tessellations.Add(tess);
        }
    }
}
