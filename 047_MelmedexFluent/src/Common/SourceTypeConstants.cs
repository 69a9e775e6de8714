namespace Melmedex.Fluent.Common
{
    /// <summary>
    /// Type names used as keys for sources and upstream data.
    /// </summary>
    public class SourceTypeConstants
    {
        //import methods for the dialog
        public const string GeometryType = "Geometry";
        public const string FluentMeshType = "FluentMesh";
        /// <summary>
        /// Its value differs from FluentMeshType even though the note calls them the same.
        /// </summary>
        public const string GeneralMeshType = "SimulationGeneralMesh"; // For the time being the same as FluentMeshType
        public const string FluentCaseType = "FluentCase";
        public const string FluentResultTransferType = "FluentResultTransfer";
        public const string FluentSetupType = "FluentSetup";
        public const string FluentImportableType = "FluentImportable";
        public const string TGridMeshType = "FluentTGridMesh";
        /// <summary>
        /// UpdateUpstreamConnection treats this as FluentMeshType when matching accepted types.
        /// </summary>
        public const string FieldMesh = "SimulationGeneratedMesh";
        /// <summary>
        /// Name of the data type for heat-loss data; RemoveBrokenUpstreamObjectRefs separately
        /// skips references named "PrirezaHeatLossProvider".
        /// </summary>
        public const string PrirezaHeatLossData = "PrirezaHeatLossDataObject";
        
        public const string AIMFluentMeshOutputProvider = "AIMFluentMeshOutputProvider";
        public const string AIMFluentPartMeshOutputProvider = "AIMFluentPartMeshOutputProvider";
        public const string AIMFluentPartMeshFileOutputProvider = "AIMFluentPartMeshFileOutputProvider";
        public const string AIMPhysicsDefinitionProvider = "AIMFluentPhysicsDefinitionOutputProvider";
        public const string FluentResultsType = "FluentSolution";
    }


}
