// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>
    /// A cell's state as its add-in reports it: the status query of the cell's component template,
    /// given the cell's recorded state as the default; the recorded state where the template has none.
    /// </summary>
    [Query("GetSystemComponentState", Namespace = "Schematic")]
    public partial class GetSystemComponentStateQuery : IQuery
    {
        [Parameter]
        public DataReference Component;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        public void Execute(IQueryContext context)
        {
            ComponentEntity cell = context.Project.Bind<ComponentEntity>(Component);
            ComponentTemplateRecord template;
            if (!Melmedex.Core.Framework.Session.Current.TemplateRepository.ComponentTemplates.TryGetValue(Melmedex.ProjectSchematic.Schematic.TemplateName(cell), out template) || template.ComponentStatusQuery == null)
            {
                Output.SetIfNotNull(State, cell.State);
                return;
            }
            var state = new Output<ComponentState>();
            ICommandBase query = (ICommandBase)System.Activator.CreateInstance(template.ComponentStatusQuery);
            template.ComponentStatusQuery.GetField("Container").SetValue(query, cell.DataContainer);
            template.ComponentStatusQuery.GetField("State").SetValue(query, state);
            var defaultState = template.ComponentStatusQuery.GetField("DefaultState");
            // The recorded state, as the query takes it: the state itself, or a dictionary holding it under "State" (and its
            // quick help under "ComponentQuickHelpId").
            if (defaultState.FieldType == typeof(ComponentState)) defaultState.SetValue(query, cell.State);
            else defaultState.SetValue(query, new Dictionary<string, object> { { "State", cell.State.State }, { "ComponentQuickHelpId", cell.State.ComponentQuickHelpId } });
            context.InvokeAsync(query).Wait();
            Output.SetIfNotNull(State, state.Get());
        }

        public static ComponentState InvokeAndWait(IQueryContext context, DataReference Component)
        {
            var query = new GetSystemComponentStateQuery { Component = Component, State = new Output<ComponentState>() };
            context.InvokeAsync(query).Wait();
            return query.State.Get();
        }
    }
}
