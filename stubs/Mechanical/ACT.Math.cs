// Stand-in of the structural editor's ACT math library (Melmedex.ACT.Math), see README: 3D vectors and 4x4
// transforms, written from their callers (096).
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Math
{
    public class Vector3D
    {
        public Vector3D()
        {
        }

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3D(IEnumerable<double> xyz)
        {
            double[] v = xyz.ToArray();
            X = v[0];
            Y = v[1];
            Z = v[2];
        }

        public Vector3D(Vector3D other) : this(other.X, other.Y, other.Z)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double Norm
        {
            get { return System.Math.Sqrt(X * X + Y * Y + Z * Z); }
        }

        /// <summary>Scales the vector to unit length (a zero vector stays zero).</summary>
        public void Normalize()
        {
            double norm = Norm;
            if (norm == 0)
                return;
            X /= norm;
            Y /= norm;
            Z /= norm;
        }

        public static Vector3D Cross(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector3D operator +(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3D operator -(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3D operator -(Vector3D a)
        {
            return new Vector3D(-a.X, -a.Y, -a.Z);
        }

        public static Vector3D operator *(double k, Vector3D a)
        {
            return new Vector3D(k * a.X, k * a.Y, k * a.Z);
        }

        public static Vector3D operator *(Vector3D a, double k)
        {
            return k * a;
        }

        /// <summary>The cross product.</summary>
        public static Vector3D operator *(Vector3D a, Vector3D b)
        {
            return Cross(a, b);
        }
    }

    /// <summary>A 4x4 transform, 16 values column by column: elements 12 to 14 hold the translation.</summary>
    public class Matrix4D
    {
        private readonly double[] _m = new double[16];

        public Matrix4D()
        {
            _m[0] = _m[5] = _m[10] = _m[15] = 1.0;
        }

        public double this[int index]
        {
            get { return _m[index]; }
            set { _m[index] = value; }
        }

        /// <summary>The transform whose columns are the three axes.</summary>
        public static Matrix4D CreateSystem(Vector3D xAxis, Vector3D yAxis, Vector3D zAxis)
        {
            var m = new Matrix4D();
            Vector3D[] axes = { xAxis, yAxis, zAxis };
            for (int c = 0; c < 3; c++)
            {
                m[4 * c] = axes[c].X;
                m[4 * c + 1] = axes[c].Y;
                m[4 * c + 2] = axes[c].Z;
            }
            return m;
        }

        /// <summary>The rotation by the angle (radians) about the axis through the origin.</summary>
        public static Matrix4D CreateRotate(Vector3D axis, double angle)
        {
            var u = new Vector3D(axis);
            u.Normalize();
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle), t = 1 - c;
            var m = new Matrix4D();
            double[,] r =
            {
                { t * u.X * u.X + c, t * u.X * u.Y - s * u.Z, t * u.X * u.Z + s * u.Y },
                { t * u.X * u.Y + s * u.Z, t * u.Y * u.Y + c, t * u.Y * u.Z - s * u.X },
                { t * u.X * u.Z - s * u.Y, t * u.Y * u.Z + s * u.X, t * u.Z * u.Z + c }
            };
            for (int row = 0; row < 3; row++)
                for (int col = 0; col < 3; col++)
                    m[4 * col + row] = r[row, col];
            return m;
        }

        public Vector3D Transform(Vector3D v)
        {
            return new Vector3D(
                _m[0] * v.X + _m[4] * v.Y + _m[8] * v.Z + _m[12],
                _m[1] * v.X + _m[5] * v.Y + _m[9] * v.Z + _m[13],
                _m[2] * v.X + _m[6] * v.Y + _m[10] * v.Z + _m[14]);
        }
    }
}
