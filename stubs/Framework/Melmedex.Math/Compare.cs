// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Math
{
    public static partial class Compare
    {
        /// <summary>Equal within a relative tolerance of 1e-10 of the larger magnitude.</summary>
        public static bool EqualRelative(double a, double b)
        {
            double scale = System.Math.Max(System.Math.Abs(a), System.Math.Abs(b));
            return System.Math.Abs(a - b) <= 1e-10 * scale;
        }
    }
}
