using System;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.FEModeler.Core.Queries
{
	/// <summary>
	/// Returns the reference of the container's FEMModel data entity.
	/// </summary>
	[DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "GetFEMModel")]
	[Query("GetFEMModel", Namespace = "FEModeler", DeprecatedAlias="GetModel")]
	public class GetFEMModelQuery : IQuery
	{
		/// <summary>
		/// Container DataReference
		/// </summary>
		[Parameter]
		public DataContainerReference Container;
		/// <summary>
		/// Name of the entity
		/// </summary>
		[Parameter]
		public string Name;
		/// <summary>
		/// The reference of the FEMModel data entity
		/// </summary>
		[Parameter(IsReturnValue = true)]
		public Output<DataReference> Model;
		
		/// <param name="context">Provides methods and parameters for execution of a Query.</param>
		public void Execute(IQueryContext context)
		{
			// The lock is held only while the search runs.
			using (context.ContainerReadLock(Container))
			{
foreach(DataReference dr in context.Project.GetDataReferencesByType(Container, "FEMModel"))
			{
				// The comparison is ordinal and case-sensitive, and the first match wins, so a
				// duplicate name returns whichever the project enumerates first.
				if (dr.Name==Name) {
					Model.Set(dr); return;}
			}
			}
	// Reached only when no FEMModel in the container matches Name, after the read lock has been
	// released.
	throw new System.ArgumentException(Message.Format("Model of name {0} not found in container {1}.", new object[]{Name,Container.Name}));
	}
	}
}
