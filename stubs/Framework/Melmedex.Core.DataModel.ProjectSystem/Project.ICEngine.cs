// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel;
using Melmedex.Core.Framework;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project : IDataModel
    {
        /// <summary>
        /// The state the schematic keeps for the cells that show the container and whose template reports none of its own
        /// (no status query), as the container's signals set it: outputs generated with nothing modified since its refresh
        /// make such a cell up to date (050's ICEUpdateComponentCell on the Mesh cell); a modification makes it not known again.
        /// </summary>
        private void KeepCellState(DataContainerReference container, Melmedex.ProjectSchematic.State from, Melmedex.ProjectSchematic.State to)
        {
            lock (containers) if (!staticContainers.ContainsKey(CreateSchematicCommand.StaticID)) return;
            foreach (ComponentEntity cell in Schematic.ComponentsOf(this, container))
            {
                ComponentTemplateRecord template;
                if (cell.State.State != from || Session.Current.TemplateRepository.ComponentTemplates.TryGetValue(Schematic.TemplateName(cell), out template) && template.ComponentStatusQuery != null)
                    continue;
                cell.State = new ComponentState(to, "");
            }
        }
    }
}
