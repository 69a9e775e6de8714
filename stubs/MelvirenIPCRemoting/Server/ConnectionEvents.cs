// Stand-in of Melviren.IPC.Remoting (outside code): the events a server connection raises while it starts its client.
using System;
using System.Diagnostics;

namespace Melviren.IPC.Remoting.Server
{
    /// <summary>Filled by the handler: how to start the client, which must connect back to PortToConnectTo.</summary>
    public class StartClientEventArgs : EventArgs
    {
        public int PortToConnectTo { get; private set; }
        public ProcessStartInfo ProcessStartInfo { get; private set; }

        public StartClientEventArgs(int port)
        {
            PortToConnectTo = port;
            ProcessStartInfo = new ProcessStartInfo();
        }
    }

    /// <summary>Raised once the client has connected; the handler publishes the server's objects.</summary>
    public class SetupConnectionEventArgs : EventArgs
    {
    }

    public delegate void StartClientEventHandler(IServerToClientConnection sender, StartClientEventArgs eventArgs);

    public delegate void SetupConnectionsEventHandler(IServerToClientConnection sender, SetupConnectionEventArgs args);
}
