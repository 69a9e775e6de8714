namespace Melmedex.Simulation.Core.DataModel
{
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Values for the common entity property names used for core info entity SimulationModelGeneratedMeshDataObject.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SimulationModelGeneratedMeshDataObjectEntityProperties
    {
        /// <summary>
        /// The SimulationModelGeneratedMeshDataObject.VersionNumber entity property name.
        /// </summary>
        public const string VersionNumber = "VersionNumber";
        
        /// <summary>
        /// The SimulationModelGeneratedMeshDataObject.TransferFile entity property name.
        /// </summary>
        public const string TransferFile = "TransferFile";
        
        /// <summary>
        /// The SimulationModelGeneratedMeshDataObject.TransferFiles entity property name.
        /// </summary>
        public const string TransferFiles = "TransferFiles";
        
        /// <summary>
        /// The SimulationModelGeneratedMeshDataObject.UnitSystem entity property name.
        /// </summary>
        public const string UnitSystem = "UnitSystem";
        
        /// <summary>
        /// The SimulationModelGeneratedMeshDataObject.AllowMeshing entity property name.
        /// </summary>
        public const string AllowMeshing = "AllowMeshing";
        
        /// <summary>
        /// The SimulationModelGeneratedMeshDataObject.UptoDate entity property name.
        /// </summary>
        public const string UptoDate = "UptoDate";
    }
}
