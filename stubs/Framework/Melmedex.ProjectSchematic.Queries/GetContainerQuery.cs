// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>
    /// The container of one cell of a system, as a journal reaches it: the system by its reference, its name (as the
    /// schematic shows it: its display text) or its directory name, the cell by its component name.
    /// </summary>
    [Query("GetContainer", Namespace = "Schematic")]
    public partial class GetContainerQuery : IQuery
    {
        [Parameter]
        public object System;

        [Parameter]
        public string ComponentName;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> Container;

        public void Execute(IQueryContext context)
        {
            DataReference reference = System as DataReference;
            SystemEntity system = reference != null ? context.Project.Bind<SystemEntity>(reference)
                : Schematic.StaticContainer(context.Project).GetDataObjectsByType<SystemEntity>().LastOrDefault(s => s.DisplayText == (string)System || s.DirectoryName == (string)System);
            if (system == null) throw new CommandArgumentException("No system is named '" + System + "'.");
            ComponentEntity cell = Schematic.Components(context.Project).FirstOrDefault(c => Schematic.IsNamed(context.Project, c, ComponentName) && system.ContainsContainers.Contains(c.DataContainer));
            if (cell == null) throw new CommandArgumentException("The system '" + System + "' has no component '" + ComponentName + "'.");
            Output.SetIfNotNull(Container, cell.DataContainer);
        }
    }
}
