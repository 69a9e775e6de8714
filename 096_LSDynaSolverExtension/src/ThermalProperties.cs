namespace LSDynaSolverExtension
{
    /// <summary>
    /// Enumeration of the thermal properties.
    /// </summary>
    public enum ThermalProperties
    {
        /// <summary>
        /// HeatCapacity is 0 and ThermalConductivity is 1 by declaration order.
        /// </summary>
        HeatCapacity,
        ThermalConductivity
    }
}
