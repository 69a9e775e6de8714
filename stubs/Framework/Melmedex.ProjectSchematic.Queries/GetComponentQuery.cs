// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The cell of a system by its component name, or null.</summary>
    [Query("GetComponent", Namespace = "Schematic")]
    public partial class GetComponentQuery : IQuery
    {
        [Parameter]
        public DataReference System;

        [Parameter]
        public string Name;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> Component;

        public void Execute(IQueryContext context)
        {
            SystemEntity system = context.Project.Bind<SystemEntity>(System);
            ComponentEntity cell = Schematic.Components(context.Project).FirstOrDefault(c => system.ContainsContainers.Contains(c.DataContainer) && Schematic.IsNamed(context.Project, c, Name));
            Output.SetIfNotNull(Component, cell == null ? null : cell.GetDataReference());
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataReference System, string Name)
        {
            GetComponentQuery query = new GetComponentQuery { System = System, Name = Name, Component = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.Component.Get();
        }
    }
}
