using System;
using Melmedex.ACT.Interfaces.Graphics;

namespace Melmedex.ACT.Core.Math
{
    /// <summary>
    /// This structure represents a 3D vector. Mutability makes code clearer and this structure is effectively a triplet of doubles.
    /// </summary>
    public struct Vector3D : IVector3D, IEquatable<Vector3D>
    {
        /// <summary>
        /// x coordinate
        /// </summary>
        public double X;

        /// <summary>
        /// y coordinate
        /// </summary>
        public double Y;

        /// <summary>
        /// z coordinate
        /// </summary>
        public double Z;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <param name="z">z coordinate</param>
        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="vector">vector to copy</param>
        public Vector3D(Vector3D vector) : this(vector.X, vector.Y, vector.Z)
        {
        }

        /// <summary>
        /// Constructor from an array
        /// </summary>
        /// <param name="xyz">array of coordinates (xyz)</param>
        public Vector3D(double[] xyz) : this(xyz[0], xyz[1], xyz[2])
        {
        }

        /// <summary>
        /// Converts spherical coordinates to Cartesian assuming that initial the vector is (r,phi,theta), resulting vector is (x,y,z)
        /// </summary>
        /// <returns></returns>
        public Vector3D SphericalToCartesian()
        {
            // X is the radius, Y the azimuth in the XY plane and Z the polar angle from +Z, all in
            // radians. For example, (2, 0, π/2) gives about (2, 0, 0).
            return new Vector3D(X * System.Math.Cos(Y) * System.Math.Sin(Z),
                                X * System.Math.Sin(Y) * System.Math.Sin(Z),
                                X * System.Math.Cos(Z));
        }

        /// <summary>
        /// Converts cylindrical coordinates to Cartesian assuming that initial the vector is (x,phi,z), resulting vector is (x,y,z)
        /// </summary>
        /// <returns></returns>
        public Vector3D CylindricalToCartesian()
        {
            // X is the radius and Y the angle in radians. For example, (2, π/2, 5) gives about (0,
            // 2, 5).
            return new Vector3D(X * System.Math.Cos(Y), X * System.Math.Sin(Y), Z);
        }

        /// <summary>
        /// Operator overload: substract. This structure is mutable by design.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Vector3D operator -(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        /// <summary>
        /// Operator overload: add. This structure is mutable by design.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Vector3D operator +(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        /// <summary>
        /// Convert this vector to array
        /// </summary>
        /// <returns></returns>
        public double[] ToArray()
        {
            return new double[] {X, Y, Z};
        }

        /// <summary>
        /// Standard normalization
        /// </summary>
        public void Normalize()
        {
            // A zero-length vector becomes (NaN, NaN, NaN), because 0/0 in double arithmetic is
            // NaN.
            double a = Length();
            X /= a;
            Y /= a;
            Z /= a;
        }

        /// <summary>
        /// Substraction
        /// </summary>
        public void Substract(Vector3D other)
        {
            // Mutates this vector in place, unlike operator -, which returns a new vector.
            X -= other.X;
            Y -= other.Y;
            Z -= other.Z;
        }

        /// <summary>
        /// Standard method to compute length of a vector
        /// </summary>
        /// <returns></returns>
        public double Length()
        {
            return System.Math.Sqrt(SquareLength());
        }

        /// <summary>
        /// Standard method to compute square length of a vector
        /// </summary>
        /// <returns></returns>
        public double SquareLength()
        {
            return X*X + Y*Y + Z*Z;
        }


        /// <summary>
        /// Computes the cross product of this vector and other vector
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Vector3D CrossProduct(IVector3D other)
        {
            return new Vector3D(Y*other.Z - Z*other.Y,
                                Z*other.X - X*other.Z,
                                X*other.Y - Y*other.X);
        }

        /// <summary>
        /// Constructs normal vector. Not normalized
        /// </summary>
        /// <remarks>
        /// With the current approach, it is hard to construct a mathematical proof that this algorithm works!
        /// </remarks>
        /// <returns></returns>
        public IVector3D GetNormal()
        {
            // Adding 1 to X makes other equal this plus (1,0,0). Since this × this is zero, the
            // product equals this × (1,0,0), which is perpendicular to both this vector and the X
            // axis. The returned vector has unit length.
            Vector3D other = new Vector3D(this);
            other.X += 1.0;
            Vector3D product = CrossProduct(other);
            // The threshold is absolute, since it tests y²+z². Short vectors such as (0.01, 0.01,
            // 0.01) therefore also take the Y fallback.
            if (product.SquareLength() < 1e-3) // if it is +- colinear to X
            {
                // Undoes the X shift, so the second product is this × (0,1,0); for (1,0,0) that
                // gives (0,0,1). A zero vector gives a zero product and NaN after normalization.
                other.X -= 1.0;
                other.Y += 1.0; // use Y instead
                product = CrossProduct(other);
            }
            product.Normalize(); // removes the scaling applied in double cross product (but not the loss of precision)
            return product;
        }

        /// <summary>
        /// Checks if another vector is colinear to this vector
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool IsColinearTo(IVector3D other)
        {
            // Default tolerance is a sine of 1e-4, so (1,0,0) and (1,1e-5,0) count as colinear.
            return IsColinearTo(other, 1e-4);
        }

        /// <summary>
        /// Checks if another vector is colinear to this vector
        /// </summary>
        /// <param name="other">other vector</param>
        /// <param name="precision">precision</param>
        /// <returns>true if the squared length of the cross product, relative to the product of the squared lengths, is smaller than precision squared</returns>
        public bool IsColinearTo(IVector3D other, double precision)
        {
            // The ratio is the squared sine of the angle between the vectors, so angles below
            // about asin(precision) radians pass. If either vector is zero the ratio is NaN and
            // the result is false.
            return CrossProduct(other).SquareLength()/(SquareLength()*other.SquareLength()) < precision*precision;
        }

        #region Implementation of IVector3D
        /// <summary>
        /// These explicit interface members forward to the fields and methods. Through an IVector3D
        /// reference the struct is boxed, so setters and Normalize change the boxed copy, not the
        /// original variable.
        /// </summary>
        double IVector3D.X
        {
            get { return X; }
            set { X = value; }
        }

        double IVector3D.Y
        {
            get { return Y; }
            set { Y = value; }
        }

        double IVector3D.Z
        {
            get { return Z; }
            set { Z = value; }
        }

        void IVector3D.Normalize()
        {
            Normalize();
        }


        double IVector3D.Length()
        {
            return Length();
        }

        double IVector3D.SquareLength()
        {
            return SquareLength();
        }

        IVector3D IVector3D.CrossProduct(IVector3D other)
        {
            return CrossProduct(other);
        }

        IVector3D IVector3D.GetNormal()
        {
            return GetNormal();
        }


        bool IVector3D.IsColinearTo(IVector3D other)
        {
            return IsColinearTo(other);
        }

        bool IVector3D.IsColinearTo(IVector3D other, double precision)
        {
            return IsColinearTo(other, precision);
        }
        #endregion

        #region native C# structure interface
        public bool Equals(Vector3D other)
        {
            // Exact comparison with no tolerance; a vector containing NaN is never equal to
            // itself.
            return X == other.X && Y == other.Y && Z == other.Z;
        }

        public override bool Equals(object other)
        {
            //check for null and compare run-time types.
            if (!(other is Vector3D))
                return false;
            
            return Equals((Vector3D)other);
        }

        public override int GetHashCode()
        {
            // Equal vectors give equal hashes, but distinct ones can collide: (1,0,0) and (0,10,0)
            // both fold to 100.
            return (100 * X + 10 * Y + Z).GetHashCode();
        }

        public static bool operator ==(Vector3D v1, Vector3D v2)
        {
            return v1.Equals(v2);
        }

        public static bool operator !=(Vector3D v1, Vector3D v2)
        {
            return !(v1.Equals(v2));
        }
        #endregion
    }
}
