/*
 * Collects the distinct Teamcenter connection strings held by the geometry data of each Geometry
 * container in the project and returns them as this query's output.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.DesignModeler.Utilities.CAD;

namespace Melmedex.DesignModeler.Core.Queries
{
    /// <summary>
    /// A query that returns all Teamcenter geometry connection data
    /// </summary>
    [Query("GetAllTeamcenterConnections", Namespace = "Project", Exposure = ExposureLevel.Internal)]
    public class GetTeamcenterConnectionsQuery : IQuery
    {
        /// <summary>
        /// A list of Teamcenter source strings
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> Output;

        /// <summary>
        /// performs the query
        /// </summary>
        /// <param name="context">Environment context used to perform the query</param>
        public void Execute(IQueryContext context)
        {
            List<string> tcConnectionNamesList = new List<string>();

            foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry"))
            {
                // Each container's "Geometry" data entry is bound to a GeometryDataObject so its
                // TeamcenterConnection value can be read.
                DataReference geometryDataRef = Addin.GetDataReferenceFromContainer(context, container, "Geometry");
                GeometryDataObject geometryDataObject = context.Project.Bind<GeometryDataObject>(geometryDataRef);
                // Only values accepted by IsTeamcenterFile are kept, and the Exists check drops
                // repeats, so two containers sharing one connection yield a single entry.
                if (CadUtilities.IsTeamcenterFile(geometryDataObject.TeamcenterConnection) && !tcConnectionNamesList.Exists(str => geometryDataObject.TeamcenterConnection == str))
                {
                    tcConnectionNamesList.Add(geometryDataObject.TeamcenterConnection);
                }
            }
            
            // The list keeps first-seen order and is empty when no container qualifies.
            Output.Set(tcConnectionNamesList);
        }
    }
}
