using Melmedex.Core.Commands;

namespace Melmedex.CFX.Foundation.Commands
{
    public partial class DeleteContainerCommand : ICommand
    {
    }
}
