using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Query to return the data reference to the acp import options
    /// </summary>
    [Query(Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "GetACPImportOptions")]
    public class GetACPImportOptions : IQuery
    {
        /// <summary>
        /// Data Container for a Model component.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The entity of interest.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// The Data Entity containing settings for this component.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        /// <summary>
        /// Executes the query to return an entity from the container.
        /// </summary>
        /// <param name="context">The query context.</param>
        public void Execute(IQueryContext context)
        {
            // The read lock covers both the lookup and setting the output, so the returned
            // reference comes from one consistent view of the container.
            using (context.ContainerReadLock(Container))
            {
                var dataReferences = context.Project.GetDataReferencesByType(Container, "ACPImportOptions");
                // Matching is by exact, case-sensitive name; if several entries share the name,
                // the first one returned wins.
                var dataReference = dataReferences.FirstOrDefault(reference => reference.Name == Name);

                // A missing entry is an error rather than a null result, so callers never receive
                // an empty reference.
                if (dataReference == null)
                {
                    throw new ArgumentException(Message.Format("{0} does does not contain the required entity type {1}.", Container.Name,
                        "ACPImportOptions"));
                }

                // Set is used here, unlike SetIfNotNull, so the return value is expected to be
                // bound.
                DataEntity.Set(dataReference);
            }
        }
    }
}
