using System;

/// <summary>
/// Compares doubles with an absolute tolerance near zero and a relative tolerance elsewhere.
/// </summary>
public struct DoubleComparator
{
    static double tolerance = 1.0e-15;
    static double relativeTolerance = 1.0e-14;

    /// <summary>
    /// Returns true if both values are NaN or if abs(d1-d2) is not larger than the absolute tolerance
    /// </summary>
    static bool ZeroEquals(double d1, double d2)
    {
        // double.NaN.Equals(double.NaN) is true, unlike ==, so two NaNs count as equal here.
        return
            ((d1.Equals(double.NaN)) && (d2.Equals(double.NaN)))
            || ((Math.Abs(d1 - d2) <= tolerance));
    }

    /// <summary>
    /// Compares values with given tolerance. if abs(d1-d2) is smaller than the tolerance, algorithm returns true otherwise false
    /// </summary>
    /// <param name="tol">Tolerance to compare</param>
    public static bool Equals(double d1, double d2, double tol)
    {
        return Math.Abs(d1 - d2) <= tol;
    }

    /// <summary>
    /// Compares values either using absolute tolerance or relative tolerance  
    /// </summary>
    public static bool Equals(double d1, double d2)
    {
        if (d1 == d2) return true;

        // A relative test fails when either value is zero, so these cases fall back to the
        // absolute tolerance of 1e-15.
        if ((Math.Abs(d1) <= double.Epsilon) || (Math.Abs(d2) <= double.Epsilon))
        {
            return ZeroEquals(d1, d2);
        }
        else
        {
            // Divides by the larger magnitude, so the test is symmetric. Example: 1.0 and
            // 1.0+1e-15 differ by a relative 1e-15, which is within 1e-14.
            if (Math.Abs(d2) > Math.Abs(d1))
            {
                return Math.Abs((d1 - d2) / d2) <= relativeTolerance;
            }
            else
            {
                return Math.Abs((d1 - d2) / d1) <= relativeTolerance;
            }
        }
    }

    /// <summary>
    /// Subtracts values, returns 0 if they are equal within tolerance
    /// </summary>
    public static double Subtract(double d1, double d2)
    {
        if (Equals(d1, d2)) return 0.0;
        return d1 - d2;
    }

    /// <summary>
    /// Sums values, returns 0 if the sum is zero within tolerance
    /// </summary>
    public static double Add(double d1, double d2)
    {
        if (Equals(0.0, (d1 + d2))) return 0.0;
        return d1 + d2;
    }
}
