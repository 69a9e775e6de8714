using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// The rest of the Save command: it is a command, and callers run it on a setup container.
    /// </summary>
    public partial class Save : ICommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new Save { Container = Container }).Wait();
        }
    }
}
