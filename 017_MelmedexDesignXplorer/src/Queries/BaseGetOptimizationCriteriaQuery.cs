using Melmedex.Core;
using Melmedex.Core.Commands;

using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    public abstract class BaseGetOptimizationCriteriaQuery : IQuery
    {
        /// <summary>
        /// Model for which to return optimization criteria.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// Whether to return only criteria that are alive.
        /// </summary>
        [Parameter(Default = true, Exposure = ExposureLevel.Internal, IsOptional = true)]
        public bool AliveCriteriaOnly;

        /// <summary>
        /// The calculated Optimization Criteria. They are cached in a DataReferenceSet.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "criteria")]
        public Output<DataReferenceSet> OptimizationCriteria;

        public void Execute(IQueryContext context)
        {
            ModelContainer modelContainer = null;

            // Get the container object;
            using (context.ContainerReadLock(Model.Container))
            {
                // The lookup runs under a read lock on the model's container, which is released
                // when the using block ends, before the criteria are read.
                modelContainer = context.Project.GetContainerObject(Model.Container, "DesignXplorer_MagicKey") as ModelContainer;
            }

            // The result is null when the lookup fails or the object is not a ModelContainer.
            // AliveCriteriaOnly defaults to true, so only alive criteria are returned unless it is
            // set to false.
            Output.SetIfNotNull(OptimizationCriteria, modelContainer == null ? null : modelContainer.GetAliveOptimizationCriteria(AliveCriteriaOnly));
        }

    }
}
