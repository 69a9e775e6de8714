namespace Melmedex.MultiphysicsCoupling.Wrappers
{
    /// <summary>
    /// Represents Physical (Benchmark) Types for the Mapping Tool in SCBenchmark
    /// </summary>
    public enum LocalMappingVariableType
    {
        /// <summary>
        /// Unknown physics
        /// </summary>
        MappingTransferUnknown = 0,

        /// <summary>
        /// Temperatures
        /// </summary>
        MappingTransferTemperature = 1,

        /// <summary>
        /// Convection Coefficients
        /// </summary>
        MappingTransferConvectionCoefficient = 2,

        /// <summary>
        /// Heat Generation
        /// </summary>
        MappingTransferHeatGeneration = 3,

        /// <summary>
        /// Heat Flux
        /// </summary>
        MappingTransferHeatFlux = 4,

        /// <summary>
        /// Force Density
        /// </summary>
        MappingTransferForceDensity = 5,

        /// <summary>
        /// Pressure
        /// </summary>
        MappingTransferPressure = 6,

        /// <summary>
        /// Displacements
        /// </summary>
        MappingTransferDisplacements = 7,

        /// <summary>
        /// Thickness
        /// </summary>
        MappingTransferThickness = 8,

        /// <summary>
        /// Heat Rate
        /// </summary>
        MappingTransferHeatRate = 9,

        /// <summary>
        /// Force
        /// </summary>
        MappingTransferForce = 10
    }
}
