/*
 * Empty abstract base that places the boundary keyword classes under DatabaseEntity.
 */
namespace LSDynaSolverExtension.FEM
{
    public abstract class Boundary : DatabaseEntity
    {
    }
}
