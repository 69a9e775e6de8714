using Melmedex.EngineeringData.Material;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Delegate to create a material LS DYNA key word.
    /// </summary>
    /// <param name="material">The Melmedex Engineering Data material.</param>
    /// <returns>The material LS DYNA KEY WORD.</returns>
    public delegate IMaterialKeyWord MaterialDelegate(IMaterial material);
}
