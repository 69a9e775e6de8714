/*
 * Gathers the string names of geometry import and SpaceClaim-related preferences as constants, so
 * each key is spelled in one place. Every constant's value is identical to its identifier.
 * Changing a value therefore changes the key itself, while renaming an identifier alone leaves the
 * key text as it was. The trailing notes on many lines record the kind of value a key stands for:
 * a toggle, a list or an integer. The class holds no state and no logic; it supplies only the
 * names.
 */
namespace Melmedex.DesignModeler.Core.Preferences
{
    public static class PreferenceNames
    {
        // Import CAD Files
        public const string GeometryImportSolidBodies               = "GeometryImportSolidBodies";  // toggle
        public const string GeometryImportSurfaceBodies             = "GeometryImportSurfaceBodies";    // toggle
        public const string GeometryImportLineBodies                = "GeometryImportLineBodies";   // toggle

        public const string GeometryImportMaterialProperties        = "GeometryImportMaterialProperties"; // toggle

        /// <summary>
        /// Each of these toggles is followed by a list key with the same stem plus Filter, so the
        /// two are kept side by side as one on/off setting and its list.
        /// </summary>
        public const string GeometryImportParameters                = "GeometryImportParameters";                           // toggle
        public const string GeometryImportParametersFilter          = "GeometryImportParametersFilter";                     // list
        public const string GeometryImportCadAttributes             = "GeometryImportCadAttributes";                        // toggle
        public const string GeometryImportCadAttributesFilter       = "GeometryImportCadAttributesFilter";                  // list
        public const string GeometryImportNamedSelections           = "GeometryImportNamedSelections";                      // toggle
        public const string GeometryImportNamedSelectionsFilter     = "GeometryImportNamedSelectionsFilter";                // list

        /// <summary>
        /// The integer restart interval has its own toggle key just above it, so the interval and
        /// its on/off switch stay a separate pair from the other design point options.
        /// </summary>
        public const string GeometryImportDPUpdateOptimizeToggle          = "GeometryImportDPUpdateOptimizeToggle";              // toggle
        public const string GeometryImportDPUpdateInteractiveOption       = "GeometryImportDPUpdateInteractiveOption";           // toggle
        public const string GeometryImportDPUpdateRestartIntervalToggle   = "GeometryImportDPUpdateRestartIntervalToggle";       // toggle
        public const string GeometryImportDPUpdateRestartInterval         = "GeometryImportDPUpdateRestartInterval";             // integer

        public const string GeometryImportCadAssociativity          = "GeometryImportCadAssociativity";                     // toggle
        public const string GeometryImportCoordinateSystems         = "GeometryImportCoordinateSystems";                    // toggle
        public const string GeometryImportCoordinateSystemsFilter   = "GeometryImportCoordinateSystemsFilter";              // list
        public const string GeometryImportWorkPoints                = "GeometryImportWorkPoints";                           // toggle
        
        /// <summary>
        /// These two keys carry no note on their value kind, unlike the toggles around them.
        /// </summary>
        public const string GeometryImportSavePartFile              = "GeometryImportSavePartFile";
        public const string GeometryImportImportUsingInstances      = "GeometryImportImportUsingInstances";

        public const string GeometryImportSmartUpdate               = "GeometryImportSmartUpdate";                        // toggle
        /// <summary>
        /// The compare-parts keys carry no kind note; the DataModel namespace defines
        /// enumComparePartsOnUpdateMethod and enumComparePartsTolerance with matching stems.
        /// </summary>
        public const string GeometryImportComparePartsOnUpdate      = "GeometryImportComparePartsOnUpdate";
        public const string GeometryImportComparePartsTolerance     = "GeometryImportComparePartsTolerance";

        public const string GeometryImportProcessEnclosures         = "GeometryImportProcessEnclosures"; // show enclosures
        public const string GeometryImportMixedResolutionOption     = "GeometryImportMixedResolutionOption";

        /// <summary>
        /// The DataModel enums enumImportWeightclass, enumModeler and enumAnalysisType share their
        /// stems with the weight class, editor and analysis type keys in this group.
        /// </summary>
        public const string GeometryImportWeightclass               = "GeometryImportWeightclass";
        public const string GeometryImportFlattenAssembly           = "GeometryImportFlattenAssembly";
        public const string GeometryPostImportScript                = "GeometryPostImportScript";
        public const string GeometryImportEditor                    = "GeometryImportEditor";
        public const string GeometryImportCadLicensing              = "GeometryImportCadLicensing";
        public const string GeometryImportAnalysisType              = "GeometryImportAnalysisType";
        public const string GeometryImportSpaceClaimExplodeUnsharedComponents = "GeometryImportSpaceClaimExplodeUnsharedComponents";

        // Use SpaceClaim as plugin
        public const string GeometryUseSpaceClaimAsPlugin           = "GeometryUseSpaceClaimAsPlugin";
        
        // Use WB Units/Language in SpaceClaim
        public const string GeometryUseWBUnitsInSpaceClaim          = "GeometryUseWBUnitsInSpaceClaim";
        public const string GeometryUseWBLanguageInSpaceClaim       = "GeometryUseWBLanguageInSpaceClaim";
    }
}
