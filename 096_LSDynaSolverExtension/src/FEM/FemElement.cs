/*
 * Empty abstract layer over DatabaseEntity that ElementSolid derives from.
 */
namespace LSDynaSolverExtension.FEM
{
    public abstract class FemElement : DatabaseEntity
    {

    }

}
