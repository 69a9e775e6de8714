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

    /// <summary>Links a cell's data to another cell: the source cell's container becomes the target's source of the
    /// data type the transfer names, and the target's add-in is told its sources changed (a link it refuses is taken back).</summary>
    [Command("CreateTransferConnection", Namespace = "Schematic")]
    public partial class CreateTransferConnectionCommand : ICommand
    {
        [Parameter] public DataReference Source;
        [Parameter] public string TransferName;
        [Parameter] public DataReference Target;

        public void Execute(IFullContext context)
        {
            var source = (ComponentEntity)context.Project.GetDataObject(Source);
            var target = (ComponentEntity)context.Project.GetDataObject(Target);
            List<DataContainerReference> list;
            if (!target.Sources.TryGetValue(TransferName, out list))
                target.Sources[TransferName] = list = new List<DataContainerReference>();
            if (list.Contains(source.DataContainer))
                return;
            list.Add(source.DataContainer);
            try
            {
                Schematic.SignalSourcesChanged(context, target);
            }
            catch
            {
                list.Remove(source.DataContainer);
                throw;
            }
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference sourceComponent, string transferName, DataReference targetComponent)
        {
            context.InvokeAsync(new CreateTransferConnectionCommand { Source = sourceComponent, TransferName = transferName, Target = targetComponent }).Wait();
        }
    }
}
