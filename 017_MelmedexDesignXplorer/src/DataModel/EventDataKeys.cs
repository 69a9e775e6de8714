namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.Utils;

    /// <summary>
    /// Define inter-commands dictionnaries keys
    /// </summary>
    internal static class EventDataKeys
    {
        /// <summary>
        /// The Step event data key.
        /// </summary>
        public const string StepDataKey = "Step";

        /// <summary>
        /// The ForceData event data key.
        /// </summary>
        public const string ForceDataKey = "Force";

        /// <summary>
        /// The CommandContext event data key.
        /// </summary>
        public const string CommandContextDataKey = "CommandContext";

        /// <summary>
        /// The DesignSet event data key.
        /// </summary>
        public const string DesignSetDataKey = "DesignSet";

        /// <summary>
        /// The IsRsm event data key.
        /// </summary>
        public const string IsRsmDataKey = "IsRsm";

        /// <summary>
        /// The Model event data key.
        /// </summary>
        public const string ModelDataKey = "Model";

        /// <summary>
        /// The RefreshOnly event data key.
        /// </summary>
        public const string RefreshOnlyDataKey = "RefreshOnly";

        /// <summary>
        /// The Chart event data key.
        /// </summary>
        public const string ChartDataKey = "Chart";

        /// <summary>
        /// The ModifiedPreferences
        /// </summary>
        public const string ModifiedPreferencesDataKey = "ModifiedPreferences";
    }

}
