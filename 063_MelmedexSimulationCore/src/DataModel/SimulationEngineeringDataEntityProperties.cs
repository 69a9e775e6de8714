namespace Melmedex.Simulation.Core.DataModel
{
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Values for the common entity property names used for core info entity SimulationEngineeringData.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SimulationEngineeringDataEntityProperties
    {
        /// <summary>
        /// The SimulationEngineeringData.TransferFiles entity property name.
        /// </summary>
        public const string TransferFiles = "TransferFiles";
        
        /// <summary>
        /// The SimulationEngineeringData.UptoDate entity property name.
        /// </summary>
        public const string UptoDate = "UptoDate";
    }
}
