namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// APIP IOptimizationMethodFeature
    /// </summary>
    public interface IOptimizationMethodFeature : IMethodFeature
    {
        /// <summary>
        /// Refresh the number of permutations associated with the current levels/sampling settings
        /// </summary>
        /// <param name="context">The query context.</param>
        void RefreshNumberOfPermutations(IQueryContext context);

        /// <summary>
        /// Gets if the Optimization Feature can provide a starting point.
        /// </summary>
        /// <returns>bool.</returns>
        bool HasStartingPoint();

        /// <summary>
        /// Gets if the Optimization Feature can provide a importance on objective.
        /// </summary>
        /// <returns>bool.</returns>
        bool HasImportanceOnObjective();

        /// <summary>
        /// Gets if the Optimization Feature can provide a importance on constraint.
        /// </summary>
        /// <returns>bool.</returns>
        bool HasImportanceOnConstraint();

        /// <summary>
        /// Gets if the Optimization Feature can provide a constraint handling method.
        /// </summary>
        /// <returns>bool.</returns>
        bool HasConstraintHandling();

        /// <summary>
        /// return the x axis description required for the history chart
        /// </summary>
        /// <returns>x axis description</returns>
        HistoryChartDataObject.XAxisDescription HistoryChartDescriptionOnXAxis();

        /// <summary>
        /// Get definition of optimizer (adaptator between 373/612 and 211 features)
        /// </summary>
        BaseOptimizerDefinition GetOptimizerDefinition();

        // Called when a Refresh() is called on isolated features and a Goal has been edited
        // This is used to make sure that user defined Gradient objectives (as opposed to known, or standard objectives, which are automatically handled) are still using the correct base
        // point. When the user edits a goals target, the last step becomes the new starting point. Some defined goals in C(User) create their own reference and therefore must observe
        // the change of the goals target.
        /// <summary>
        /// Refresh after goal edited.
        /// </summary>
        /// <param name="checker">The checker that dispatch event.</param>
        void RefreshAfterGoalEdited(object checker);

        // Called when a Refresh() is called on isolated features and a ParameterRelationship has been updated
        //
        /// <summary>
        /// Refreshes when parameter relationship edited.
        /// </summary>
        /// <param name="cache">The Parameter relationshop cache.</param>
        void RefreshAfterParameterRelationshipEdited(ParameterRelationshipDataCache cache);

        /// <summary>
        /// Create a convergence history chart.
        /// </summary>
        /// <param name="context">The set of Execution Environment responsibilities understood by execution time features.</param>
        /// <param name="evalContainer">Evaluation Container.</param>
        void CreateConvergenceChart(IFullContext context, EvaluationContainer evalContainer);

        /// <summary>
        /// Get the convergence chart data object.
        /// </summary>
        /// <returns>Convergence Chart trace if it exists, null otherwise.</returns>
        DataReference GetConvergenceChart();
    }

}
