// Stand-in of Melviren.IPC.Remoting (outside code): closing without a timeout.
namespace Melviren.IPC.Remoting.Server
{
    public partial interface IServerToClientConnection
    {
        void CloseClientAndDisconnect();
    }
}
