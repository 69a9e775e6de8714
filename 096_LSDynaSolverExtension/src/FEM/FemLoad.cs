/*
 * Empty abstract base for the load keyword classes, built on DatabaseEntity.
 */
namespace LSDynaSolverExtension.FEM
{
    public abstract class FemLoad : DatabaseEntity
    {

    }

}
