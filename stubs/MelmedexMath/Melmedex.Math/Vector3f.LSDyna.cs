// Stand-in of the host framework's math library (see README): vector operations and planes, written from
// their callers (096).
namespace Melmedex.Math
{
    public partial class Vector3f
    {
        /// <summary>A plane vector extended with Z = 0.</summary>
        public Vector3f(Vector2f xy) : this(xy.X, xy.Y, 0)
        {
        }

        public Vector3f(Vector3f other) : this(other.X, other.Y, other.Z)
        {
        }

        public static Vector3f Cross(Vector3f a, Vector3f b)
        {
            return a.CrossProduct(b);
        }

        public double DotProduct(Vector3f other)
        {
            return X * other.X + Y * other.Y + Z * other.Z;
        }

        public static Vector3f operator +(Vector3f a, Vector3f b)
        {
            return new Vector3f(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3f operator -(Vector3f a, Vector3f b)
        {
            return new Vector3f(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3f operator -(Vector3f a)
        {
            return new Vector3f(-a.X, -a.Y, -a.Z);
        }

        public static Vector3f operator *(double k, Vector3f a)
        {
            return new Vector3f(k * a.X, k * a.Y, k * a.Z);
        }
    }

    public class Vector2f
    {
        public Vector2f(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }

        public double Y { get; private set; }
    }

    /// <summary>The plane through a point with a normal: Normal . p = D.</summary>
    public class Plane3f
    {
        public Plane3f(Vector3f normal, Vector3f point)
        {
            Normal = normal;
            D = normal.DotProduct(point);
        }

        public Vector3f Normal { get; private set; }

        public double D { get; private set; }

        /// <summary>The signed distance, in units of the normal's length.</summary>
        public double GetDistanceTo(Vector3f point)
        {
            return (Normal.DotProduct(point) - D) / Normal.Length;
        }

        /// <summary>The foot of the perpendicular from the point on the plane.</summary>
        public Vector3f ProjectTo(Vector3f point)
        {
            double length2 = Normal.DotProduct(Normal);
            return point + ((D - Normal.DotProduct(point)) / length2) * Normal;
        }
    }
}
