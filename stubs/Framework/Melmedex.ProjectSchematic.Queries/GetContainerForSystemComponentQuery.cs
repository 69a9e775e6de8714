// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The container of the system's cell of that component name (GetContainerQuery).</summary>
    public static partial class GetContainerForSystemComponentQuery
    {
        public static DataContainerReference InvokeAndWait(IQueryContext context, DataReference system, string componentName)
        {
            var query = new GetContainerQuery { System = system, ComponentName = componentName, Container = new Output<DataContainerReference>() };
            context.InvokeAsync(query).Wait();
            return query.Container.Get();
        }

        public static DataContainerReference InvokeAndWait(DataReference system, string componentName)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, system, componentName);
        }
    }
}
