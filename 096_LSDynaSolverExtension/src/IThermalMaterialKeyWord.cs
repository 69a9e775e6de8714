using Melmedex.EngineeringData.Material;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Thermal material LS DYNA key word.
    /// </summary>
    public interface IThermalMaterialKeyWord : IKeyWord
    {
        /// <summary>
        /// Gets the deviatorique component behavior.
        /// </summary>
        string DeviatoriqueBehavior { get; }

        /// <summary>
        /// Indicates the thermal material exhibits temperature dependancy.
        /// </summary>
        bool HasTemperatureDependency { get; }

        /// <summary>
        /// Assigns a curve Id.
        /// </summary>
        /// <param name="id">The curve Id.</param>
        void SetCurveId(int id);

        /// <summary>
        /// Creates a new thermal material LS DYNA KEY WORD.
        /// </summary>
        /// <param name="material">The Engineering Data material.</param>
        /// <returns>A new thermal LS DYNA key word.</returns>
        IThermalMaterialKeyWord Create(IMaterial material);
    }
}
