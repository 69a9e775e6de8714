/*
 * Declares an empty abstract node base type derived from DatabaseEntity.
 */
namespace LSDynaSolverExtension.FEM
{
    public abstract class FemNode : DatabaseEntity
    {
    }
}
