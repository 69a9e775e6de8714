namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The names of the evaluation entity's properties that a caller sets to ask for an evaluation: what it
    /// returns, the entity it reads and the entity it fills.
    /// </summary>
    public static class DXEvaluator
    {
        public const string CPropertyReturnType = DXEvaluationDataObjectEntityProperties.ReturnType;
        public const string CPropertyInputData = DXEvaluationDataObjectEntityProperties.InputData;
        public const string CPropertyOutputData = DXEvaluationDataObjectEntityProperties.OutputData;
    }
}
