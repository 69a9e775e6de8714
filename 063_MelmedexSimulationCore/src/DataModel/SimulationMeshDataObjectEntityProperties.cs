namespace Melmedex.Simulation.Core.DataModel
{
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Values for the common entity property names used for domain entity SimulationMeshDataObject.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SimulationMeshDataObjectEntityProperties
    {
        /// <summary>
        /// The SimulationMeshDataObject.Caption entity property name.
        /// </summary>
        public const string Caption = "Caption";
        
        /// <summary>
        /// The SimulationMeshDataObject.MeshId entity property name.
        /// </summary>
        public const string MeshId = "MeshId";
    }
}
