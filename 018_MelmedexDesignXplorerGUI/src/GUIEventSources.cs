namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Strings containing the names of the (internally-generated) DX event sources
    /// </summary>
    public static class GUIEventSources
    {
        /// <summary>
        /// Event source names; observers compare against these strings, so changing a value breaks
        /// matching.
        /// </summary>
        public const string PropertiesModel = "PropertiesModel";

        /// <summary>
        /// Names the source of events raised when a chart parameter operation is disabled.
        /// </summary>
        public const string DisableChartParameterOperation = "DisableChartParameterOperation";

        /// <summary>
        /// Designates operations pertaining to responses to changes in the SetCurrentPoint operation
        /// </summary>
        public const string OnContextChangeSetCurrentPoint = "OnContextChange.SetCurrentPoint";

        /// <summary>
        /// Designates operations pertaining to responses to the CleanUp operation
        /// </summary>
        public const string OnContextChangeCleanUp = "OnContextChange.CleanUp";
    }
}
