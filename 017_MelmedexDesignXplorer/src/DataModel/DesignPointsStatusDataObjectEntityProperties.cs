namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity DesignPointsStatus.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DesignPointsStatusDataObjectEntityProperties
    {
        /// <summary>
        /// Design xplorer model
        /// </summary>
        public const string Model = "Model";

        /// <summary>
        /// Design points count
        /// </summary>
        public const string DesignPointsCount = "DesignPointsCount";

        /// <summary>
        /// Out of date design points count
        /// </summary>
        public const string OutOfDateCount = "OutOfDateCount";

        /// <summary>
        /// Up to date reused design points count
        /// </summary>
        public const string UpToDateReusedCount = "UpToDateReusedCount";

        /// <summary>
        /// Up to date submitted design points count
        /// </summary>
        public const string UpToDateSubmittedCount = "UpToDateSubmittedCount";

        /// <summary>
        /// Failed submitted design point count
        /// </summary>
        public const string FailedSubmittedCount = "FailedSubmittedCount";

        /// <summary>
        /// Failed design points count
        /// </summary>
        public const string Failure = "Failure";
    }

    #endregion
}
