// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Resets cells: each container's add-in resets it (its journaled "Reset" method).</summary>
    public partial class ResetComponentCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference container)
        {
            context.InvokeMethodAndWait(container, "Reset", new ArgumentDictionary());
        }

        public static void InvokeAndWait(IProtectedContext context, IEnumerable<DataContainerReference> containers)
        {
            foreach (DataContainerReference container in containers.ToList())
                InvokeAndWait(context, container);
        }
    }

    /// <summary>Removes a cell from its system and the project.</summary>
    public static partial class RemoveComponentFromProjectCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference component, DataReference system)
        {
            var entity = (ComponentEntity)context.Project.GetDataObject(component);
            var systemEntity = system == null ? null : (SystemEntity)context.Project.GetDataObject(system);
            if (systemEntity != null)
                systemEntity.ContainsContainers.Remove(entity.DataContainer);
            Schematic.StaticContainer(context.Project).Remove(entity);
            context.Project.RemoveContainer(entity.DataContainer);
        }
    }

    /// <summary>Links a cell's data to another cell: the source cell's container becomes a source of the target.</summary>
    [Command("CreateTransferConnection", Namespace = "Schematic")]
    public partial class CreateTransferConnectionCommand : ICommand
    {
        [Parameter] public DataReference Source;
        [Parameter] public DataReference Target;

        public void Execute(IFullContext context)
        {
            AddSourceToComponentCommand.InvokeAndWait(context, Source, Target);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference sourceComponent, string transferName, DataReference targetComponent)
        {
            AddSourceToComponentCommand.InvokeAndWait(context, sourceComponent, targetComponent);
        }
    }
}
