namespace Melmedex.Simulation.Core.DataModel
{
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Values for the common entity property names used for domain entity SimulationConnection.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SimulationConnectionEntityProperties
    {
        /// <summary>
        /// The SimulationConnection.Caption entity property name.
        /// </summary>
        public const string Caption = "Caption";
        
        /// <summary>
        /// The SimulationConnection.EventIdToDataReferenceMap entity property name.
        /// </summary>
        public const string EventIdToDataReferenceMap = "EventIdToDataReferenceMap";
        
        /// <summary>
        /// The SimulationConnection.DSIdToDataReferenceMap entity property name.
        /// </summary>
        public const string DSIdToDataReferenceMap = "DSIdToDataReferenceMap";
        
        /// <summary>
        /// The SimulationConnection.Attributes entity property name.
        /// </summary>
        public const string Attributes = "Attributes";
    }
}
