// Stand-in of Fleck's IWebSocketConnection: one client of a WebSocketServer.
using System;

namespace Fleck
{
    public interface IWebSocketConnection
    {
        Action OnOpen { get; set; }

        Action OnClose { get; set; }

        Action<string> OnMessage { get; set; }

        Action<Exception> OnError { get; set; }

        bool IsAvailable { get; }

        IWebSocketConnectionInfo ConnectionInfo { get; }

        void Send(string message);

        void Close();
    }
}
