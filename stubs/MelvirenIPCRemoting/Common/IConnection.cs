// Stand-in of Melviren.IPC.Remoting (outside code): a connection that can be closed.
namespace Melviren.IPC.Remoting.Common
{
    public interface IConnection
    {
        void Close();
    }
}
