// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>Whether the cell's container belongs to more than one system.</summary>
    [Query("IsComponentShared", Namespace = "Schematic")]
    public partial class IsComponentSharedQuery : IQuery
    {
        [Parameter]
        public DataReference Component;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> IsShared;

        public void Execute(IQueryContext context)
        {
            ComponentEntity cell = context.Project.Bind<ComponentEntity>(Component);
            int systems = Schematic.StaticContainer(context.Project).GetDataObjectsByType<SystemEntity>().Count(s => s.ContainsContainers.Contains(cell.DataContainer));
            Output.SetIfNotNull(IsShared, systems > 1);
        }

        public static bool InvokeAndWait(IQueryContext context, DataReference Component)
        {
            var query = new IsComponentSharedQuery { Component = Component, IsShared = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.IsShared.Get();
        }
    }
}
