using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
    /// <summary>
    /// This query provides workbench with the Data references that contain the component's properties
    ///  to be displayed in the schematic's properties view.
    /// </summary>
    [Query("GetGenericTransferComponentProperties")]
    public class GetGenericTransferComponentPropertiesQuery : IQuery
    {
        /// <summary>
        /// The component container's reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container; 

        /// <summary>
        /// The Entity from which to get the component properties.
        /// </summary>
        [Parameter]
        public Output<DataReferenceSet> PropertiesEntities;


        /// <summary>
        /// Reads the container's data references under its read lock, keeps only the
        /// external-connection entries and publishes them as the component's properties.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Declared outside the using block so the result is still reachable after the lock
            // scope ends.
            IEnumerable<DataReference> LocalDatabaseEntities;
            /// <summary>
            /// ContainerReadLock can be accessed through the Context.ContainerReadLock method. Context conditions such as
            /// IRequiresProjectOpenConditionAttribute will acquire the ContainerReadLock for you. So that you do not enter a
            /// lock twice, Context.ContainerReadLock will return a new scoped lock only if one is not currently held.
            /// </summary>
            using (context.ContainerReadLock(Container))
            {
                /// <summary>
                /// A context gives you access to the Project through the Context.Project property.
                /// </summary>
                LocalDatabaseEntities = context.Project.GetAllDataReferences(Container);
            }

            // Keeps the order in which the project returned the references, and keeps any
            // duplicates as they came.
            List<DataReference> filteredEntities = new List<DataReference>();
            /// <summary>
            /// We only need the properties of those of type ExternalConnectionRefType
            /// </summary>
            foreach (DataReference entity in LocalDatabaseEntities)
            { 
                // The type must match exactly. Every other type is dropped, so a container with no
                // such entries gives an empty list.
                if (entity.Type == Constants.ExternalConnectionRefType)  filteredEntities.Add(entity);
            }

            {
                /// <summary>
                /// DataReference of interest is this EC used to set the PropertiesEntities,
                /// (displayed in the Properties view),
                /// </summary>
                var DataReferences = new DataReferenceSet(filteredEntities);
                // The output is set on every run, even with an empty set, so the properties view
                // always gets this query's result.
                PropertiesEntities.Set(DataReferences);
            }
        }
    }
}
