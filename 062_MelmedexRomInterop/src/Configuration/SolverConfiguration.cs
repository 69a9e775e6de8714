namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Base of the configurations that a solver fills.
    /// </summary>
    public abstract class SolverConfiguration : Configuration
    {
        protected SolverConfiguration(nint ptr) : base(ptr)
        {
        }
    }
}
