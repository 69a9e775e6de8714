// Stand-in of Fleck's SocketWrapper: holds the listening socket of a WebSocketServer (callers
// read its private _socket field to learn the port the system chose).
using System.Net.Sockets;

namespace Fleck
{
    public class SocketWrapper
    {
        private readonly Socket _socket;

        public SocketWrapper(Socket socket)
        {
            _socket = socket;
        }
    }
}
