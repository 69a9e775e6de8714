#pragma warning disable 1591

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    /// Defines properties keys for the entity Setup
    /// that are generated from the JSON metadata
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SetupEntityProperties
    {
        public const string GeometryDataConnections = "GeometryDataConnections"; // System.Object
        public const string ConditionsDataConnections = "ConditionsDataConnections"; // System.Object
        public const string DownstreamConnectionKeys = "DownstreamConnectionKeys"; // System.Object
        public const string ImportFilename = "ImportFilename"; // System.String
        public const string GeoFilename = "GeoFilename"; // System.String
        public const string ControlFilename = "ControlFilename"; // System.String
        public const string AeroFilename = "AeroFilename"; // System.String
        public const string CorrelationsFilename = "CorrelationsFilename"; // System.String
        public const string RealGasFilename = "RealGasFilename"; // System.String
        public const string UnknownMachineType = "UnknownMachineType"; // System.String
    }
}
