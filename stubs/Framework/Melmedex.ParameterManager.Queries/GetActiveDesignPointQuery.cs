// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    [Query("GetActiveDesignPoint", Namespace = "Parameters")]
    public partial class GetActiveDesignPointQuery : IQuery
    {
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> DesignPoint;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(DesignPoint, DesignPointEntity.Active(context.Project).GetDataReference());
        }

        public static DataReference InvokeAndWait(IQueryContext context)
        {
            var query = new GetActiveDesignPointQuery { DesignPoint = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.DesignPoint.Get();
        }
    }
}
