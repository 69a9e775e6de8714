/*
 * Closes every connection whose name ConnectionFactory reports, one at a time, by handing each
 * name to CloseConnectionCommand.Execute.
 */
using com.melmedex.ingress.client.api;

namespace Melmedex.EKM.Commands
{
    [Melmedex.Core.Commands.Command("CloseAllConnections", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public partial class CloseAllConnectionsCommand
    {
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            foreach(var connectionName in ConnectionFactory.GetConnectionNames())
            {
                CloseConnectionCommand.Execute(connectionName);
            }
        }
    }
}
