// Stand-in of the host framework (see README): floating point comparison, written from its callers.
namespace Melmedex.Math
{
    public static partial class Compare
    {
        public static bool EqualRelative(double a, double b)
        {
            return EqualRelative(a, b, 1e-12);
        }

        /// <summary>True when a and b differ by at most tolerance relative to the larger magnitude (absolute near 0).</summary>
        public static bool EqualRelative(double a, double b, double tolerance)
        {
            if (a == b)
                return true;
            double scale = System.Math.Max(System.Math.Abs(a), System.Math.Abs(b));
            return System.Math.Abs(a - b) <= tolerance * (scale < 1.0 ? 1.0 : scale);
        }
    }
}
