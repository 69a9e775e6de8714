/*
 * Reads and changes an entity's placement through a 4 by 4 row-major matrix that lives on a
 * scene-graph Transform node, where row r and column c sit at index r * 4 + c. Every change builds
 * a whole new array and hands it to Set(double[]). That array may be a copy from ToArray, an
 * identity, a product or axes laid out as columns. Set checks the length, stores a copy on the
 * node and touches it.
 */
using System;
using Melmedex.ACT.Interfaces.Graphics;
using Melviren.SceneGraph.Nodes;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    /// <summary>
    /// The placement of an entity: a 4 by 4 matrix (rotation and scale in the upper 3 by 3,
    /// translation in the last column) kept in the entity's transform node.
    /// </summary>
    public class Transformation3D : ITransformation3D
    {
        private readonly Transform _transform;

        public Transformation3D(Transform transform)
        {
            _transform = transform;
        }

        public double this[int row, int collumn]
        {
            // Row and column run from 0 to 3; for example [1, 3] reads index 7, the Y translation.
            get { return _transform.Matrix[row * 4 + collumn]; }
        }

        public double[] ToArray()
        {
            // Callers get a copy they can edit freely, and their edits reach the node only through
            // Set.
            return (double[])_transform.Matrix.Clone();
        }

        /// <summary>
        /// The length of the first axis; setting it scales the three axes to that length.
        /// </summary>
        public double Scale
        {
            get
            {
                double[] m = _transform.Matrix;
                // This is the length of column 0, the X axis; an identity scaled by 2 gives sqrt(4
                // + 0 + 0) = 2.
                return Math.Sqrt(m[0] * m[0] + m[4] * m[4] + m[8] * m[8]);
            }
            set
            {
                double[] m = ToArray();
                for (int col = 0; col < 3; col++)
                {
                    // Each axis column is rescaled to the given length, so a non-uniform scale
                    // becomes uniform: axes of lengths 1 and 3 set to 2 are multiplied by 2 and
                    // 2/3. An axis of length zero is left as it is.
                    double length = Math.Sqrt(m[col] * m[col] + m[4 + col] * m[4 + col] + m[8 + col] * m[8 + col]);
                    if (length == 0)
                        continue;
                    for (int row = 0; row < 3; row++)
                        m[row * 4 + col] *= value / length;
                }
                Set(m);
            }
        }

        /// <summary>
        /// Turns about an axis through the origin by an angle in radians (Rodrigues' formula).
        /// </summary>
        public void Rotate(IVector3D direction, double angle)
        {
            double length = Math.Sqrt(direction.X * direction.X + direction.Y * direction.Y + direction.Z * direction.Z);
            double x = direction.X / length, y = direction.Y / length, z = direction.Z / length;
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double[] rotation =
            {
                t * x * x + c, t * x * y - s * z, t * x * z + s * y, 0,
                t * x * y + s * z, t * y * y + c, t * y * z - s * x, 0,
                t * x * z - s * y, t * y * z + s * x, t * z * z + c, 0,
                0, 0, 0, 1
            };
            // The rotation is multiplied on the left, so it acts after the current transform and
            // about the world origin, and the translation column is turned too.
            Set(Multiply(rotation, _transform.Matrix));
        }

        public void Translate(IVector3D translation)
        {
            Translate(translation.X, translation.Y, translation.Z);
        }

        public void Translate(double x, double y, double z)
        {
            double[] m = ToArray();
            // The offset is added to the translation column in the parent's frame, not along the
            // current axes; translating by (5, 0, 0) adds 5 to index 3 whatever the rotation.
            m[3] += x;
            m[7] += y;
            m[11] += z;
            Set(m);
        }

        public void Reset()
        {
            Set(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });
        }

        public void Set(double[] transformation)
        {
            if (transformation == null || transformation.Length != 16)
                throw new ArgumentException("A transformation has 16 values.");
            // The node keeps a copy, so later changes to the caller's array don't move the entity;
            // every mutator of this class ends here.
            _transform.Matrix = (double[])transformation.Clone();
            _transform.Touch();
        }

        public void Set(IWorldPoint origin)
        {
            double[] m = ToArray();
            m[3] = origin.X;
            m[7] = origin.Y;
            m[11] = origin.Z;
            Set(m);
        }

        /// <summary>
        /// Places the origin and turns the Z axis to the normal.
        /// </summary>
        public void Set(IWorldPoint origin, IVector3D normal)
        {
            double[] z = Normalized(normal.X, normal.Y, normal.Z);
            // The helper axis must not be near parallel to the normal, or the cross product would
            // shrink towards zero. A normal of (0, 0, 2) takes helper X and gives x = (0, -1, 0),
            // y = (1, 0, 0), z = (0, 0, 1).
            double[] helper = Math.Abs(z[0]) < 0.9 ? new double[] { 1, 0, 0 } : new double[] { 0, 1, 0 };
            double[] x = Normalized(Cross(helper, z));
            double[] y = Cross(z, x);
            SetAxes(origin, x, y, z);
        }

        public void Set(IWorldPoint origin, IVector3D vectorX, IVector3D vectorY)
        {
            double[] x = Normalized(vectorX.X, vectorX.Y, vectorX.Z);
            double[] y = Normalized(vectorY.X, vectorY.Y, vectorY.Z);
            SetAxes(origin, x, y, Normalized(Cross(x, y)));
        }

        public void Set(IWorldPoint origin, IVector3D vectorX, IVector3D vectorY, IVector3D vectorZ)
        {
            // The vectors go in as given, not normalised, so their lengths become the scale of
            // each axis.
            SetAxes(origin, new[] { vectorX.X, vectorX.Y, vectorX.Z }, new[] { vectorY.X, vectorY.Y, vectorY.Z }, new[] { vectorZ.X, vectorZ.Y, vectorZ.Z });
        }

        private void SetAxes(IWorldPoint origin, double[] x, double[] y, double[] z)
        {
            // The axes become the columns of the upper 3 by 3, and the origin becomes the last
            // column.
            Set(new[]
            {
                x[0], y[0], z[0], origin.X,
                x[1], y[1], z[1], origin.Y,
                x[2], y[2], z[2], origin.Z,
                0, 0, 0, 1
            });
        }

        private static double[] Multiply(double[] a, double[] b)
        {
            var result = new double[16];
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 4; col++)
                    for (int k = 0; k < 4; k++)
                        result[row * 4 + col] += a[row * 4 + k] * b[k * 4 + col];
            return result;
        }

        private static double[] Cross(double[] a, double[] b)
        {
            return new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        }

        private static double[] Normalized(params double[] v)
        {
            double length = Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
            return new[] { v[0] / length, v[1] / length, v[2] / length };
        }
    }
}
