// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>A system's container for one of its cells, by the cell's component template name: what a journal's system.GetContainer does.</summary>
    [Query("GetContainer", Namespace = "Schematic")]
    public partial class GetContainerQuery : IQuery
    {
        [Parameter]
        public DataReference System;

        [Parameter]
        public string ComponentName;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> Container;

        public void Execute(IQueryContext context)
        {
            ComponentEntity cell = Schematic.Components(context.Project).FirstOrDefault(c => System.Equals(c.System) && c.BaseName == ComponentName);
            if (cell == null)
                throw new CommandArgumentException("The system has no cell " + ComponentName + ".");
            Output.SetIfNotNull(Container, cell.DataContainer);
        }
    }
}
