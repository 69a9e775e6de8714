// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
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
            object value;
            using (context.ContainerReadLock(Entity.Container))
                value = context.Project.GetProperty(Entity, PropertyName);
            // A dictionary or list is handed out as a copy: what the caller changes reaches the entity only through SetEntityProperty.
            Type type = value == null ? null : value.GetType();
            if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                value = Activator.CreateInstance(type, value, type.GetProperty("Comparer").GetValue(value));
            else if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                value = Activator.CreateInstance(type, value);
            Output.SetIfNotNull(Value, value);
        }

        public static object InvokeAndWait(IQueryContext context, DataReference entity, string propertyName)
        {
            GetEntityPropertyQuery query = new GetEntityPropertyQuery { Entity = entity, PropertyName = propertyName, Value = new Output<object>() };
            context.InvokeAsync(query).Wait();
            return query.Value.Get();
        }
    }
}
