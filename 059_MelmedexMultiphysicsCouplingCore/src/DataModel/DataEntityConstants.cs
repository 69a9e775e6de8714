#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.DataModel
{
    using Melmedex.Core.DataModel;
    using System.CodeDom.Compiler;
    
    internal static class DataContainerTypes
    {
        /// <summary>
        /// Each specific container name is the base name plus a colon and a suffix. Both are
        /// written out in full rather than built from the base, so a change to the base must be
        /// repeated here.
        /// </summary>
        internal const string CouplingSolutionContainerType = "Melmedex.MultiphysicsCoupling.Core.Addin:Solution";
        internal const string CouplingSetupContainerType    = "Melmedex.MultiphysicsCoupling.Core.Addin:Setup";
        
        internal const string BaseMultiphysicsCouplingContainerType = "Melmedex.MultiphysicsCoupling.Core.Addin";
    }
    
    internal static class ExposedDataEntities
    {
        /// <summary>
        /// Code that looks these up uses the string values, not the member names. FileMonitorType's
        /// value keeps its Type suffix, unlike the other values in this group.
        /// </summary>
        public const string AnalysisSettingsType                       = "AnalysisSettings";
        public const string FileMonitorType                            = "FileMonitorType";
        public const string DataTransferType                           = "DataTransfer";
        public const string DataTransferSettingsType                   = "DataTransferSettings";
        public const string MappingSettingsType                        = "MappingSettings";
        public const string SolutionComponentPropertiesType            = "SolutionComponentProperties";
        public const string SequenceControlType                        = "SequenceControl";
        public const string DebugOutputControlsType                    = "DebugOutputControls";
        public const string ChartVariableType                          = "ChartVariable";
        public const string ConvergenceChartType                       = "ConvergenceChart";
        public const string ExpertSettingsType                         = "ExpertSettings";
        public const string IntermediateResultFilesOutputControlsType  = "IntermediateResultFilesOutputControls";
        public const string SolutionInformationEntityType              = "SolutionInformation";
        public const string AxisContinuous                             = "AxisContinuous";
    }
    
    internal static class InternalDataEntities
    {
        internal const string CouplingSetupProvider                     = "CouplingSetupProvider";
        /// <summary>
        /// The value starts with a Coupling prefix that the member name does not have.
        /// </summary>
        internal const string PartcipantConnectionsDataObject           = "CouplingPartcipantConnectionsDataObject";
        internal const string CouplingSetupTransferData                 = "CouplingSetupTransferData";
        internal const string CouplingConnectionsDataObject             = "CouplingConnectionsDataObject";
        internal const string SolutionConnectionsDataObject             = "SolutionConnectionsDataObject";
    }
}
#pragma warning restore 1591
