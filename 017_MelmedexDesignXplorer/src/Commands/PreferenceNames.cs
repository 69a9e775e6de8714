namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Names of preferences in DX that will be registered with Preferences PreferencesManager.
    /// </summary>
    public static class PreferenceNames
    {
        #region Experiments

        #region Design Points

        /// <summary>
        /// Name of preference "Preserve design points".
        /// </summary>
        public const string PreserveDesignPoints = "DX_PreserveDPs";

        /// <summary>
        /// Name of preference "Retain design points when updating a design of experiment".
        /// </summary>
        public const string RetainDesignPoints = "DX_RetainDPs";

        #endregion;

        #endregion;

        #region Advanced options
        /// <summary>
        /// Name of preference "Default number of gridlines".
        /// </summary>
        public const string Graph_ChartResolution = "DX_Graph_NumberOfGridlines";

        /// <summary>
        /// Name of preference "Significance level".
        /// </summary>
        public const string Sensitivity_SignificanceLevel = "DX_Sensitivity_SignificanceLevel";

        /// <summary>
        /// Name of preference "Correlation coefficients".
        /// </summary>
        public const string Sensitivity_CorrelationCoefficientCalculationType = "DX_Sensitivity_CorrelationCoefficientCalculationType";

        /// <summary>
        /// Preference key behind the full-name display choice. The chart entity key
        /// DisplayParameterFullName is a different string, without the DX_ prefix, so one does not
        /// match the other. Changing this string registers a different preference name.
        /// </summary>
        public const string DisplayParameterFullName = "DX_DisplayParameterFullName";

        /// <summary>
        /// Preference key for the parameter naming convention. Like every constant here it is the
        /// literal name registered with the preferences manager, so its text matters and must stay
        /// unique within this class.
        /// </summary>
        public const string ParameterNamingConvention = "DX_ParameterNamingConvention";

        /// <summary>
        /// Name of preference "Show advanced options".
        /// </summary>
        public const string ShowAdvancedOptions = "DX_ShowAdvancedOptions";

        ///<summary>
        /// Design of experiments for which preference options need to be modified">
        ///</summary>
        public const string DesignOfExperimentsType = "DX_DesignOfExperimentsType";

        ///<summary>
        /// Central composite type of design of experiments to create">
        ///</summary>
        public const string CCD_DesignType = "DX_CCD_DesignType";

        ///<summary>
        /// Central composite enhanced template of design of experiments to create.">
        ///</summary>
        public const string CCD_EnhancedTemplate = "DX_CCD_EnhancedTemplate";

        ///<summary>
        /// Optimal space-filling type of design of experiments to create.">
        ///</summary>
        public const string OSFD_DesignType = "DX_OSFD_DesignType";

        ///<summary>
        /// Optimal space-filling maximum number of iterations.">
        ///</summary>
        public const string OSFD_MaxNumberOfCycles = "DX_OSFD_MaxNumberOfCycles";

        ///<summary>
        /// Design of experiments type of sample.">
        ///</summary>
        public const string OSFD_SampleType = "DX_OSFD_SampleType";

        ///<summary>
        /// Design of experiments number of  samples.">
        ///</summary>
        public const string OSFD_NumberOfSamples = "DX_OSFD_NumberOfSamples";

        /// <summary>
        /// Metamodel types.
        /// </summary>
        public const string MetaModelType = "DX_MetaModelType";

        /// <summary>
        /// Metamodel Kriging types.
        /// </summary>
        public const string Kriging_KernelType = "DX_Kriging_KernelType";

        /// <summary>
        /// Preference key, named as it stands. Most keys here are the constant name with a DX_
        /// prefix; keep that pattern so keys stay distinct.
        /// </summary>
        public const string NN_NumberOfCells = "DX_NN_NumberOfCells";

        /// <summary>
        /// Preference key, named as it stands. It follows the same DX_ plus constant-name pattern.
        /// Duplicate strings would make two constants refer to one preference.
        /// </summary>
        public const string RNG_Repeatability = "DX_RNG_Repeatability";

        /// <summary>
        /// Preference key, named as it stands. It shares the DX_ pattern. Constants are compiled
        /// into callers, so a changed value only reaches other assemblies once they are rebuilt.
        /// </summary>
        public const string WLHS_SamplingMagnification = "DX_WLHS_SamplingMagnification";

        /// <summary>
        /// Gradient-based algorithms constraint type.
        /// </summary>
        public const string GDS_ConstraintHandling = "DX_GDS_ConstraintHandling";
        #endregion

        #region DesignPoint Properties
        /// <summary>
        /// Name of preference "Retry all failed design points".
        /// </summary>
        public const string RetryAllFailedDesignPoints = "DX_RetryAllFailedDesignPoints";

        /// <summary>
        /// Name of preference "Retry attempts".
        /// </summary>
        public const string FailedDesignPointsNumberOfRetries = "DX_FailedDesignPointsNumberOfRetries";

        /// <summary>
        /// Name of preference "Retry attempts interval(s)".
        /// </summary>
        public const string FailedDesignPointsRetryDelay = "DX_FailedDesignPointsRetryDelay";
        #endregion;

        #region Charts properties
        /// <summary>
        /// Name of preference "Color Response Surface output values".
        /// </summary>
        public const string ColorResponseSurfaceOutputValues = "DX_ColorResponseSurfaceOutputValues";
        #endregion;

        #region Optimization properties
        /// <summary>
        /// Name of preference "ConfirmIfLongMinMaxSearch".
        /// </summary>
        public const string ConfirmIfLongMinMaxSearch = "DX_ConfirmIfLongMinMaxSearch";
        #endregion;
    }
}
