/*
 * Labels for external load data: three coordinate axes, then quantities such as temperature,
 * pressure, force, stress and strain. Multi-word values contain spaces, for example "Heat Transfer
 * Coefficient", so a match must use the spaced text rather than the constant name.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class ExternalLoadDataTypes
    {
        public const string Xcoordinate = "X Coordinate";
        public const string Ycoordinate = "Y Coordinate";
        public const string Zcoordinate = "Z Coordinate";
        public const string Temperature = "Temperature";
        public const string Pressure = "Pressure";
        public const string HeatTransferCoefficient = "Heat Transfer Coefficient";
        public const string Displacement = "Displacement";
        public const string Thickness = "Thickness";
        public const string HeatFlux = "Heat Flux";
        public const string HeatGeneration = "Heat Generation";
        public const string HeatRate = "Heat Rate";
        public const string Force = "Force";
        public const string Velocity = "Velocity";
        public const string Stress = "Stress";
        public const string Strain = "Strain";
        public const string BodyForceDensity = "Body Force Density";
    }
}
