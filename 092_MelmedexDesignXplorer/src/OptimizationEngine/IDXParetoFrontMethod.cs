namespace Melmedex.DesignXplorer.OptimizationEngine
{
    /// <summary>How the engine computes a Pareto front.</summary>
    public interface IDXParetoFrontMethod
    {
    }
}
