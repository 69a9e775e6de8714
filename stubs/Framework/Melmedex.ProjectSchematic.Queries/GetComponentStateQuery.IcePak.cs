// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetComponentStateQuery
    {
        /// <summary>
        /// The state the schematic keeps for the cell; where it has none yet, the state the cell's
        /// add-in reports through the status query of its component template.
        /// </summary>
        private static ComponentState StateOf(IQueryContext context, ComponentEntity cell)
        {
            ComponentTemplateRecord template;
            if (cell.State.State != ProjectSchematic.State.Unknown || !Melmedex.Core.Framework.Session.Current.TemplateRepository.ComponentTemplates.TryGetValue(Melmedex.ProjectSchematic.Schematic.TemplateName(cell), out template) || template.ComponentStatusQuery == null)
                return KeptState(context, cell);
            IQuery query = (IQuery)Activator.CreateInstance(template.ComponentStatusQuery);
            FieldInfo container = query.GetType().GetFields().FirstOrDefault(f => f.FieldType == typeof(DataContainerReference));
            FieldInfo state = query.GetType().GetFields().FirstOrDefault(f => f.FieldType == typeof(Output<ComponentState>));
            if (container == null || state == null)
                return cell.State;
            container.SetValue(query, cell.DataContainer);
            state.SetValue(query, new Output<ComponentState>());
            // A status query that takes the schematic's default state gets the kept one (its state and quick help).
            FieldInfo defaultState = query.GetType().GetField("DefaultState");
            if (defaultState != null && defaultState.FieldType == typeof(Dictionary<string, object>))
                defaultState.SetValue(query, new Dictionary<string, object> { { "State", cell.State.State }, { "ComponentQuickHelpId", cell.State.ComponentQuickHelpId } });
            else if (defaultState != null && defaultState.FieldType == typeof(ComponentState))
                defaultState.SetValue(query, cell.State);
            context.InvokeAsync(query).Wait();
            return ((Output<ComponentState>)state.GetValue(query)).Get() ?? cell.State;
        }

        /// <summary>Whether a cell upstream of this one needs attention (the walk of UpdateComponentCommand's, over the cells' own states).</summary>
        private static bool UpstreamNeedsAttention(IQueryContext context, ComponentEntity cell, HashSet<ComponentEntity> seen)
        {
            foreach (DataContainerReference source in cell.Sources.Values.SelectMany(s => s).Distinct())
                foreach (ComponentEntity upstream in Schematic.ComponentsOf(context.Project, source))
                {
                    if (!seen.Add(upstream)) continue;
                    ProjectSchematic.State state = StateOf(context, upstream).State;
                    if (state == ProjectSchematic.State.Attention || state == ProjectSchematic.State.NeedsAttention || state == ProjectSchematic.State.AttentionRequired ||
                        UpstreamNeedsAttention(context, upstream, seen))
                        return true;
                }
            return false;
        }
    }
}
