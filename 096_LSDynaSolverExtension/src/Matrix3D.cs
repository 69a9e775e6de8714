/*
 * Holds a 4×4 homogeneous transform in a row-indexed double[4,4], with columns 0–2 as the X, Y and
 * Z axes and column 3 as the translation. A matrix is built as the identity, from a 4×4 array, as
 * a copy, or from a coordinate system. Matrices are chained with the * operator, and a rigid one
 * is inverted by InvertIfHomogeneous. The Transform overloads then map 2D points, 3D points and
 * direction vectors, dividing each result by a divisor taken from row 3. Transpose and the Scale
 * and Translation setters change the matrix in place, so a caller that must keep the old values
 * should copy first.
 */
using System;
using System.Linq;
using Melmedex.ACT.Core.Math;
using Melmedex.ACT.Math;
using Vector3D = Melmedex.ACT.Math.Vector3D;

namespace LSDynaSolverExtension
{
    class Matrix3D
    {
        /// <summary>
        /// internal matrix that represents the coordinate system
        /// </summary>
        double[,] data;

        /// <summary>
        /// default constructor generates an identity matrix
        /// </summary>
        public Matrix3D()
        {
            data = new double[4, 4];
            // Every off-diagonal entry is set to 0 and every diagonal entry to 1, so the new
            // matrix maps each point to itself.
            data[0, 3] = data[1, 3] = data[2, 3] = data[3, 1] = data[3, 2] = data[0, 2] = data[0, 1] = data[3, 0] = data[2, 0] = data[2, 1] = data[1, 2] = data[1, 0] = 0.0;
            data[3, 3] = data[2, 2] = data[1, 1] = data[0, 0] = 1.0;
        }


        /// <summary>
        /// constructor generates a matrix from array
        /// </summary>
        /// <param name="matrix1">matrix filled with translation</param>
        public Matrix3D(double[,] matrix1)
        {
            // Length counts all elements of a rectangular array, so a 4×4 input gives 16.
            if (matrix1.Length != 16)
                throw new InvalidOperationException(String.Format("Matrix3D should be of length 16"));
            data = new double[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    data[i, j] = matrix1[i, j];
                }
            }
        }


        /// <summary>
        /// creates a copy of the matrix
        /// </summary>
        /// <param name="matrix"></param>
        public Matrix3D(Matrix3D matrix)
        {
            // The copy gets its own array, so a later Transpose or setter call on either matrix
            // leaves the other unchanged.
            data = new double[matrix.data.GetLength(0), matrix.data.GetLength(1)];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    data[i, j] = matrix.data[i, j];
                }
            }
        }


        /// <summary>
        /// constructor generates a matrix from coordinate system
        /// </summary>
        /// <param name="value"></param>
        public Matrix3D(Melmedex.ACT.Interfaces.Analysis.ICoordinateSystem value)
        {
            // Row 3 keeps its default zeros except data[3,3], giving a bottom row of 0,0,0,1, so
            // Transform divides by exactly 1 for these matrices.
            data = new double[4, 4];
            // Axes fill the columns of the upper-left 3×3 block; the origin is written to column 3.
            data[0, 0] = value.XAxis.ToArray()[0];
            data[1, 0] = value.XAxis.ToArray()[1];
            data[2, 0] = value.XAxis.ToArray()[2];
            data[0, 1] = value.YAxis.ToArray()[0];
            data[1, 1] = value.YAxis.ToArray()[1];
            data[2, 1] = value.YAxis.ToArray()[2];
            data[0, 2] = value.ZAxis.ToArray()[0];
            data[1, 2] = value.ZAxis.ToArray()[1];
            data[2, 2] = value.ZAxis.ToArray()[2];
            data[0, 3] = value.Origin.ToArray()[0];
            data[1, 3] = value.Origin.ToArray()[1];
            data[2, 3] = value.Origin.ToArray()[2];
            data[3, 3] = 1.0;
        }



        /// <summary>
        /// All 16 entries are compared pairwise with DoubleComparator.Equals, and the &amp;&amp;
        /// chain stops at the first mismatch; a null argument returns false.
        /// </summary>
        public bool Equals(Matrix3D other)
        {
            if (object.ReferenceEquals(other, null)) return false;

            if (DoubleComparator.Equals(data[0, 0], other.data[0, 0]) &&
                DoubleComparator.Equals(data[1, 0], other.data[1, 0]) &&
                DoubleComparator.Equals(data[2, 0], other.data[2, 0]) &&
                DoubleComparator.Equals(data[3, 0], other.data[3, 0]) &&
                DoubleComparator.Equals(data[0, 1], other.data[0, 1]) &&
                DoubleComparator.Equals(data[1, 1], other.data[1, 1]) &&
                DoubleComparator.Equals(data[2, 1], other.data[2, 1]) &&
                DoubleComparator.Equals(data[3, 1], other.data[3, 1]) &&
                DoubleComparator.Equals(data[0, 2], other.data[0, 2]) &&
                DoubleComparator.Equals(data[1, 2], other.data[1, 2]) &&
                DoubleComparator.Equals(data[2, 2], other.data[2, 2]) &&
                DoubleComparator.Equals(data[3, 2], other.data[3, 2]) &&
                DoubleComparator.Equals(data[0, 3], other.data[0, 3]) &&
                DoubleComparator.Equals(data[1, 3], other.data[1, 3]) &&
                DoubleComparator.Equals(data[2, 3], other.data[2, 3]) &&
                DoubleComparator.Equals(data[3, 3], other.data[3, 3]))
                return true;
            else
                return false;
        }

        public override bool Equals(object obj)
        {
            // A null or non-Matrix3D argument fails the type test and returns false.
            if (obj is Matrix3D)
                return Equals((Matrix3D)obj);
            else
                return false;
        }

        /// <summary>
        /// With one hash for every matrix, hashed collections put all keys in one bucket and fall
        /// back to Equals on each lookup.
        /// </summary>
        public override int GetHashCode()
        {
            // Equals compares within a tolerance, so only a constant hash stays consistent with it.
            return 0;
        }

        /// <summary>
        /// returns a copy of inverted matrix under the assumption
        /// that it is a homogenous transformation matrix
        /// </summary>
        /// <returns>inverted matrix</returns>
        public Matrix3D InvertIfHomogeneous()
        {
            // Assumes the 3×3 block is orthonormal, so its transpose is its inverse. The new
            // translation is -Rᵀ·o, whose row i is the dot product of column i (an axis) with the
            // origin. Example: identity axes with origin (2,3,4) give translation (-2,-3,-4).
            Vector3D x = new Vector3D(data[0, 0], data[1, 0], data[2, 0]);
            Vector3D y = new Vector3D(data[0, 1], data[1, 1], data[2, 1]);
            Vector3D z = new Vector3D(data[0, 2], data[1, 2], data[2, 2]);
            Vector3D o = new Vector3D(data[0, 3], data[1, 3], data[2, 3]);
            // The result starts as the identity, so its bottom row is 0,0,0,1 whatever this
            // matrix's row 3 or Scale holds.
            Matrix3D inv = new Matrix3D();
            // transpose rotation part
            inv.data[0, 0] = this.data[0, 0]; inv.data[1, 1] = this.data[1, 1]; inv.data[2, 2] = this.data[2, 2];
            inv.data[0, 1] = this.data[1, 0]; inv.data[0, 2] = this.data[2, 0];
            inv.data[1, 0] = this.data[0, 1]; inv.data[1, 2] = this.data[2, 1];
            inv.data[2, 0] = this.data[0, 2]; inv.data[2, 1] = this.data[1, 2];
            // fill translation part with rotated negative origin
            inv.data[0, 3] = -1.0 * o.DotProduct(x);
            inv.data[1, 3] = -1.0 * o.DotProduct(y);
            inv.data[2, 3] = -1.0 * o.DotProduct(z);
            return inv;
        }

        /// <summary>
        /// returns a new matrix that is a matrix multiplication of two matrices
        /// </summary>
        /// <param name="matrix">left matrix</param>
        /// <param name="matrix2">right matrix</param>
        /// <returns>new matrix</returns>
        public static Matrix3D Multiply(Matrix3D matrix, Matrix3D matrix2)
        {
            // Order matters: the result applied to a point performs matrix2 first, then matrix.
            return matrix * matrix2;
        }


        /// <summary>
        /// ReferenceEquals is used for the null checks because == here would call this operator
        /// again. Two nulls are equal, and one null is never equal to a matrix.
        /// </summary>
        public static bool operator ==(Matrix3D item1, Matrix3D item2)
        {
            if (!object.ReferenceEquals(item1, null) && !object.ReferenceEquals(item2, null))
            {
                return item1.Equals(item2);
            }
            else if (object.ReferenceEquals(item1, null) && object.ReferenceEquals(item2, null))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool operator !=(Matrix3D item1, Matrix3D item2)
        {
            return !(item1 == item2);
        }


        /// <summary>
        /// matrix multiplication
        /// </summary>
        /// <param name="left">left operand</param>
        /// <param name="right">right operand</param>
        /// <returns>result matrix</returns>
        public static Matrix3D operator *(Matrix3D left, Matrix3D right)
        {
            // Each entry is row r of left times column c of right. The identity that res starts
            // from is fully overwritten, and swapping the operands generally gives a different
            // matrix.
            Matrix3D res = new Matrix3D();
            res.data[0, 0] = left.data[0, 0] * right.data[0, 0] + left.data[0, 1] * right.data[1, 0] + left.data[0, 2] * right.data[2, 0] + left.data[0, 3] * right.data[3, 0];
            res.data[0, 1] = left.data[0, 0] * right.data[0, 1] + left.data[0, 1] * right.data[1, 1] + left.data[0, 2] * right.data[2, 1] + left.data[0, 3] * right.data[3, 1];
            res.data[0, 2] = left.data[0, 0] * right.data[0, 2] + left.data[0, 1] * right.data[1, 2] + left.data[0, 2] * right.data[2, 2] + left.data[0, 3] * right.data[3, 2];
            res.data[0, 3] = left.data[0, 0] * right.data[0, 3] + left.data[0, 1] * right.data[1, 3] + left.data[0, 2] * right.data[2, 3] + left.data[0, 3] * right.data[3, 3];
            res.data[1, 0] = left.data[1, 0] * right.data[0, 0] + left.data[1, 1] * right.data[1, 0] + left.data[1, 2] * right.data[2, 0] + left.data[1, 3] * right.data[3, 0];
            res.data[1, 1] = left.data[1, 0] * right.data[0, 1] + left.data[1, 1] * right.data[1, 1] + left.data[1, 2] * right.data[2, 1] + left.data[1, 3] * right.data[3, 1];
            res.data[1, 2] = left.data[1, 0] * right.data[0, 2] + left.data[1, 1] * right.data[1, 2] + left.data[1, 2] * right.data[2, 2] + left.data[1, 3] * right.data[3, 2];
            res.data[1, 3] = left.data[1, 0] * right.data[0, 3] + left.data[1, 1] * right.data[1, 3] + left.data[1, 2] * right.data[2, 3] + left.data[1, 3] * right.data[3, 3];
            res.data[2, 0] = left.data[2, 0] * right.data[0, 0] + left.data[2, 1] * right.data[1, 0] + left.data[2, 2] * right.data[2, 0] + left.data[2, 3] * right.data[3, 0];
            res.data[2, 1] = left.data[2, 0] * right.data[0, 1] + left.data[2, 1] * right.data[1, 1] + left.data[2, 2] * right.data[2, 1] + left.data[2, 3] * right.data[3, 1];
            res.data[2, 2] = left.data[2, 0] * right.data[0, 2] + left.data[2, 1] * right.data[1, 2] + left.data[2, 2] * right.data[2, 2] + left.data[2, 3] * right.data[3, 2];
            res.data[2, 3] = left.data[2, 0] * right.data[0, 3] + left.data[2, 1] * right.data[1, 3] + left.data[2, 2] * right.data[2, 3] + left.data[2, 3] * right.data[3, 3];
            res.data[3, 0] = left.data[3, 0] * right.data[0, 0] + left.data[3, 1] * right.data[1, 0] + left.data[3, 2] * right.data[2, 0] + left.data[3, 3] * right.data[3, 0];
            res.data[3, 1] = left.data[3, 0] * right.data[0, 1] + left.data[3, 1] * right.data[1, 1] + left.data[3, 2] * right.data[2, 1] + left.data[3, 3] * right.data[3, 1];
            res.data[3, 2] = left.data[3, 0] * right.data[0, 2] + left.data[3, 1] * right.data[1, 2] + left.data[3, 2] * right.data[2, 2] + left.data[3, 3] * right.data[3, 2];
            res.data[3, 3] = left.data[3, 0] * right.data[0, 3] + left.data[3, 1] * right.data[1, 3] + left.data[3, 2] * right.data[2, 3] + left.data[3, 3] * right.data[3, 3];
            return res;
        }


        /// <summary>
        /// transforms 2D vector by this matrix and returns transformed 3D point
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Melmedex.ACT.Core.Math.Point3D Transform(Melmedex.ACT.Core.Math.Point2D point)
        {
            // The 2D point is treated as having Z = 0, so column 2 is skipped. k is the
            // homogeneous divisor: with bottom row 0,0,0,1 it equals 1, and if Scale is set to 2
            // every coordinate is halved. If k is 0, the double division yields infinities or NaN
            // rather than throwing.
            double k = this.data[3, 0] * point.X + this.data[3, 1] * point.Y + this.data[3, 3];
            return new Point3D((data[0, 0] * point.X + data[0, 1] * point.Y + data[0, 3]) / k,
                (data[1, 0] * point.X + data[1, 1] * point.Y + data[1, 3]) / k,
                (data[2, 0] * point.X + data[2, 1] * point.Y + data[2, 3]) / k);
        }


        /// <summary>
        /// transforms 3D vector by matrix and returns 3D point
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Melmedex.ACT.Core.Math.Point3D Transform(Melmedex.ACT.Core.Math.Point3D point)
        {
            // Same homogeneous mapping as the 2D overload, with column 2 weighted by Z; row 3
            // supplies k.
            double k = this.data[3, 0] * point.X + this.data[3, 1] * point.Y + this.data[3, 2] * point.Z + this.data[3, 3];
            return new Point3D((data[0, 0] * point.X + data[0, 1] * point.Y + data[0, 2] * point.Z + data[0, 3]) / k,
                (data[1, 0] * point.X + data[1, 1] * point.Y + data[1, 2] * point.Z + data[1, 3]) / k,
                (data[2, 0] * point.X + data[2, 1] * point.Y + data[2, 2] * point.Z + data[2, 3]) / k);
        }




        /// <summary>
        /// transforms 3D vector and returns 3D vector
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public Melmedex.ACT.Math.Vector3D Transform(Melmedex.ACT.Math.Vector3D vector)
        {
            // The translation column is omitted, so directions are rotated but not shifted.
            // Example: translation (5,0,0) maps vector (1,0,0) to (1,0,0). k still includes
            // data[3,3], so a Scale other than 1 divides the result.
            double k = this.data[3, 0] * vector.X + this.data[3, 1] * vector.Y + this.data[3, 2] * vector.Z + this.data[3, 3];
            return new Melmedex.ACT.Math.Vector3D((data[0, 0] * vector.X + data[0, 1] * vector.Y + data[0, 2] * vector.Z) / k,
                (data[1, 0] * vector.X + data[1, 1] * vector.Y + data[1, 2] * vector.Z) / k,
                (data[2, 0] * vector.X + data[2, 1] * vector.Y + data[2, 2] * vector.Z) / k);
        }

        /// <summary>
        /// Only the upper-left 3×3 block is swapped in place, and the translation column and row 3
        /// stay put. With zero translation and an orthonormal block, this inverts the rotation.
        /// </summary>
        public void Transpose()
        {
            double temp;
            temp = data[0, 1];
            data[0, 1] = data[1, 0];
            data[1, 0] = temp;
            temp = data[0, 2];
            data[0, 2] = data[2, 0];
            data[2, 0] = temp;
            temp = data[1, 2];
            data[1, 2] = data[2, 1];
            data[2, 1] = temp;
        }
        /// <summary>
        /// Read-only access to one entry; indices outside 0–3 raise the array's
        /// IndexOutOfRangeException.
        /// </summary>
        internal double this[int row, int column]
        {
            get
            {
                return data[row, column];
            }
        }

        /// <summary>
        /// scale element of matrix is multiplied by vector for
        /// homogenous transformation
        /// </summary>
        public double Scale
        {
            get
            {
                // data[3,3] is the constant term of k in every Transform overload.
                return data[3, 3];
            }
            set
            {
                // Changing this rescales every later Transform result. Example: 4 with a bottom
                // row otherwise zero divides each coordinate by 4.
                data[3, 3] = value;
            }
        }

        public Vector3D Translation
        {
            get
            {
                // A new vector is built from column 3 on each call, so changing the returned
                // vector does not alter the matrix.
                return new Vector3D(data[0, 3], data[1, 3], data[2, 3]);
            }
            set
            {
                // Overwrites only the first three rows of column 3, leaving the axes and Scale
                // unchanged.
                data[0, 3] = value.X;
                data[1, 3] = value.Y;
                data[2, 3] = value.Z;
            }
        }
    }
}
