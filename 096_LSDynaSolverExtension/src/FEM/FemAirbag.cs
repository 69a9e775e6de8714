namespace LSDynaSolverExtension.FEM
{
    /// <summary>
    /// Base class for airbag entities
    /// </summary>
    public abstract class FemAirbag : DatabaseEntity
    {
    }
}
