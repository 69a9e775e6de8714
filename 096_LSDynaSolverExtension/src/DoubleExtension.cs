/*
 * Cuts a double to a given count of significant digits by truncating toward zero, so 1234.5 with 2
 * digits gives 1200.
 */
using System;

namespace LSDynaSolverExtension
{
    public static class DoubleExtension
    {
        public static double RoundToSignificantDigits(this double d, int digits)
        {
            if (d == 0)
                return 0;

            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(d))) + 1 - digits);
            return scale * Math.Truncate(d / scale);
        }
    }

    
}
