namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity BackgroundTask.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class BackgroundTaskDataObjectEntityProperties
    {
        /// <summary>
        /// Used to query the background task (DP/XP) status on remote solve.
        /// </summary>
        public const string StandaloneStatusQuery = "StandaloneStatusQuery";

        /// <summary>
        /// Design xplorer model.
        /// </summary>
        public const string Model = "Model";

        /// <summary>
        /// Flag indicating if background task is completed or not.
        /// </summary>
        public const string IsCompleted = "IsCompleted";
    }

    #endregion
}
