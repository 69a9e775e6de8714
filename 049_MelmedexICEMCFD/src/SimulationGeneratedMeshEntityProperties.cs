namespace Melmedex.ICEMCFD
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Properties for Melmedex.Core.SimulationGeneratedMeshEntity entity type.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SimulationGeneratedMeshEntityProperties
    {
        /// <summary>
        /// TransferFile property of SimulationGeneratedMeshEntity.
        /// </summary>
        public const string TransferFile = "TransferFile";

        /// <summary>
        /// Connections property of SimulationGeneratedMeshEntity.
        /// </summary>
        public const string Connections = "Connections";
    }
}
