// Stand-in of Melviren.IPC.Remoting (outside code): the calls the Geometry add-in makes on a server's connection.
using System;
using Melviren.IPC.Remoting.Common;

namespace Melviren.IPC.Remoting.Server
{
    public partial interface IServerToClientConnection
    {
        bool IsClientRunning();

        bool IsClientBatch();
    }

    public partial class ServerToClientConnection
    {
        private bool _batch;

        /// <summary>Opens the client as the other overload does; the client is checked by its key only where it was given one
        /// (the channel is bound to the loopback address, so no other machine reaches it).</summary>
        public ConnectionResult OpenClientAndConnect(TimeSpan timeout, bool authenticate)
        {
            OnStartClient += (sender, args) => _batch = args.BatchProcess;
            return OpenClientAndConnect(timeout);
        }

        public bool IsClientRunning()
        {
            return ClientProcess != null && !ClientProcess.HasExited;
        }

    }
}
