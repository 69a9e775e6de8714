/*
 * Collects the entity references that describe a solution from one container and returns them as
 * one set through the output parameter. The set holds the first CFXSolutionProperties entity plus
 * the component solve settings, RSM DP update settings and expert properties references returned
 * by helper queries.
 */
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using System.Collections.Generic;
using System.Linq;


namespace Melmedex.CFX.CFXCore.Commands
{
	/// <summary>
	/// Gets the SolutionProperties
	/// </summary>
	[Query("GetSolutionProperties", Namespace = "CFX", Exposure=ExposureLevel.Internal)]
	public class GetSolutionPropertiesQuery : IQuery
	{
		/// <summary>
		/// The container to query
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// The properties entity references
		/// </summary>
		[Parameter]
		public Output<DataReferenceSet> PropertiesEntities;

        ///<inheritdoc/>
		public void Execute(IQueryContext context)
		{
            // The read lock covers every lookup, so all four references come from the same state
            // of the container.
            using (context.ContainerReadLock(Container))
            {
                // The order is fixed: solution properties first, then solve settings, RSM DP
                // update settings and expert properties.
                List<DataReference> dataRefs = new List<DataReference>();
                dataRefs.Add(ListOperations.First(context.Project.GetDataReferencesByType(Container, "CFXSolutionProperties")));
                dataRefs.Add(BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataReference(context, Container));
                dataRefs.Add(BaseGetComponentSettingsForRsmDpUpdateQuery.GetComponentSettingsForRsmDpUpdateDataReference(context, Container));
                dataRefs.Add(BaseGetExpertPropertiesQuery.GetExpertPropertiesDataReference(context, Container));
                PropertiesEntities.SetIfNotNull(new DataReferenceSet(dataRefs));
            }
		}
	}
} // Melmedex.CFX.CFXCore.Commands
