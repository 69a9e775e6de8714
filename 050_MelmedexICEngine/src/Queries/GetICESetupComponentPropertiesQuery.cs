/*
 * Returns, as a one-element set, the first ICESetupData data reference in the given container,
 * read while holding the container's read lock.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Scripting;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;

namespace Melmedex.ICEngine.Queries
{
	[Query("GetICESetupComponentProperties")]
	public partial class GetICESetupComponentPropertiesQuery: IQuery
	{
		[Parameter]
		public DataContainerReference Container;

		[Parameter]
		public Output<DataReferenceSet> PropertiesEntities;

		public void Execute(IQueryContext context)
		{
			using(context.ContainerReadLock(Container))
			{
                // Only the first match is used; any further ICESetupData entries are ignored.
                DataReference dataRef = context.Project.GetDataReferencesByType(Container, "ICESetupData")[0];
				PropertiesEntities.Set(new DataReferenceSet(new DataReference[]
				{
					dataRef
				}));
			}
		}
	}
}
