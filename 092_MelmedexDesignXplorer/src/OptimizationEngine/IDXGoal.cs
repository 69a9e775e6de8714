namespace Melmedex.DesignXplorer.OptimizationEngine
{
    /// <summary>A goal or constraint of an optimization, as the engine holds it.</summary>
    public interface IDXGoal
    {
    }
}
