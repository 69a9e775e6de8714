/*
 * Holds the string names under which the external load and external model data entities are
 * exposed. The class is internal, so only this assembly uses them. The two groups run in parallel:
 * each has names for its system type, its data, file data, file data property, setup, supporting
 * file data, tree tag type and file data output.
 */
namespace Melmedex.ExternalLoad.Common.DataModel
{
    internal static class ExposedDataEntities
    {
        // External Load Data Entity Names
        public const string ExternalLoadSystemType = "ExternalLoadSystemType";
        public const string ExternalLoadData = "ExternalLoadData";
        public const string ExternalLoadFileData = "ExternalLoadFileData";
        public const string ExternalLoadFileDataProperty = "ExternalLoadFileDataProperty";
        public const string ExternalLoadColumnData = "ExternalLoadColumnData";
        public const string ExternalLoadTreeTagType = "ExternalLoadTreeTagType";
        public const string ExternalLoadSupportingFileData = "ExternalLoadSupportingFileData";
        public const string ExternalLoadFileDataOutput = "ExternalLoadFileDataOutput";
        public const string ExternalDataSetup = "ExternalDataSetup";
        public const string ExternalDataTraceSetup = "ExternalDataTraceSetup";
        /// <summary>
        /// The value ends in Provider but the constant's name does not, so look entities up through
        /// this constant, not through a string built from the name.
        /// </summary>
        public const string ExternalDataCdbOutput = "ExternalDataCdbOutputProvider";

        // External Model Data Entity Names
        public const string ExternalModelSystemType = "ExternalLoadSystemType";
        public const string ExternalModelData = "ExternalModelData";
        public const string ExternalModelFileData = "ExternalModelFileData";
        public const string ExternalModelFileDataProperty = "ExternalModelFileDataProperty";
        public const string ExternalModelSetup = "ExternalModelSetup";
        public const string ExternalModelSupportingFileData = "ExternalModelSupportingFileData";
        public const string ExternalModelTreeTagType = "ExternalModelTreeTagType";
        public const string ExternalModelFileDataOutput = "ExternalModelFileDataOutput";
    }
}
