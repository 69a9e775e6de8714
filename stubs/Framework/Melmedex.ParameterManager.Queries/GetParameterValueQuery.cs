// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The parameter's value in the current design point.</summary>
    [Query("GetParameterValue", Namespace = "Parameters")]
    public partial class GetParameterValueQuery : IQuery
    {
        [Parameter]
        public DataReference Parameter;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<object> Value;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Value, ParameterValues.Get(context.Project, context.Project.Bind<ParameterEntity>(Parameter)));
        }

        public static object InvokeAndWait(IQueryContext context, DataReference Parameter)
        {
            GetParameterValueQuery query = new GetParameterValueQuery { Parameter = Parameter, Value = new Output<object>() };
            context.InvokeAsync(query).Wait();
            return query.Value.Get();
        }
    }
}
