// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The parameters defined on one property of an entity.</summary>
    [Query("GetParametersForEntityProperty", Namespace = "Parameters")]
    public partial class GetParametersForEntityPropertyQuery : IQuery
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public string Property;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReferenceSet> Parameters;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Parameters, new DataReferenceSet(ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>()
                .Where(p => Entity.Equals(p.Entity) && p.Property == Property).Select(p => p.GetDataReference())));
        }

        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference Entity, string Property)
        {
            GetParametersForEntityPropertyQuery query = new GetParametersForEntityPropertyQuery { Entity = Entity, Property = Property, Parameters = new Output<DataReferenceSet>() };
            context.InvokeAsync(query).Wait();
            return query.Parameters.Get();
        }
    }
}
