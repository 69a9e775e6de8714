namespace Melmedex.VistaTF.DataModel.Data
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Units;
    
    
    /// <summary>
    /// This class defines the properties for the SolutionEntity
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SolutionEntityProperties
    {
        
        #region Public Properties
    
        public const string SetupDataConnectionRef = "SetupDataConnectionRef";
        
        public const string SetupDataConnectionKey = "SetupDataConnectionKey";
        
        public const string RestartDataConnectionRef = "RestartDataConnectionRef";
        
        public const string RestartDataConnectionKey = "RestartDataConnectionKey";
        
        public const string DownstreamConnectionKeys = "DownstreamConnectionKeys";
        
        public const string ResultsFile = "ResultsFile";
        
        public const string RestartFile = "RestartFile";
        #endregion
    }
}
