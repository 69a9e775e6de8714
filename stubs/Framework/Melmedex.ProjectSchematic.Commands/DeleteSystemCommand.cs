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
            foreach (var container in entity.ContainsContainers.ToList())
            {
                foreach (ComponentEntity component in Schematic.ComponentsOf(context.Project, container))
                    schematic.Remove(component);
                context.Project.RemoveContainer(container);
            }
            schematic.Remove(entity);
        }
    }
}
