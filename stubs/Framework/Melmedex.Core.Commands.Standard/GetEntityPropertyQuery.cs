// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    /// <summary>Reads one [Spec] property of a data object.</summary>
    [Query("GetEntityProperty")]
    public partial class GetEntityPropertyQuery : IQuery
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public string PropertyName;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<object> Value;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Entity.Container))
                Output.SetIfNotNull(Value, context.Project.GetProperty(Entity, PropertyName));
        }

        public static object InvokeAndWait(IQueryContext context, DataReference entity, string propertyName)
        {
            GetEntityPropertyQuery query = new GetEntityPropertyQuery { Entity = entity, PropertyName = propertyName, Value = new Output<object>() };
            context.InvokeAsync(query).Wait();
            return query.Value.Get();
        }
    }
}
