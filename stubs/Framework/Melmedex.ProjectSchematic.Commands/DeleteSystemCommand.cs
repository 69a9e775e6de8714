// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Removes a system, its cells and their containers from the project.</summary>
    public static partial class DeleteSystemCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference system)
        {
            var entity = (SystemEntity)context.Project.GetDataObject(system);
            var schematic = Schematic.StaticContainer(context.Project);
            // The add-ins hear which containers go before they go (a busy editor refuses the deletion).
            Melmedex.Addins.Infrastructure.Events.FrameworkEvents.Instance.Raise(context as IFullContext, new Melmedex.Core.Events.StandardEvent { Topic = "Project", Name = "SystemAboutToDelete" }
                .SetData("CommandContext", context).SetData("DataContainers", entity.ContainsContainers.AsReadOnly()));
            foreach (var container in entity.ContainsContainers.ToList())
            {
                foreach (ComponentEntity component in Schematic.ComponentsOf(context.Project, container))
                    schematic.Remove(component);
                context.Project.RemoveContainer(container);
            }
            schematic.Remove(entity);
            View.ProjectSchematicView.Refresh(context);
        }
    }
}
