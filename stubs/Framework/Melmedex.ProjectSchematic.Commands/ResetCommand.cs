// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Empties the project: every container, the schematic's included.</summary>
    [Command("Reset", Namespace = "Schematic")]
    public partial class ResetCommand : ICommand
    {
        public void Execute(IFullContext context)
        {
            context.Project.Clear();
        }

        public static void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(new ResetCommand()).Wait();
        }
    }
}
