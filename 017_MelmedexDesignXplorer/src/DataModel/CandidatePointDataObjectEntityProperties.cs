namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity CandidatePoint.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class CandidatePointDataObjectEntityProperties
    {
        /// <summary>
        /// Flag for the candidate point being a starting point.
        /// </summary>
        public const string IsStartingPoint = "IsStartingPoint";
    }

    #endregion
}
