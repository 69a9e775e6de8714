using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	public partial class CloseAllConnectionsCommand : ICommand
	{
	}
}
