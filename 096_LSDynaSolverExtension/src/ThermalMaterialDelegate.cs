using Melmedex.EngineeringData.Material;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Delegate for overall thermal material LS DYNA key word creation.
    /// </summary>
    /// <param name="material">The Melmedex Engineering Data Material.</param>
    /// <returns>The thermal material LS DYNA KEY WORD.</returns>
    public delegate IThermalMaterialKeyWord ThermalMaterialDelegate(IMaterial material);
}
