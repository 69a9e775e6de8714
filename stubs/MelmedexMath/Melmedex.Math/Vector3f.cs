// Stand-in of the host framework's math library (see README): a 3D vector, written from its callers (097).
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Math
{
    public partial class Vector3f
    {
        public Vector3f(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3f(IEnumerable<double> xyz)
        {
            double[] v = xyz.ToArray();
            X = v[0];
            Y = v[1];
            Z = v[2];
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public double Z { get; private set; }

        public double Length
        {
            get { return System.Math.Sqrt(X * X + Y * Y + Z * Z); }
        }

        /// <summary>A copy of unit length (the zero vector stays zero).</summary>
        public Vector3f CloneNormalized()
        {
            double length = Length;
            return length == 0 ? new Vector3f(0, 0, 0) : new Vector3f(X / length, Y / length, Z / length);
        }

        public Vector3f CrossProduct(Vector3f other)
        {
            return new Vector3f(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        }
    }
}
