namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class HistoryChartDataObjectEntityProperties
    {
        /// <summary>
        /// The OptimizationCriterion property constant.
        /// </summary>
        public const string OptimizationCriterion = "OptimizationCriterion";
        /// <summary>
        /// The XAxis property constant.
        /// </summary>
        public const string XAxis = "XAxis";
        /// <summary>
        /// The YLeftAxis property constant.
        /// </summary>
        public const string YLeftAxis = "YLeftAxis";
        /// <summary>
        /// The DataVariables property constant.
        /// </summary>
        public const string DataVariables = "DataVariables";
        /// <summary>
        /// The CurveVariables property constant.
        /// </summary>
        public const string CurveVariables = "CurveVariables";
        /// <summary>
        /// The GoalCurveVariables property constant.
        /// </summary>
        public const string GoalCurveVariables = "GoalCurveVariables";
        /// <summary>
        /// The ConstraintCurveVariables property constant.
        /// </summary>
        public const string ConstraintCurveVariables = "ConstraintCurveVariables";
        /// <summary>
        /// The BoundCurveVariables property constant.
        /// </summary>
        public const string BoundCurveVariables = "BoundCurveVariables";
        /// <summary>
        /// The CandidatesCurveVariables property constant.
        /// </summary>
        public const string CandidatesCurveVariables = "CandidatesCurveVariables";
        /// <summary>
        /// The ResponseSurfaceCurveVariables property constant.
        /// </summary>
        public const string ResponseSurfaceCurveVariables="ResponseSurfaceCurveVariables";
    }


}
