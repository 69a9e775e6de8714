// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Removes the link by which the second cell takes the first cell's data.</summary>
    [Command("DeleteTransferConnection", Namespace = "Schematic")]
    public partial class DeleteTransferConnectionCommand : ICommand
    {
        [Parameter] public DataReference Source;
        [Parameter] public DataReference Target;

        public void Execute(IFullContext context)
        {
            ComponentEntity source = context.Project.Bind<ComponentEntity>(Source);
            ComponentEntity target = context.Project.Bind<ComponentEntity>(Target);
            if (target.Sources == null)
                return;
            foreach (var sources in target.Sources.Values)
                sources.Remove(source.DataContainer);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Source, DataReference Target)
        {
            context.InvokeAsync(new DeleteTransferConnectionCommand { Source = Source, Target = Target }).Wait();
        }
    }
}
