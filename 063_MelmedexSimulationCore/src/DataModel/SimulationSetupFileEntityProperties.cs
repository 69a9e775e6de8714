namespace Melmedex.Simulation.Core.DataModel
{
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Values for the common entity property names used for core info entity SimulationSetupFile.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SimulationSetupFileEntityProperties
    {
        /// <summary>
        /// The SimulationSetupFile.TransferFile entity property name.
        /// </summary>
        public const string TransferFile = "TransferFile";
        
        /// <summary>
        /// The SimulationSetupFile.AuxiliaryFiles entity property name.
        /// </summary>
        public const string AuxiliaryFiles = "AuxiliaryFiles";
    }
}
