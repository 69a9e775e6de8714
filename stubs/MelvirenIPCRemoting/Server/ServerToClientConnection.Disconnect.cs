// Stand-in of Melviren.IPC.Remoting (outside code): ending a server's connection to its client.
using System;
using System.Diagnostics;

namespace Melviren.IPC.Remoting.Server
{
    public partial class ServerToClientConnection
    {
        /// <summary>Raised as the connection goes (its first Dispose), before it is closed; a client that ends by itself is seen through ClientProcess.Exited.</summary>
        public event DisconnectingEventHandler OnDisconnectingConnection;

        private bool _disposed;

        /// <summary>
        /// Stops listening (a client left without its server ends itself); the client process is killed
        /// if it has not ended when the timeout passes.
        /// </summary>
        public void CloseClientAndDisconnect(TimeSpan timeout)
        {
            Close();
            Process client = ClientProcess;
            if (client != null)
                System.Threading.Tasks.Task.Run(() =>
                {
                    if (!client.WaitForExit((int)timeout.TotalMilliseconds))
                        client.Kill();
                });
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                OnDisconnectingConnection?.Invoke(this, new DisconnectingEventArgs());
            }
            Close();
        }
    }
}
