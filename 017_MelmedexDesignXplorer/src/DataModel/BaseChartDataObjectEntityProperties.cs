namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity Chart.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class BaseChartDataObjectEntityProperties
    {
        /// <summary>
        /// Chart object.
        /// </summary>
        public const string Chart = "Chart";

        /// <summary>
        /// Chart type.
        /// </summary>
        public const string ChartType = "ChartType";

        /// <summary>
        /// Is initialized.
        /// </summary>
        public const string IsInitialized = "IsInitialized";

        /// <summary>
        /// Icon.
        /// </summary>
        public const string Icon = "Icon";

        /// <summary>
        /// Model.
        /// </summary>
        public const string Model = "Model";

        /// <summary>
        /// Current response point being used.
        /// </summary>
        public const string ResponsePoint = "ResponsePoint";

        /// <summary>
        /// Chart generated is dependent on the Response Point used.
        /// </summary>
        public const string IsResponsePointDependent = "IsResponsePointDependent";

        /// <summary>
        /// Check if this particular chart supports axes.
        /// </summary>
        public const string SupportAxes = "SupportAxes";

        /// <summary>
        /// Axes is restricted for this chart.
        /// </summary>
        public const string AxesRestrictions = "AxesRestrictions";

        /// <summary>
        /// Define if the parameter is enabled.
        /// </summary>
        public const string ParameterIsEnabled = "ParameterIsEnabled";

        /// <summary>
        /// Define if the variable is enabled.
        /// </summary>
        public const string VariableIsEnabled = "VariableIsEnabled";

        /// <summary>
        /// Check if this chart can support whether the input is enabled or not.
        /// </summary>
        public const string SupportEnablingInput = "SupportEnablingInput";

        /// <summary>
        /// Check if this chart can support whether the output is enabled or not.
        /// </summary>
        public const string SupportEnablingOutput = "SupportEnablingOutput";

        /// <summary>
        /// Check if parameter name should be displayed with qualified name.
        /// </summary>
        public const string DisplayParameterFullName = "DisplayParameterFullName";
    }

    #endregion
}
