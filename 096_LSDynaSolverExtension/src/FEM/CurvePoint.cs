/*
 * Stores one curve point as a settable X and Y pair.
 */
namespace LSDynaSolverExtension.FEM
{
    public class CurvePoint
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
