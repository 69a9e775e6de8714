// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class UpdateComponentCommand
    {
        /// <summary>The cell, of this one and those upstream of it, that needs attention, or null: the schematic updates
        /// no cell that needs attention, nor one downstream of it.</summary>
        private static ComponentEntity CellNeedingAttention(IQueryContext context, ComponentEntity cell, HashSet<ComponentEntity> seen)
        {
            if (!seen.Add(cell)) return null;
            State state = GetComponentStateQuery.InvokeAndWait(context, cell.GetDataReference()).State;
            if (state == State.Attention || state == State.NeedsAttention || state == State.AttentionRequired) return cell;
            foreach (DataContainerReference source in cell.Sources.Values.SelectMany(s => s).Distinct())
                foreach (ComponentEntity upstream in Schematic.ComponentsOf(context.Project, source))
                {
                    ComponentEntity found = CellNeedingAttention(context, upstream, seen);
                    if (found != null) return found;
                }
            return null;
        }
    }
}
