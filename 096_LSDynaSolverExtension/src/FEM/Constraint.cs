/*
 * Empty abstract DatabaseEntity subclass that adds no members and serves only as a common base
 * type.
 */
namespace LSDynaSolverExtension.FEM
{
    public abstract class Constraint : DatabaseEntity
    {
    }
}
