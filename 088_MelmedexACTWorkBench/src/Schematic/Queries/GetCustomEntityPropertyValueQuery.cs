using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    /// <summary>
    /// This query returns the value of a property defined on a custom data entity.
    /// </summary>
    [Query("GetCustomEntityPropertyValue", Namespace = "ACT")]
    public class GetCustomEntityPropertyValueQuery : IQuery
    {
        /// <summary>The custom entity.</summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>The property name.</summary>
        [Parameter]
        public string PropertyName;

        /// <summary>The property value.</summary>
        [Parameter(IsReturnValue = true)]
        public Output<object> Value;

        public void Execute(IQueryContext context)
        {
            object value = null;
            // The lock is taken on the entity's own container, so a null Entity throws before any
            // read is made.
            using (context.ContainerReadLock(Entity.Container))
            {
                value = context.Project.GetProperty(Entity, PropertyName);
            }

            // Unlike the tracker query, this sets the output even when the property value is null.
            Value.Set(value);
        }

    }
}
