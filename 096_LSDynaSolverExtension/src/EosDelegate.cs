using Melmedex.EngineeringData.Material;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Delegate to create equations fo state.
    /// </summary>
    /// <param name="material">Melmedex Engineering Data Material.</param>
    /// <returns>The state equation Key word.</returns>
    public delegate IEosKeyWord EosDelegate(IMaterial material);
}
