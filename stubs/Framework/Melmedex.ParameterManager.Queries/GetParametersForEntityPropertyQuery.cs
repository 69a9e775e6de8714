// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The parameters that stand for one property of an entity.</summary>
    [Query("GetParametersForEntityProperty", Namespace = "Parameters")]
    public partial class GetParametersForEntityPropertyQuery : IQuery
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public string Property;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ReadOnlyCollection<DataReference>> Parameters;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Parameters, ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>()
                .Where(p => Equals(p.Entity, Entity) && p.Property == Property).Select(p => p.GetDataReference()).ToList().AsReadOnly());
        }

        public static ReadOnlyCollection<DataReference> InvokeAndWait(IQueryContext context, DataReference Entity, string Property)
        {
            var query = new GetParametersForEntityPropertyQuery { Entity = Entity, Property = Property, Parameters = new Output<ReadOnlyCollection<DataReference>>() };
            context.InvokeAsync(query).Wait();
            return query.Parameters.Get();
        }
    }
}
