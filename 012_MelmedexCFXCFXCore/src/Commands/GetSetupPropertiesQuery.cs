using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using System.Linq;


namespace Melmedex.CFX.CFXCore.Commands
{
	/// <summary>
	/// Gets the Setup properties
	/// </summary>
	[Query("GetSetupProperties", Namespace = "CFX", Exposure=ExposureLevel.Internal)]
	public class GetSetupPropertiesQuery : IQuery
	{
		/// <summary>
		/// The container to query
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// The properties entity reference
		/// </summary>
		[Parameter]
		public Output<DataReference> PropertiesEntity;

        ///<inheritdoc/>
		public void Execute(IQueryContext context)
		{
            // The read lock keeps the container from changing while its property records are
            // looked up.
            using (context.ContainerReadLock(Container))
            {
                // Only the first CFXSetupProperties record is returned; any further ones of that
                // type are ignored.
                PropertiesEntity.Set(ListOperations.First(context.Project.GetDataReferencesByType(Container, "CFXSetupProperties")));
            }
		}
	}
} // Melmedex.CFX.CFXCore.Commands
