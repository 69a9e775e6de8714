using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    // The user queries work on a DataContainer, so this can be exposed directly to the Journal/Command API.
    [Query("GetAllSolutionInformation",
           Namespace = "MultiphysicsCoupling",
           Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "GetAllSolutionInformation")]
    public class GetSolutionInformations : IQuery
    {
        /// <summary>
        /// System Coupling Solution Container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Collection of the solution informations in the container.
        /// </summary>
        [Parameter(IsReturnValue=true)]
        public Output<DataReferenceSet> SolutionInformations;

        /// <summary>
        /// Returns the collection of solution information entities in a container. If no solution information entities are
        /// in the container, the collection is empty.
        /// </summary>
        /// <param name="context">Execution context, providing services to the query.</param>
        public void Execute(IQueryContext context)
        {
            // Rejects a container that is not of the Solution type before any data is read, so a
            // wrong reference fails here rather than yielding an unrelated set.
            QueryHelper.ValidateContainerArgument(Container, "Melmedex.MultiphysicsCoupling.Core.Addin:Solution");

            // Collects only entries of type "SolutionInformation"; per the query's contract the
            // set is empty, not null, when the container holds none.
            var list = QueryHelper.GetDataRefrenceSetFromContainer(context, Container, "SolutionInformation");

            // The output is set only when the caller asked for it and the list is non-null.
            Output.SetIfNotNull(SolutionInformations, list);
        }
    }
}
