// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>Whether the cell can be updated: its template has an update command and its inputs are not missing.</summary>
    [Query("CanUpdateComponent", Namespace = "Schematic")]
    public partial class CanUpdateComponentQuery : IQuery
    {
        [Parameter]
        public DataReference Component;

        [Parameter(IsOptional = true)]
        public bool CheckUpstream = true;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> CanUpdate;

        public void Execute(IQueryContext context)
        {
            ComponentEntity cell = context.Project.Bind<ComponentEntity>(Component);
            ComponentTemplateRecord template;
            bool can = context.Session.TemplateRepository.ComponentTemplates.TryGetValue(Schematic.TemplateName(cell), out template) && template.UpdateCommand != null;
            if (can)
            {
                State state = GetComponentStateQuery.InvokeAndWait(context, Component).State;
                can = state != State.Unfulfilled && state != State.UnfulfilledDependencies;
            }
            Output.SetIfNotNull(CanUpdate, can);
        }

        public static bool InvokeAndWait(IQueryContext context, DataReference Component)
        {
            return InvokeAndWait(context, Component, true);
        }

        public static bool InvokeAndWait(IQueryContext context, DataReference Component, bool CheckUpstream)
        {
            var query = new CanUpdateComponentQuery { Component = Component, CheckUpstream = CheckUpstream, CanUpdate = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.CanUpdate.Get();
        }
    }
}
