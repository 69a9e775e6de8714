/*
 * Builds the geometry import preference tree. The static Define makes a one-off instance around a
 * PreferenceSystemCreator, and the private Define then works top to bottom, adding one branch
 * category, five child categories and their preferences. Each typed helper fills a spec object
 * (boolean, integer, real, string, file path or option) with its default and limits. It then hands
 * the spec to the creator's AddPreference, along with either a plain string array of context data
 * or a VisibilityContext built from Context conditions. Preferences refer to each other only by
 * name strings, and here each controlling preference is added before any entry whose context names
 * it.
 */
using Melmedex.Core.Preference;
using Melmedex.Core.DataSpecs;
using System;
using Melmedex.Core.Locale;

namespace Melmedex.DesignModeler.Core.Preferences
{
    /// <summary>
    /// Programmatically defines the DesignModeler Preference System
    /// </summary>
    internal class PreferenceDefinition
    {
        /// <summary>
        /// Public constant, so assemblies that reference it copy the value at compile time;
        /// changing it means rebuilding those callers as well.
        /// </summary>
        public const String PreferenceSystemName = "DMPreferences";
        /// <summary>
        /// Set once by the constructor and read by every helper below, so all categories and
        /// preferences in this definition go through this one creator.
        /// </summary>
        private PreferenceSystemCreator _creator;

        /// <summary>
        /// Private, so the only way in is the static Define, which builds an instance and uses it
        /// in one call.
        /// </summary>
        private PreferenceDefinition(PreferenceSystemCreator creator)
        {
            // Stored as given; nothing here checks for null, so a null creator fails at the first
            // AddCategory call.
            _creator = creator;
        }
        /// <summary>
        /// The instance is not kept after the call, so calling this twice asks the same creator to
        /// add every category and preference a second time.
        /// </summary>
        public static void Define(PreferenceSystemCreator creator)
        {
            // A short-lived instance exists only so the helpers can reach the creator through the
            // field instead of taking it as a parameter.
            PreferenceDefinition psd = new PreferenceDefinition(creator);

            // Runs the whole tree definition in one pass; its order is the order in which
            // categories and preferences reach the creator.
            psd.Define();
        }

        /// <summary>
        /// Defines the technique preference system
        /// Preferences are created in the same order they appear in the tree.
        /// </summary>
        private void Define()
        {
            #region Geometry Import Preferences

            // Null as the parent puts this category at the top level; every later AddCategory call
            // in this method names it as the parent.
            PreferenceCategoryEntity geomImportBranchCategory =
                _creator.AddCategory(null, "GeometryImport", Message.MarkAsTranslatable("Geometry Import"));

            // No preference in this method is added to this category directly; only child
            // categories hang from it.
            geomImportBranchCategory.IsBranch = true;
            geomImportBranchCategory.Columns = 2;   // select two columns, for side-by-side arrangement of children categories

            #region General Options

            // geomImportGeneralCategory is reassigned for each later child category, so every
            // preference call goes to whichever category was assigned last before it.
            PreferenceCategoryEntity geomImportGeneralCategory =
                _creator.AddCategory(geomImportBranchCategory, "GeometryGeneralPreferences",
                                     Message.MarkAsTranslatable("General Options"));

            // Geometry editor preference. Default is SpaceClaim.
            CreatePreferenceOption(geomImportGeneralCategory, "GeometryImportEditor",
                                     Message.MarkAsTranslatable("Preferred Geometry Editor"),
                                     new string[] { "DesignModeler", "SpaceClaim", },
                                     new string[] { Message.MarkAsTranslatable("DesignModeler"),
                                                    Message.MarkAsTranslatable("SpaceClaim Direct Modeler") },
                                     1, // index of default option, zero-based
                                     new String[] { null, "PLATFORM", "Win32", "Win64" });
            
            // add license holding policy
            CreatePreferenceOption(geomImportGeneralCategory, "GeometryImportCadLicensing",
                                     Message.MarkAsTranslatable("CAD Licensing"),
                                     new string[] { "Hold", "Release" },
                                     new string[] { Message.MarkAsTranslatable("Hold"), Message.MarkAsTranslatable("Release") },
                                     1, null);

            // Moves the target to a new child category. Unlike the other AddCategory calls, this
            // one also passes a context array, the same one passed to the editor option above.
            geomImportGeneralCategory = _creator.AddCategory(geomImportBranchCategory, "GeometrySpaceClaimPreferences",
                                 Message.MarkAsTranslatable("SpaceClaim Preferences"),
                                 new String[] { null, "PLATFORM", "Win32", "Win64" });

            // Preference corresponding to automatically exploding unshared components in SpaceClaim
            // Options: True, False.
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportSpaceClaimExplodeUnsharedComponents",
                                    Message.MarkAsTranslatable("Decompose Unshared Components"),
                                    true, 
                                    new String[] { null, "GeometryImportSpaceClaimExplodeUnsharedComponents", "False" });

            // Added before NoLength is built, because that context refers to this preference by
            // its name string. The name here and the one in Context.ByBoolean must stay identical,
            // and the two CreatePreferenceBoolean2 calls below depend on it.
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryUseSpaceClaimAsPlugin",
                                    Message.MarkAsTranslatable("Use SpaceClaim Direct Modeler as an External CAD"),
                                    false, 
                                    null);


            /* The preferences below, to change units and language according to Workbench, are only applicable
             * when SpaceClaim is used as an external CAD, and NOT through our plugin. */
            VisibilityContext NoLength = VisibilityContext.DefineApplicability(
                Context.ByBoolean("GeometryUseSpaceClaimAsPlugin", false));

            // Preference corresponding to using the Workbench Project units when importing geometry into the 
            // SpaceClaim editor. 
            CreatePreferenceBoolean2(geomImportGeneralCategory, "GeometryUseWBUnitsInSpaceClaim",
                                    Message.MarkAsTranslatable("Use Workbench Project Units for Length and Angle"),
                                    false,
                                    NoLength);

            // Preference corresponding to using the Workbench display language when importing geometry into the 
            // SpaceClaim editor. 
            CreatePreferenceBoolean2(geomImportGeneralCategory, "GeometryUseWBLanguageInSpaceClaim",
                                    Message.MarkAsTranslatable("Use Workbench Language Settings"),
                                    true,
                                    NoLength);

            #endregion

            #region Design Point Specific Options

            // Reassigned to the design point category. The four preferences that follow form a
            // chain: each later setting refers by name to one or two of the earlier ones.
            geomImportGeneralCategory =
                _creator.AddCategory(geomImportBranchCategory, "GeometryImportDPSpecificOptions",
                                     Message.MarkAsTranslatable("Design Point Specific"));

            // Index 0 selects the key "Default". The first array holds the stored keys, and the
            // second holds display labels in the same order.
            CreatePreferenceOption(geomImportGeneralCategory, "GeometryImportDPUpdateInteractiveOption",
                                         Message.MarkAsTranslatable("Geometry editor behavior during update"),
                                         new string[] { "Default", "Interactive", "Batch" },
                                         new string[] { Message.MarkAsTranslatable("Default"),
                                                        Message.MarkAsTranslatable("Run interactively"),
                                                        Message.MarkAsTranslatable("Run in batch mode") },
                                         0, null);
            // Restart geometry editor preferences
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportDPUpdateOptimizeToggle",
                                    Message.MarkAsTranslatable("Keep the geometry editor running for optimized design point updates"), false, null);
            // Its context array names the optimize toggle added just above, followed by the value
            // "True", which ties this toggle to that one.
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportDPUpdateRestartIntervalToggle",
                        Message.MarkAsTranslatable("Periodically restart the geometry editor"), false,
                        new[] {"GeometryImportDPUpdateOptimizeToggle", "True"});
            // Context.And joins two boolean conditions, so this context holds only while both the
            // restart toggle and the optimize toggle are true; turning off either one turns off
            // the condition for the interval below.
            VisibilityContext restartEditorEnabled = VisibilityContext.DefineApplicability(
                Context.And(Context.ByBoolean("GeometryImportDPUpdateRestartIntervalToggle", true),
                Context.ByBoolean("GeometryImportDPUpdateOptimizeToggle", true)));
            // Minimum and default are both 0 and no maximum is given. It uses the
            // VisibilityContext form, unlike the string-array context of the toggle above it.
            CreatePreferenceInteger(geomImportGeneralCategory, "GeometryImportDPUpdateRestartInterval",
                                    Message.MarkAsTranslatable("Number of design points to update before restarting the geometry editor"), 
                                    0, 0, restartEditorEnabled);

            #endregion

            #region Basic Options

            // Reassigned to the basic options category. In its string preferences, the array's
            // first entry names the switch or option added just before, and the rest are values of
            // that preference. For the parameters filter these are "Independent" and "All", two of
            // the three option keys.
            geomImportGeneralCategory =
                _creator.AddCategory(geomImportBranchCategory, "GeometryImportBasicOptions",
                                     Message.MarkAsTranslatable("Basic Options"));

            // Preference corresponding to CAT_IMPORT_SOLID_BODIES
            CreatePreferenceBoolean(geomImportGeneralCategory, 
                "GeometryImportSolidBodies",
                Message.MarkAsTranslatable("Solid Bodies"), 
                true, null);

            // Preference corresponding to CAT_IMPORT_SURFACE_BODIES
            CreatePreferenceBoolean(geomImportGeneralCategory, 
                "GeometryImportSurfaceBodies",
                Message.MarkAsTranslatable("Surface Bodies"), 
                true, null);

            // Preference corresponding to CAT_IMPORT_LINE_BODIES
            CreatePreferenceBoolean(geomImportGeneralCategory,
                "GeometryImportLineBodies",
                Message.MarkAsTranslatable("Line Bodies"), 
                false, null);

            // Preference corresponding to CAT_IMPORT_MATERIAL_PROPERTIES
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportMaterialProperties",
                                Message.MarkAsTranslatable("Material Properties"), 
                                false, null);

            // Preference corresponding to CAT_IMPORT_PARAMETERS
            CreatePreferenceOption(geomImportGeneralCategory, "GeometryImportParameters",
                                   Message.MarkAsTranslatable("Parameters"),
                                   new string[] { "None", "Independent", "All" },
                                   new string[] { Message.MarkAsTranslatable("None"),
                                                  Message.MarkAsTranslatable("Independent"),
                                                  Message.MarkAsTranslatable("All")},
                                   1, null);

            // Preference corresponding to CAT_IMPORT_PARAMETERS_FILTER
            CreatePreferenceString(geomImportGeneralCategory, "GeometryImportParametersFilter",
                                Message.MarkAsTranslatable("Filtering Prefixes and Suffixes"), 
                                "MELVIREN;DS",
                                new String[] { "GeometryImportParameters", "Independent", "All" });

            // Preference corresponding to CAT_IMPORT_CAD_ATTRIBUTES
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportCadAttributes",
                                Message.MarkAsTranslatable("CAD Attributes"),
                                false, null);

            // Preference corresponding to CAT_IMPORT_CAD_ATTRIBUTE_FILTER
            CreatePreferenceString(geomImportGeneralCategory, "GeometryImportCadAttributesFilter",
                                Message.MarkAsTranslatable("Filtering Prefixes"), "SDFEA;DDM",
                                new String[] { "GeometryImportCadAttributes", "True" });

            // Preference corresponding to CAT_IMPORT_NAMED_SELECTIONS
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportNamedSelections",
                                Message.MarkAsTranslatable("Named Selections"),
                                false, null);

            // Preference corresponding to CAT_IMPORT_NAMED_SELECTIONS_FILTER
            CreatePreferenceString(geomImportGeneralCategory,
                "GeometryImportNamedSelectionsFilter",
                Message.MarkAsTranslatable("Filtering Prefixes"), "NS",
                new String[] { "GeometryImportNamedSelections", "True" });

            #endregion

            #region Advanced Options

            // Reassigned to the advanced options category, the last child. All remaining
            // preferences in this method land here.
            geomImportGeneralCategory =
                _creator.AddCategory(geomImportBranchCategory, "GeometryImportAdvancedOptions",
                                    Message.MarkAsTranslatable("Advanced Options"));


            // Preference corresponding to CAT_IMPORT_ANALYSIS_TYPE
            CreatePreferenceOption(geomImportGeneralCategory,
                "GeometryImportAnalysisType",
                Message.MarkAsTranslatable("Analysis Type"),
                new String[] { "3D", "2D" },
                new String[] { Message.MarkAsTranslatable("3D"),
                               Message.MarkAsTranslatable("2D")},
                0, null);

            // Preference corresponding to IMPORT_CAD_ASSOCIATIVITY
            CreatePreferenceBoolean(geomImportGeneralCategory, 
                "GeometryImportCadAssociativity",
                Message.MarkAsTranslatable("CAD Associativity"),
                true, null);

            // Preference corresponding to CAT_IMPORT_COORDINATE_SYSTEMS
            CreatePreferenceBoolean(geomImportGeneralCategory,
                "GeometryImportCoordinateSystems",
                Message.MarkAsTranslatable("Coordinate Systems"),
                false, null);

            // Same shape as the other filter strings: the first entry names the boolean switch
            // added just above and the second is "True". The default here is an empty string
            // rather than a preset list.
            CreatePreferenceString(geomImportGeneralCategory,
                "GeometryImportCoordinateSystemsFilter",
                Message.MarkAsTranslatable("Filtering Prefixes"), "", 
                new String[] { "GeometryImportCoordinateSystems", "True" });

            // Has no context array and no paired filter, unlike the coordinate system switch
            // before it.
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportWorkPoints",
                        Message.MarkAsTranslatable("Import Work Points"), false, null);

            // Preference corresponding to CAT_SAVE_PART_FILE
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportSavePartFile",
                                Message.MarkAsTranslatable("Reader Save Part File"),
                                false, null);

            // Preference corresponding to CAT_IMPORT_USING_INSTANCES
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportImportUsingInstances",
                                Message.MarkAsTranslatable("Import Using Instances"),
                                true, null);

            // Preference corresponding to CAT_IMPORT_SMART_UPDATE
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportSmartUpdate",
                        Message.MarkAsTranslatable("Smart Update"),
                        true, null);

            // Preference corresponding to CAT_COMPARE_PARTS
            CreatePreferenceOption(geomImportGeneralCategory, "GeometryImportComparePartsOnUpdate",
                                Message.MarkAsTranslatable("Compare Parts On Update"),
                                new String[] { "No", "Associatively", "Non-Assoicatively" },
                                new String[] { Message.MarkAsTranslatable("No"), Message.MarkAsTranslatable("Associatively"),
                                               Message.MarkAsTranslatable("Non-Associatively") },
                                0, null);
            // Preference corresponding to CAT_COMPARE_PARTS_TOLERANCE
            CreatePreferenceOption(geomImportGeneralCategory,"GeometryImportComparePartsTolerance",
                                Message.MarkAsTranslatable("Compare Parts Tolerance"),
                                new String[] { "Loose", "Normal", "Tight" },
                                new String[] { Message.MarkAsTranslatable("Loose"), Message.MarkAsTranslatable("Normal"),
                                               Message.MarkAsTranslatable("Tight") },
                                2, null);

            // Preference corresponding to CAT_IMPORT_PROCESS_ENCLOSURES
            CreatePreferenceBoolean(geomImportGeneralCategory,"GeometryImportProcessEnclosures",
                                    Message.MarkAsTranslatable("Process Enclosures"),
                                    true, null);
            // Preference corresponding to CAT_IMPORT_DECOMPOSE_DISJOINT_FACES
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportDecomposeDisjointFaces",
                        Message.MarkAsTranslatable("Decompose Disjoint Geometry"),
                        true, null);

            // mixed resolution selection
            CreatePreferenceOption(geomImportGeneralCategory, "GeometryImportMixedResolutionOption",
                                    Message.MarkAsTranslatable("Mixed Import Resolution"),
                                    new String[] { "None", "Solid", "Surface", "Line", "Solid and Surface", "Surface and Line" },
                                    new String[] {Message.MarkAsTranslatable("None"),
                                                  Message.MarkAsTranslatable("Solid"),
                                                  Message.MarkAsTranslatable("Surface"),
                                                  Message.MarkAsTranslatable("Line"),
                                                  Message.MarkAsTranslatable("Solid and Surface"),
                                                  Message.MarkAsTranslatable("Surface and Line") },
                                    0, null);

            // Index 0 selects "Heavyweight". Its context array starts with null and then repeats
            // this preference's own name followed by "False". The same shape is used for flatten
            // assembly and for the decompose unshared components switch.
            CreatePreferenceOption(geomImportGeneralCategory, "GeometryImportWeightclass",
                                   Message.MarkAsTranslatable("Weightclass"),
                                new[] { "Heavyweight", "Middleweight", "Lightweight", "Featherweight" },
                                   new[]
                                       {
                                           Message.MarkAsTranslatable("Heavyweight"),
                                           Message.MarkAsTranslatable("Middleweight"),
                                           Message.MarkAsTranslatable("Lightweight"),
                                           Message.MarkAsTranslatable("Featherweight"),
                                       },
                                0, new String[] { null, "GeometryImportWeightclass", "False" });

            
            // Default true, with the same context array shape as the entry above: null, then its
            // own name, then "False".
            CreatePreferenceBoolean(geomImportGeneralCategory, "GeometryImportFlattenAssembly",
                                    Message.MarkAsTranslatable("Flatten Assembly"),
                                    true, new String[] { null, "GeometryImportFlattenAssembly", "False" } );

           
            // Post-import script
            CreatePreferenceFile(geomImportGeneralCategory, "GeometryPostImportScript",
                                 Message.MarkAsTranslatable("Post-Import Script"), "", null);

            #endregion

            #endregion
        }

        /// <summary>
        /// Convenience method to define an integer preference.
        /// </summary>
        private void CreatePreferenceInteger(PreferenceCategoryEntity category, String name, string label, uint min,
                                             uint defaultVal, VisibilityContext context)
        {
            // The spec is typed on uint, so negative bounds cannot be expressed. Only Min and
            // Default are set here, and Max is not.
            IntegerSpec<uint> spec = new IntegerSpec<uint>();
            spec.Min = min;
            // Nothing here checks that the default is at least min; the one caller passes 0 for
            // both.
            spec.Default = (uint)(defaultVal);

            // Forwards the VisibilityContext form of AddPreference, which is the only context form
            // this helper accepts.
            _creator.AddPreference(category, name, label, spec, context);
        }
        /// <summary>
        /// Boolean helper for the string-array context form. Most callers pass null for ctxInfo,
        /// which goes straight to AddPreference unchanged.
        /// </summary>
        private void CreatePreferenceBoolean(PreferenceCategoryEntity category, String name, string label,
            bool defaultVal, String[] ctxInfo)
        {
            // A fresh spec per call, so no two preferences share a spec object.
            BooleanSpec spec = new BooleanSpec();
            spec.Default = (defaultVal);

            _creator.AddPreference(category, name, label, spec, ctxInfo);
        }
        /// <summary>
        /// Same as CreatePreferenceBoolean, except it forwards a VisibilityContext and so selects
        /// the other AddPreference overload. Only the two preferences tied to NoLength use it.
        /// </summary>
        private void CreatePreferenceBoolean2(PreferenceCategoryEntity category, String name, string label,
    bool defaultVal, VisibilityContext context)
        {
            BooleanSpec spec = new BooleanSpec();
            spec.Default = (defaultVal);

            _creator.AddPreference(category, name, label, spec, context);
        }

        /// <summary>
        /// Real-valued helper that sets Min, Max and Default on a RealSpec&lt;double&gt;. Nothing
        /// here checks that the default lies between min and max, or that min is not above max.
        /// </summary>
        private void CreatePreferenceDouble(PreferenceCategoryEntity category, String name, string label, double min, double max,
            double defaultVal, String[] ctxInfo)
        {
            RealSpec<double> spec = new RealSpec<double>();
            spec.Min = min;
            spec.Max = max;
            spec.Default = defaultVal;

            _creator.AddPreference(category, name, label, spec, ctxInfo);
        }

        /// <summary>
        /// File path helper taking the string-array context form; the post-import script passes an
        /// empty default and a null context.
        /// </summary>
        private void CreatePreferenceFile(PreferenceCategoryEntity category, String name, string label, string defaultVal,
            String[] ctxInfo)
        {
            FilePathSpec spec = new FilePathSpec();
            spec.Default = (defaultVal);

            _creator.AddPreference(category, name, label, spec, ctxInfo);
        }

        /// <summary>
        /// Builds a choice list: options are the stored keys and optionLabels are the translated
        /// texts, matched by position. The two array lengths are never compared, so a label array
        /// of the wrong length passes through to the spec as it is.
        /// </summary>
        private void CreatePreferenceOption(PreferenceCategoryEntity category, String name, string label,
            String[] options, String[] optionLabels, int iIndex0BasedDefaultOption, String[] ctxInfo)
        {
            OptionSpec spec = new OptionSpec();
            spec.Options = options;
            spec.OptionLabels = optionLabels;

            // select the default        
            int numOptions = options.GetLength(0);
            // Starts at the first option so that any out-of-range request falls back to index 0
            // rather than failing.
            int iDefaultOption = 0;
            // For example, index 2 with the three tolerance keys selects "Tight", while 3 or -1
            // falls back to "Loose". An empty options array makes options[0] below throw
            // IndexOutOfRangeException, and a null array fails earlier at GetLength.
            if (iIndex0BasedDefaultOption >= 0 && iIndex0BasedDefaultOption < numOptions)
            {
                iDefaultOption = iIndex0BasedDefaultOption;
            }

            // The default is stored as the key string, not as its label or index, so it always
            // equals one of the entries in options.
            spec.Default = (options[iDefaultOption]);

            // Passes ctxInfo through unchanged; the option helper neither reads nor checks it.
            _creator.AddPreference(category, name, label, spec, ctxInfo);
        }

        private void CreatePreferenceString(PreferenceCategoryEntity category, String name, string label, string defaultVal,
            String[] ctxInfo)
        {
            // String helper used for the filter lists; defaults such as "NS" or a
            // semicolon-separated pair are stored exactly as given.
            StringSpec spec = new StringSpec();
            spec.Default = (defaultVal);

            // Uses the string-array context form, so each filter's link to its controlling switch
            // comes only from the names in ctxInfo.
            _creator.AddPreference(category, name, label, spec, ctxInfo);
        }
    }
}
