/*
 * Abstract base for hourglass entities; adds nothing beyond DatabaseEntity.
 */
namespace LSDynaSolverExtension.FEM
{
    /// <summary>
    /// Hourglass properties
    /// </summary>
    public abstract class FemHourglass : DatabaseEntity
    {
        protected FemHourglass()
        {
        }
    }
}
