namespace Melmedex.VistaTF.DataModel.Data
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Windows;
    using Melmedex.Core.Units;
    using Melmedex.Core.Data.Transactions;
    using Melmedex.Core.Data.UI;
    using Melmedex.Core.Data.DataModel;
    using Melmedex.Core.Data.Monitorables;
    using Melmedex.Core.Skinning;
    using Melmedex.Core.Math;
    using DataModel = Melmedex.Core.Data.DataModel;
    
    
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
