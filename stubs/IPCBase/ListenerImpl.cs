// Stand-in of the Melviren.IPCBase inter-process library (see README): plain TCP replacement, written from its callers.
using System;
using System.Net;
using System.Net.Sockets;

namespace Melviren.IPCBase
{
    /// <summary>A TCP listener on the loopback address.</summary>
    public partial class ListenerImpl : IIpcListenerInterop
    {
        private int port;
        private TcpListener listener;

        /// <summary>The port as the add-in writes it, ":60000" or "60000".</summary>
        public void SetIpcPort(string port) { this.port = Convert.ToInt32(port.TrimStart(':')); }

        public void GetIpcPort(out string port) { port = this.port.ToString(); }

        public void WaitForConnection(uint timeoutSeconds, out IIpcConnectionInterop connection)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            IAsyncResult pending = listener.BeginAcceptTcpClient(null, null);
            if (!pending.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(Math.Min(timeoutSeconds, int.MaxValue / 1000))))
            {
                listener.Stop();
                throw new TimeoutException("No program connected on port " + port + ".") { Source = "Melviren.IPCBase" };
            }
            connection = new ConnectionImpl(listener.EndAcceptTcpClient(pending));
        }

        public void CloseListeningPort()
        {
            if (listener != null) listener.Stop();
        }
    }
}
