// Stand-in of Melviren.IPC.Remoting (outside code): the add-in's end of a connection is closed as any connection.
using Melviren.IPC.Remoting.Common;

namespace Melviren.IPC.Remoting.Server
{
    public partial class ServerToClientConnection : IConnection
    {
    }
}
