// Stand-in of Melviren.IPC.Remoting (outside code): ending a server's connection to its client.
using System;

namespace Melviren.IPC.Remoting.Server
{
    public partial interface IServerToClientConnection : IDisposable
    {
        /// <summary>Raised when the connection to the client goes.</summary>
        event DisconnectingEventHandler OnDisconnectingConnection;

        /// <summary>Stops serving the client and waits for its process to end, killing it after the timeout.</summary>
        void CloseClientAndDisconnect(TimeSpan timeout);
    }

    public class DisconnectingEventArgs : EventArgs
    {
    }

    public delegate void DisconnectingEventHandler(IServerToClientConnection sender, DisconnectingEventArgs args);
}
