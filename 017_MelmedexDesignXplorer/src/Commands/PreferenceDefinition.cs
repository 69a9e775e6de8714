/*
 * Registers the DXPreferences tree of categories and typed preferences with a
 * PreferenceSystemCreator. The static Define creates a private instance around the creator, and
 * the instance Define builds the categories from the top down. Each AddCategory result becomes the
 * parent passed to later calls. Preferences are added through typed helpers, each of which builds
 * a boolean, integer, real, option or colour spec with a default and optional bounds. The helpers
 * then pass the spec to AddPreference with a visibility context: either a string array whose first
 * entry names a preference defined here and whose remaining entries list its values, or, in one
 * case, a condition combining two options.
 */
using System;
using Melmedex.Core.Preference;
using Melmedex.Utilities;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Holds only the creator passed in. The whole tree is built by one call to the static Define,
    /// and the instance is not kept afterwards.
    /// </summary>
    internal class PreferenceDefinition
    {
        /// <summary>
        /// Name under which this preference system is known. It is not used inside this class.
        /// </summary>
        public const string PreferenceSystemName = "DXPreferences";

        /// <summary>
        /// Creator through which every category and preference is added; each helper writes through
        /// it.
        /// </summary>
        private readonly PreferenceSystemCreator _manager;

        /// <summary>
        /// Private, so instances only come from the static Define.
        /// </summary>
        private PreferenceDefinition(PreferenceSystemCreator manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// Entry point: wraps the given creator and runs the instance Define once.
        /// </summary>
        public static void Define(PreferenceSystemCreator manager)
        {
            new PreferenceDefinition(manager).Define();
        }

        /// <summary>
        /// Category variables hold returned handles that become parents for later calls, so a
        /// category must be created before anything placed under it.
        /// </summary>
        private void Define()
        {
            // A null parent puts this category at the top of the tree; every other category here
            // descends from it.
            PreferenceCategoryEntity root = _manager.AddCategory(null, "DesignXplorer", Message.MarkAsTranslatable("Design Exploration"));
            root.IsBranch = true;

            // Holds the preserve and retry settings; several of them are shown only when a sibling
            // setting has a given value.
            PreferenceCategoryEntity designPointsCategory = _manager.AddCategory(root, "DesignPointsOptions", Message.MarkAsTranslatable("Design Points"));
            CreatePreferenceBoolean(designPointsCategory, "DX_PreserveDPs",
                Message.MarkAsTranslatable("Preserve Design Points After DX Run"), false, null);
            // Its context array names DX_PreserveDPs, defined just above, with the value "True".
            CreatePreferenceBoolean(designPointsCategory, "DX_RetainDPs",
                Message.MarkAsTranslatable("Retain Data for Each Preserved Design Point"), false, new string[] { "DX_PreserveDPs", "True" });
            CreatePreferenceBoolean(designPointsCategory, "DX_RetryAllFailedDesignPoints",
                Message.MarkAsTranslatable("Retry All Failed Design Points"), false, null);
            // Integer limited to 1 through 20, default 3. It shares its context with the delay
            // below, so both depend on the retry flag.
            CreatePreferenceInt(designPointsCategory, "DX_FailedDesignPointsNumberOfRetries",
                Message.MarkAsTranslatable("Number of Retries"), 1, 20, 3, new string[] { "DX_RetryAllFailedDesignPoints", "True" });
            // Real value from 0 to 3600 seconds with a default of 120; the unit appears only in
            // the label.
            CreatePreferenceDouble(designPointsCategory, "DX_FailedDesignPointsRetryDelay",
                Message.MarkAsTranslatable("Retry Delay (seconds)"), 0d, 3600d, 120d, new string[] { "DX_RetryAllFailedDesignPoints", "True" });

            PreferenceCategoryEntity graph = _manager.AddCategory(root, "Graph", Message.MarkAsTranslatable("Graph"));
            // Columns = 2 is set on this category, and later also on the sampling category.
            graph.Columns = 2;
            CreatePreferenceInt(graph, "DX_Graph_NumberOfGridlines",
                Message.MarkAsTranslatable("Chart Resolution"), 3, 100, 25, null);

            PreferenceCategoryEntity sensitivity = _manager.AddCategory(root, "Sensitivity", Message.MarkAsTranslatable("Sensitivity"));
            CreatePreferenceDouble(sensitivity, "DX_Sensitivity_SignificanceLevel",
                Message.MarkAsTranslatable("Significance Level"), 0d, 1d, 0.025d, null);
            // Index 0 selects the first code, so the default becomes "RankOrder_Spearman" and not
            // its label.
            CreatePreferenceOption(sensitivity, "DX_Sensitivity_CorrelationCoefficientCalculationType",
                Message.MarkAsTranslatable("Correlation Coefficient Calculation Type"),
                new string[] { "RankOrder_Spearman", "Linear_Pearson" },
                new string[] { Message.MarkAsTranslatable("Rank Order (Spearman)"), Message.MarkAsTranslatable("Linear (Pearson)") },
                0, null);

            // Reuses the designPointsCategory variable for a new ParameterOptions category. The
            // earlier category keeps its preferences, and the next two go to the new one.
            designPointsCategory = _manager.AddCategory(root, "ParameterOptions", Message.MarkAsTranslatable("Parameter Options"));

            CreatePreferenceBoolean(designPointsCategory, "DX_DisplayParameterFullName",
                Message.MarkAsTranslatable("Display Parameter Full Name"), true, null);
            // Index 1 makes "UncertaintyManagementStyle" the default.
            CreatePreferenceOption(designPointsCategory, "DX_ParameterNamingConvention",
                Message.MarkAsTranslatable("Parameter Naming Convention"),
                new string[] { "TaguchiStyle", "UncertaintyManagementStyle", "ReliabilityBasedOptimizationStyle" },
                new string[] { Message.MarkAsTranslatable("Taguchi Style"), Message.MarkAsTranslatable("Uncertainty Management Style"), Message.MarkAsTranslatable("Reliability Based Optimization Style") },
                1, null);

            // Placed directly under the root rather than in a subcategory.
            CreatePreferenceBoolean(root, "DX_ShowAdvancedOptions",
                Message.MarkAsTranslatable("Show Advanced Options"), false, null);
            
            PreferenceCategoryEntity dialogOptions = _manager.AddCategory(root, "DialogOptions", Message.MarkAsTranslatable("Messages"));
            
            // create long run warning related prefs
            CreatePreferenceBoolean(dialogOptions, "DX_ConfirmIfLongMinMaxSearch",
                Message.MarkAsTranslatable("Confirm if Min-Max Search can take a long time."), true, null);

            PreferenceCategoryEntity doeCategory = _manager.AddCategory(root, "DesignofExperiments", Message.MarkAsTranslatable("Design of Experiments"));
            doeCategory.IsBranch = true;

            // Index 0 makes "CCD" the default. These four codes are the values that the later DOE
            // contexts test.
            CreatePreferenceOption(doeCategory, "DX_DesignOfExperimentsType",
                Message.MarkAsTranslatable("Design of Experiments Type"),
                new string[] { "CCD", "OSFD", "BBD", "LHS" },
                new string[] { Message.MarkAsTranslatable("Central Composite Design"), Message.MarkAsTranslatable("Optimal Space-Filling Design"), Message.MarkAsTranslatable("Box-Behnken Design"), Message.MarkAsTranslatable("Latin Hypercube Sampling Design") },
                0, null);

            PreferenceCategoryEntity ccdCategory = _manager.AddCategory(doeCategory, "CentralCompositeDesignOptions", Message.MarkAsTranslatable("Central Composite Design Options"));
            // Its context array names DX_DesignOfExperimentsType with the single value "CCD".
            CreatePreferenceOption(ccdCategory, "DX_CCD_DesignType",
                Message.MarkAsTranslatable("Design Type"),
                new string[] { "AutoDefined", "G-Optimality", "VIF-Optimality", "Rotatable", "FaceCentered" },
                new string[]
                {
                    Message.MarkAsTranslatable("Auto Defined"),
                    Message.MarkAsTranslatable("G-Optimality"),
                    Message.MarkAsTranslatable("VIF-Optimality"),
                    Message.MarkAsTranslatable("Rotatable"),
                    Message.MarkAsTranslatable("Face-Centered")
                }, 
                0, new string[] { "DX_DesignOfExperimentsType", "CCD"});
            // Uses the eight-argument boolean overload. It is shown only when the DOE type is
            // "CCD" and the CCD design type is "Rotatable" or "FaceCentered".
            CreatePreferenceBoolean(ccdCategory, "DX_CCD_EnhancedTemplate",
                Message.MarkAsTranslatable("Enhanced Template"), false,
                "DX_DesignOfExperimentsType", new string[] { "CCD" }, "DX_CCD_DesignType", new string[] { "Rotatable", "FaceCentered" });

            // One category serves both sampling kinds: its design type and cycle settings list
            // only "OSFD", while its sample settings list "OSFD" and "LHS".
            PreferenceCategoryEntity osfdCategory = _manager.AddCategory(doeCategory, "OptimalSpaceFillingOptions", Message.MarkAsTranslatable("Latin Hypercube Sampling and Optimal Space-Filling Options"));
            CreatePreferenceOption(osfdCategory, "DX_OSFD_DesignType",
                Message.MarkAsTranslatable("Design Type"),
                new string[] { "MaxMinDistance", "CenteredL2", "MaximumEntropy" },
                new string[] { Message.MarkAsTranslatable("Max-Min Distance"), Message.MarkAsTranslatable("Centered L2"), Message.MarkAsTranslatable("Maximum Entropy") },
                0, new string[] { "DX_DesignOfExperimentsType", "OSFD"});
            // Five-argument integer overload: default 10, with no Min or Max set.
            CreatePreferenceInt(osfdCategory, "DX_OSFD_MaxNumberOfCycles",
                Message.MarkAsTranslatable("Max Number of Cycles"), 10, new string[] { "DX_DesignOfExperimentsType", "OSFD"});
            // The context array lists two values after the preference name, "OSFD" and "LHS".
            CreatePreferenceOption(osfdCategory, "DX_OSFD_SampleType",
                Message.MarkAsTranslatable("Sample Type"),
                new string[] { "CCDSamples", "LinearModelSamples", "PureQuadraticModelSamples", "FullQuadraticModelSamples", "UserDefinedSamples" },
                new string[]
                {
                    Message.MarkAsTranslatable("CCD Samples"),
                    Message.MarkAsTranslatable("Linear Model Samples"),
                    Message.MarkAsTranslatable("Pure Quadratic Model Samples"),
                    Message.MarkAsTranslatable("Full Quadratic Model Samples"),
                    Message.MarkAsTranslatable("User Defined Samples")
                },
                0, new string[] { "DX_DesignOfExperimentsType", "OSFD", "LHS" });
            // Default 10 with no bounds, under the same two-value context as the sample type.
            CreatePreferenceInt(osfdCategory, "DX_OSFD_NumberOfSamples",
                Message.MarkAsTranslatable("Number of Samples"), 10, new string[] { "DX_DesignOfExperimentsType", "OSFD", "LHS" });

            PreferenceCategoryEntity response = _manager.AddCategory(root, "ResponseSurface", Message.MarkAsTranslatable("Response Surface"));
            response.IsBranch = true;


            // Index 4 is the last of five codes, so "GeneticAggregation" becomes the default.
            CreatePreferenceOption(response, "DX_MetaModelType",
                Message.MarkAsTranslatable("Type"),
                new string[] { "QRS", "Kriging", "NPR", "NeuralNetwork", "GeneticAggregation" },
                new string[]
                {
                    Message.MarkAsTranslatable("Standard Response Surface - Full 2nd Order Polynomials"),
                    Message.MarkAsTranslatable("Kriging"),
                    Message.MarkAsTranslatable("Non-Parametric Regression"),
                    Message.MarkAsTranslatable("Neural Network"),
                    Message.MarkAsTranslatable("Genetic Aggregation")
                },
                4, null);

            PreferenceCategoryEntity krigingCategory = _manager.AddCategory(response, "KrigingOptions", Message.MarkAsTranslatable("Kriging Options"));
            // Has a context on DX_MetaModelType with the value "Kriging".
            CreatePreferenceOption(krigingCategory, "DX_Kriging_KernelType",
                Message.MarkAsTranslatable("Kernel Variation Type"),
                new string[] { "VariableKernelVariation", "ConstantKernelVariation" },
                new string[] { Message.MarkAsTranslatable("Variable Kernel Variation"), Message.MarkAsTranslatable("Constant Kernel Variation") },
                0, new string[] { "DX_MetaModelType", "Kriging" });

            PreferenceCategoryEntity nnCategory = _manager.AddCategory(response, "NeuralNetworkOptions", Message.MarkAsTranslatable("Neural Network Options"));
            // Integer from 1 to 10 with a default of 3, tied to the "NeuralNetwork" type.
            CreatePreferenceInt(nnCategory, "DX_NN_NumberOfCells",
                Message.MarkAsTranslatable("Number of Cells"), 1, 10, 3, new string[] { "DX_MetaModelType", "NeuralNetwork" });

            // The three bytes become the red, green and blue parts of the default colour; alpha is
            // added by the helper.
            CreatePreferenceColor(response, "DX_ColorResponseSurfaceOutputValues",
                Message.MarkAsTranslatable("Color for Response Surface Based Output Values"), new byte[] { 0, 128, 255 }, null);

            PreferenceCategoryEntity sampling = _manager.AddCategory(root, "SamplingandOptimization", Message.MarkAsTranslatable("Sampling and Optimization"));
            sampling.IsBranch = true;
            sampling.Columns = 2;



            // The next three categories sit under sampling, which is a branch with two columns.
            PreferenceCategoryEntity rng = _manager.AddCategory(sampling, "RandomNumberGeneration", Message.MarkAsTranslatable("Random Number Generation"));
            CreatePreferenceBoolean(rng, "DX_RNG_Repeatability",
                Message.MarkAsTranslatable("Repeatability"), true, null);

            PreferenceCategoryEntity wlhs = _manager.AddCategory(sampling, "WeightedLatinHypercube", Message.MarkAsTranslatable("Weighted Latin Hypercube"));
            // Integer from 1 to 10 with a default of 5, always visible.
            CreatePreferenceInt(wlhs, "DX_WLHS_SamplingMagnification",
                Message.MarkAsTranslatable("Sampling Magnification"), 1, 10, 5, null);

            PreferenceCategoryEntity optimization = _manager.AddCategory(sampling, "Optimization", Message.MarkAsTranslatable("Optimization"));
            // Index 1 makes "AsHardConstraints", labelled "Strict", the default.
            CreatePreferenceOption(optimization, "DX_GDS_ConstraintHandling",
                Message.MarkAsTranslatable("Constraint Handling"),
                    new string[] { "AsGoals", "AsHardConstraints" },
                    new string[] { Message.MarkAsTranslatable("Relaxed"), Message.MarkAsTranslatable("Strict") },
                    1, null);
        }

        /// <summary>
        /// Boolean whose context array is passed on to AddPreference unchanged; the calls here pass
        /// either null or a name followed by "True".
        /// </summary>
        private void CreatePreferenceBoolean(PreferenceCategoryEntity parentCategory, string name, string label, bool defaultVal, string[] ctxInfo)
        {
            var pref = new BooleanSpec { Default = defaultVal };
            _manager.AddPreference(parentCategory, name, label, pref, ctxInfo);
        }

        /// <summary>
        /// Combines two option conditions with And, so the preference applies only when option1 has
        /// one of option1Values and option2 has one of option2Values.
        /// </summary>
        private void CreatePreferenceBoolean(PreferenceCategoryEntity parentCategory, string name, string label, bool defaultVal, string option1, string[] option1Values, string option2, string[] option2Values)
        {
            var pref = new BooleanSpec { Default = defaultVal };

            // VisibilityContext.DefineApplicability wraps the combined condition, and that object
            // takes the place of the string array.
            var context = VisibilityContext.DefineApplicability(
                Context.And(
                    Context.ByOptions(option1, option1Values),
                    Context.ByOptions(option2, option2Values)));

            _manager.AddPreference(parentCategory, name, label, pref, context);
        }

        /// <summary>
        /// Sets only Default, leaving Min and Max as the spec's own values.
        /// </summary>
        private void CreatePreferenceInt(PreferenceCategoryEntity parentCategory, string name, string label, int defaultVal, string[] ctxInfo)
        {
            var pref = new IntegerSpec<int> { Default = defaultVal };
            _manager.AddPreference(parentCategory, name, label, pref, ctxInfo);
        }

        /// <summary>
        /// Sets Min, Max and Default together. The calls here give defaults inside the range, for
        /// example 3 within 1 to 20.
        /// </summary>
        private void CreatePreferenceInt(PreferenceCategoryEntity parentCategory, string name, string label, int min, int max, int defaultVal, string[] ctxInfo)
        {
            var pref = new IntegerSpec<int> { Min = min, Max = max, Default = defaultVal };
            _manager.AddPreference(parentCategory, name, label, pref, ctxInfo);
        }

        /// <summary>
        /// Real counterpart of the bounded integer helper; for example, 0.025 lies within 0 to 1.
        /// </summary>
        private void CreatePreferenceDouble(PreferenceCategoryEntity parentCategory, string name, string label, double min, double max, double defaultVal, string[] ctxInfo)
        {
            var pref = new RealSpec<double> { Min = min, Max = max, Default = defaultVal };
            _manager.AddPreference(parentCategory, name, label, pref, ctxInfo);
        }

        /// <summary>
        /// Stores the internal codes and their display labels as parallel arrays, matched by
        /// position. The default is chosen by index.
        /// </summary>
        private void CreatePreferenceOption(PreferenceCategoryEntity parentCategory, string name, string label, string[] options, string[] optionLabels, int iIndex0BasedDefaultOption, string[] ctxInfo)
        {
            OptionSpec pref = new OptionSpec {
                Options = options,
                OptionLabels = optionLabels
            };

            // For a one-dimensional array, GetLength(0) equals Length.
            int iOptionsLength = options.GetLength(0);

            int iDefaultOption = 0;
            // An index below 0 or past the end falls back to 0. With five codes, index 4 is kept,
            // while index 5 would select the first code.
            if (iIndex0BasedDefaultOption >= 0 && iIndex0BasedDefaultOption < iOptionsLength)
            {
                iDefaultOption = iIndex0BasedDefaultOption;
            }
            // The default is the code string, not the label. An empty options array makes this
            // index throw even after the fallback to 0.
            pref.Default = options[iDefaultOption];

            _manager.AddPreference(parentCategory, name, label, pref, ctxInfo);
        }

        /// <summary>
        /// Reads the first three bytes as red, green and blue. A shorter array throws, and extra
        /// bytes are ignored.
        /// </summary>
        private void CreatePreferenceColor(PreferenceCategoryEntity parentCategory, string name, string label, byte[] defaultRgb, string[] ctxInfo)
        {
            // Alpha is fixed at 255, so every default colour made here is fully opaque.
            var pref = new RgbColorSpec
            {
                Default = new Color(defaultRgb[0], defaultRgb[1], defaultRgb[2], 255)
            };

            _manager.AddPreference(parentCategory, name, label, pref, ctxInfo);
        }

    }
}
