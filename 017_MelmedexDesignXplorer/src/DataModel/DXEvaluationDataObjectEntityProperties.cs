namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity DXEvaluation.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DXEvaluationDataObjectEntityProperties
    {
        /// <summary>
        /// Flag for the evaluation type.
        /// </summary>
        public const string EvaluationType = "EvaluationType";

        /// <summary>
        /// Flag for the return type.
        /// </summary>
        public const string ReturnType = "ReturnType";

        /// <summary>
        /// Flag for the evaluation in progress.
        /// </summary>
        public const string EvaluationFlag = "EvaluationFlag";

        /// <summary>
        /// Output parameter ID.
        /// </summary>
        public const string OutputParameterID = "OutputParameterID";

        /// <summary>
        /// The input data.
        /// </summary>
        public const string InputData = "InputData";

        /// <summary>
        /// The output data.
        /// </summary>
        public const string OutputData = "OutputData";

        /// <summary>
        /// Design xplorer model.
        /// </summary>
        public const string Model = "Model";
    }

    #endregion
}
