/*
 * Abstract database entity base that carries one protected, settable option string.
 */
namespace LSDynaSolverExtension.FEM
{
    public abstract class FemContact : DatabaseEntity
    {
        protected string Option { set; get; }
    }
}
