/*
 * Holds string constants that name the data model's entity types, properties and parameter entity
 * type; each value is the same text as its constant's name.
 */
namespace Melmedex.DesignModeler.Core.DataModel
{
    /// <summary>
    /// Names of the data model's entity types.
    /// </summary>
    public static class DataModelObjectNames
    {
        /// <summary>
        /// Same text as the data name that GetGeometryFile and the status query pass to
        /// GetDataReferenceFromContainer.
        /// </summary>
        public const string Geometry = "Geometry";
        public const string System = "System";
        public const string DisplayText = "DisplayText";
    }

    /// <summary>
    /// Names of the data model's properties and of the parameter entity type.
    /// </summary>
    public static class DataModelStrings
    {
        public const string AreParametersOutOfDate = "AreParametersOutOfDate";
        public const string ContainsContainers = "ContainsContainers";
        /// <summary>
        /// Same key that GetGeometryFile reads for the cell's file path.
        /// </summary>
        public const string GeometryFilePath = "GeometryFilePath";
        public const string IsGeneratingModel = "IsGeneratingModel";
        /// <summary>
        /// Same key that GetGeometryFile checks before saving a running editor's model.
        /// </summary>
        public const string IsRunning = "IsRunning";
        public const string IsSpaceClaimGeometry = "IsSpaceClaimGeometry";
        public const string Location = "Location";
        public const string ObjectState = "ObjectState";
        public const string ParameterAdapter = "ParameterAdapter";
        public const string RegisteredExternalFilesInfo = "RegisteredExternalFilesInfo";
        public const string TransferFile = "TransferFile";
        public const string Value = "Value";
    }
}
