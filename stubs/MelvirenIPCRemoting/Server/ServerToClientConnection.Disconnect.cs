// Stand-in of Melviren.IPC.Remoting (outside code): ending a server's connection to its client.
using System;
using System.Diagnostics;

namespace Melviren.IPC.Remoting.Server
{
    public partial class ServerToClientConnection
    {
        /// <summary>Raised by nothing in this stand-in: the caller sees the client go through ClientProcess.Exited.</summary>
#pragma warning disable CS0067
        public event DisconnectingEventHandler OnDisconnectingConnection;
#pragma warning restore CS0067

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
            Close();
        }
    }
}
