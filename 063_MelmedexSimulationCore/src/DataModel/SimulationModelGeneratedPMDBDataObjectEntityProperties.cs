namespace Melmedex.Simulation.Core.DataModel
{
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Values for the common entity property names used for core info entity SimulationModelGeneratedPMDBDataObject.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SimulationModelGeneratedPMDBDataObjectEntityProperties
    {
        /// <summary>
        /// The SimulationModelGeneratedPMDBDataObject.VersionNumber entity property name.
        /// </summary>
        public const string VersionNumber = "VersionNumber";
        
        /// <summary>
        /// The SimulationModelGeneratedPMDBDataObject.TransferFile entity property name.
        /// </summary>
        public const string TransferFile = "TransferFile";
    }
}
