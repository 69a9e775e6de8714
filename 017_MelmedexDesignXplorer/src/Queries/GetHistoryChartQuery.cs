using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Queries
{
	/// <summary>
	/// Get the DataReference of the HistoryChart associated with an OptimizationCriterion.
	/// An exception is thrown if the entity is not found.
	/// </summary>
	/// <example>
	/// <para>
	/// The following example shows how the user can get a HistoryChart to export its data as .csv file.
	/// </para>
	/// <code>
	///     system = GetSystem(Name="RSO")
	///     optimization = system.GetContainer(ComponentName="Optimization")
	///     optimizationModel = optimization.GetModel()
	///     parameter = optimizationModel.GetParameter(Name="P3")
	///     criterion = parameter.GetOptimizationCriterion()
	///     historyChart = criterion.GetChart()
	///     historyChart.ExportData(FileName="D:/Temp/HistoryChart.csv")
	/// </code>
	/// </example>
	[Query("GetHistoryChart", Namespace = "Parameters",
			Exposure = Core.DataSpecs.ExposureLevel.Internal)]
	[Melmedex.Core.Commands.DataEntityMethodForJournaling(
		"Melmedex.DesignXplorer.Commands.Addin:Optimization",
		"OptimizationCriterion", "GetChart")]
	public partial class GetHistoryChartQuery : IQuery
	{
		/// <summary>
		/// Parent OptimizationCriterion entity.
		/// </summary>
		[Parameter]
		public Melmedex.Core.DataModel.DataReference OptimizationCriterion;

		/// <summary>
		/// The DataReference of the OptimizationCriterion.
		/// </summary>
		[Parameter(IsReturnValue = true, ReturnValueVariableName = "chart")]
		public Output<Melmedex.Core.DataModel.DataReference> Chart;
		
		/// <summary>
		/// Execute this query.
		/// </summary>
		public void Execute(IQueryContext context)
		{
			DataModel.EvaluationContainer evaluationContainer =
				Commands.Addin.GetEvaluationContainerObject(context, OptimizationCriterion);

			if (evaluationContainer != null)
			{
				// Only HistoryChartDataObject entries of the container are searched.
				foreach (Melmedex.DesignXplorer.DataModel.HistoryChartDataObject hdo in
					evaluationContainer.GetDataObjectsByType<Melmedex.DesignXplorer.DataModel.HistoryChartDataObject>())
				{
					Melmedex.Core.DataModel.DataReference dr = hdo.GetDataReference();

					// The first chart whose criterion equals the requested reference wins; any
					// later duplicates are ignored.
					if (hdo.OptimizationCriterion == OptimizationCriterion)
					{
						// SetIfNotNull leaves the output untouched when the reference is null, yet
						// the query still returns without throwing.
						Output.SetIfNotNull(Chart, dr);
						// Returning here is what keeps a found chart from falling through to the
						// exception below.
						return;
					}
				}
			}
			// Reached when the container is null, holds no history chart, or no chart matches the
			// criterion; a null container is reported the same way as an unmatched one.
			throw new System.ArgumentException(Core.Locale.Message.Format(
				"HistoryChart of OptimizationCriterion {0} not found.", OptimizationCriterion.Name));
		}
	}
}
