// Stand-in of Melviren.IPC.Remoting (outside code): the ways the Meshing add-in opens and closes its editor's connection.
using System;
using Melviren.IPC.Remoting.Common;

namespace Melviren.IPC.Remoting.Server
{
    public partial class ServerToClientConnection
    {
        private readonly bool clientIsBatch;

        public ServerToClientConnection()
        {
        }

        /// <summary>A connection to a client that runs without its window (batch).</summary>
        public ServerToClientConnection(bool clientIsBatch)
        {
            this.clientIsBatch = clientIsBatch;
        }

        /// <summary>Whether the client runs without its window: as the connection was made, or as it was started.</summary>
        public bool IsClientBatch()
        {
            return clientIsBatch || _batch;
        }

        public ConnectionResult OpenClientAndConnect(bool endClientWithServer)
        {
            return OpenClientAndConnect();
        }

        /// <summary>Closes and lets the client end by itself within a minute.</summary>
        public void CloseClientAndDisconnect()
        {
            CloseClientAndDisconnect(TimeSpan.FromMinutes(1));
        }

        /// <summary>Closes and ends the client at once.</summary>
        public void ForceCloseClientAndDisconnect()
        {
            CloseClientAndDisconnect(TimeSpan.Zero);
        }
    }
}
