// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Sets the icon the schematic shows on the cells of a container.</summary>
    [Command("SetIconForContainer", Namespace = "Schematic")]
    public partial class SetIconForContainerCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string IconName;

        public void Execute(IFullContext context)
        {
            foreach (ComponentEntity component in Schematic.ComponentsOf(context.Project, Container)) component.IconName = IconName;
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string IconName)
        {
            context.InvokeAsync(new SetIconForContainerCommand { Container = Container, IconName = IconName }).Wait();
        }
    }
}
