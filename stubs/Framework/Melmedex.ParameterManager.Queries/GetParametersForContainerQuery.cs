// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The parameters defined on entities of a container.</summary>
    [Query("GetParametersForContainer", Namespace = "Parameters")]
    public partial class GetParametersForContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReferenceSet> Parameters;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Parameters, new DataReferenceSet(ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>()
                .Where(p => p.Entity != null && Container.Equals(p.Entity.Container)).Select(p => p.GetDataReference())));
        }

        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetParametersForContainerQuery query = new GetParametersForContainerQuery { Container = Container, Parameters = new Output<DataReferenceSet>() };
            context.InvokeAsync(query).Wait();
            return query.Parameters.Get();
        }
    }
}
