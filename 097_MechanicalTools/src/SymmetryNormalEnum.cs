/*
 * Axes a symmetry normal can follow; X, Y and Z alias XAxis, YAxis and ZAxis (0 to 2).
 */
namespace MechanicalTools
{
    public enum SymmetryNormalEnum
    {
        XAxis,
        YAxis,
        ZAxis,
        X = XAxis,
        Y = YAxis,
        Z = ZAxis,
    }
}
