using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MultiphysicsCoupling.Core.Queries;

///<summary>
/// Returns the collection of convergence charts in a container. If no convergence charts are in the container, the collection is empty.
///</summary>
[Query("GetConvergenceChartsQuery", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Exposed)]
[DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "GetConvergenceCharts")]
public class GetConvergenceChartsQuery : IQuery
{
	/// <summary>
	/// System coupling solution container
	/// </summary>
	[Parameter]
	public DataContainerReference? Container;

	/// <summary>
	/// Collection of the convergence charts in the container.
	/// </summary>
	[Parameter(IsReturnValue = true)]
	public Output<DataReferenceSet?> ConvergenceCharts = null!;

	/// <summary>
	/// Execute the command to return the convergence charts within a container.
	/// </summary>
	/// <param name="context">The query context</param>
	public void Execute(IQueryContext context)
	{
		// Validation runs before any lookup so a container of the wrong type is rejected up front,
		// rather than being searched for "ConvergenceChart" entries.
		QueryHelper.ValidateContainerArgument(Container!, "Melmedex.MultiphysicsCoupling.Core.Addin:Solution");

		// Charts are fetched by the "ConvergenceChart" type name; renaming that data type breaks
		// this lookup.
		var convergencCharts = QueryHelper.GetDataRefrenceSetFromContainer(context, Container, "ConvergenceChart");

		// The output is set only when the lookup yields a set, so a null result leaves
		// ConvergenceCharts unassigned instead of explicitly null.
		Output.SetIfNotNull(ConvergenceCharts, convergencCharts);
	}
}
