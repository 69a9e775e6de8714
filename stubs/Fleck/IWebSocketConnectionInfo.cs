// Stand-in of Fleck's IWebSocketConnectionInfo: what a connection's handshake told.
using System;

namespace Fleck
{
    public interface IWebSocketConnectionInfo
    {
        Guid Id { get; }

        string Path { get; }
    }
}
