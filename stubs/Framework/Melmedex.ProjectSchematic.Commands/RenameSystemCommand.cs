// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Gives a system the name the schematic shows.</summary>
    [Command("RenameSystem", Namespace = "Schematic")]
    public partial class RenameSystemCommand : ICommand
    {
        [Parameter]
        public DataReference System;

        [Parameter]
        public string NewName;

        public void Execute(IFullContext context)
        {
            SystemEntity system = context.Project.Bind<SystemEntity>(System);
            system.DisplayText = NewName;
            system.SignalPropertyChanges("DisplayText");
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference System, string NewName)
        {
            context.InvokeAsync(new RenameSystemCommand { System = System, NewName = NewName }).Wait();
        }
    }
}
