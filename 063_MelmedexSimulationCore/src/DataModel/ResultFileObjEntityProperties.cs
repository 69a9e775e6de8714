namespace Melmedex.Simulation.Core.DataModel
{
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Values for the common entity property names used for core info entity ResultFileObj.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ResultFileObjEntityProperties
    {
        /// <summary>
        /// The ResultFileObj.TransferFile entity property name.
        /// </summary>
        public const string TransferFile = "TransferFile";
        
        /// <summary>
        /// The ResultFileObj.AcpRenumberingInformation entity property name.
        /// </summary>
        public const string AcpRenumberingInformation = "AcpRenumberingInformation";
        
        /// <summary>
        /// The ResultFileObj.AuxiliaryFiles entity property name.
        /// </summary>
        public const string AuxiliaryFiles = "AuxiliaryFiles";
        
        /// <summary>
        /// The ResultFileObj.HasNodeMerge entity property name.
        /// </summary>
        public const string HasNodeMerge = "HasNodeMerge";
    }
}
