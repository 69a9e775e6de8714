// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Sets the text a cell shows in the schematic.</summary>
    [Command("RenameComponent", Namespace = "Schematic")]
    public partial class RenameComponentCommand : ICommand
    {
        [Parameter] public DataReference Component;
        [Parameter] public string NewName;

        public void Execute(IFullContext context)
        {
            context.Project.Bind<ComponentEntity>(Component).DisplayText = NewName;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Component, string NewName)
        {
            context.InvokeAsync(new RenameComponentCommand { Component = Component, NewName = NewName }).Wait();
        }
    }
}
