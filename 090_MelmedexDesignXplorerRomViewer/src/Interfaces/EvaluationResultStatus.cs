namespace Melmedex.DesignXplorer.RomViewer.Interfaces
{
    /// <summary>
    /// Represent Evaluation's result status
    /// </summary>
    public enum EvaluationResultStatus
    {
        /// <summary>
        /// The starting state, before Evaluate is called.
        /// </summary>
        NotEvaluated,
        InProgress,
        Evaluated,
        Failed
    }
}
