using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// The rest of the SetApplicationTitle command: it is a command, and the GUI add-in runs it on a setup container.
    /// </summary>
    public partial class SetApplicationTitle : ICommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string SystemCoordinate, string SystemName)
        {
            context.InvokeAsync(new SetApplicationTitle { Container = Container, SystemCoordinate = SystemCoordinate, SystemName = SystemName }).Wait();
        }
    }
}
