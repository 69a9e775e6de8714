/*
 * Holds the shared string identifiers: three colon-qualified container names, three data type
 * names, and names for mesh, case, result-transfer, importable, solution and geometry types.
 */
namespace Melmedex.ForteAddin.Core
{
    internal static class AddinConstants
    {
        /// <summary>
        /// Each container name is the same qualified prefix, a colon, then a distinct suffix.
        /// </summary>
        public const string SetupContainer = "Melmedex.ForteAddin.Addin:ForteSetupContainer";
        public const string SolutionContainer = "Melmedex.ForteAddin.Addin:ForteSolutionContainer";
        public const string SMGContainer = "Melmedex.ForteAddin.Addin:ForteSMGContainer";

        public const string SetupDataTypeString = "ForteSetupData";
        public const string SolutionDataTypeString = "ForteSolutionData";
        public const string SMGTypeString = "ForteSMGData";

        /// <summary>
        /// Being const, these values are copied into each use at compile time.
        /// </summary>
        public const string FluentMeshType = "FluentMesh";
        public const string GeneralMeshType = "SimulationGeneralMesh";
        public const string FluentCaseType = "FluentCase";
        public const string FieldMesh = "SimulationGeneratedMesh";
        public const string FluentResultTransferType = "FluentResultTransfer";
        public const string FluentImportableType = "FluentImportable";
        public const string TGridMeshType = "FluentTGridMesh";
        public const string ForteAddinResultsType = "ForteSolution";
        public const string GeometryType = "Geometry";
    }
}
