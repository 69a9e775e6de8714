/*
 * Looks up the project container named by the Container parameter, picks out its
 * AUTODYNResultsDataObject through ListOperations.GetSingleItem, and hands back that object's data
 * reference through the Component output. When the container lookup returns null, the query sets
 * no output at all.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;

namespace Melmedex.AUTODYN.Commands
{
	/// <summary>
	/// Returns a reference to an AutodynAnalysis data entity within the container.
	/// </summary>
	[Query("GetAutodynAnalysis", Namespace = "Autodyn", Exposure = Core.DataSpecs.ExposureLevel.Expert, DeprecatedAlias = "GetAnalysis")]
	[DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results", "GetAutodynAnalysis")]
	public class GetResultsObjectQuery : IQuery
    {
		[Parameter]
		public DataContainerReference Container = null;
		/// <description>
		/// A reference to the AutodynAnalysis data entity.
		/// </description>
		[Parameter(IsReturnValue = true)]
		public Output<DataReference> Component = null;

        #region IQuery
        public void Execute(IQueryContext context)
		{
			// The direct cast throws InvalidCastException if the returned object is not a
			// DataObjectContainer; a null result passes through as null.
			DataObjectContainer componentContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, "AUTODYN internal string constant");

#pragma warning disable 612,618
			// A missing container leaves Component unset rather than failing.
			if (componentContainer != null)
			{
				AUTODYNResultsDataObject analysisComponent = ListOperations.GetSingleItem(componentContainer.GetDataObjectsByType<AUTODYNResultsDataObject>());
				Output.SetIfNotNull(Component, analysisComponent.GetDataReference());
			}
#pragma warning restore 612,618
        }
        #endregion
    }
}
