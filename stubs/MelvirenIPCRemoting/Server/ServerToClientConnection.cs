// Stand-in of Melviren.IPC.Remoting (outside code): starts a client process and connects to it over .NET remoting.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using Melviren.IPC.Remoting.Common;

namespace Melviren.IPC.Remoting.Server
{
    public class ServerToClientConnection : IServerToClientConnection
    {
        private RemotingChannel _channel;
        private ConnectionBroker _broker;
        private int _clientPort;

        public event StartClientEventHandler OnStartClient;
        public event SetupConnectionsEventHandler OnSetupConnection;

        public Process ClientProcess { get; private set; }

        public ConnectionResult OpenClientAndConnect()
        {
            return OpenClientAndConnect(TimeSpan.FromSeconds(60));
        }

        /// <summary>
        /// Listens on a free loopback port, lets OnStartClient describe the client, starts it, waits until it
        /// registers its own port, then lets OnSetupConnection publish the server's objects.
        /// </summary>
        public ConnectionResult OpenClientAndConnect(TimeSpan timeout)
        {
            _channel = new RemotingChannel();
            _broker = new ConnectionBroker();
            _channel.Publish(_broker, typeof(ConnectionBroker));

            var startArgs = new StartClientEventArgs(_channel.Port);
            if (OnStartClient != null)
                OnStartClient(this, startArgs);
            ProcessStartInfo psi = startArgs.ProcessStartInfo;
            // The file name may come quoted, as a Windows command line takes it.
            psi.FileName = psi.FileName.Trim('"');
            if (!File.Exists(psi.FileName))
            {
                Close();
                return ConnectionResult.ClientFailedToStart;
            }
            ClientProcess = Process.Start(psi);

            if (!_broker.WaitForClient(timeout))
            {
                Close();
                return ConnectionResult.TimedOut;
            }
            _clientPort = _broker.ClientPort;

            if (OnSetupConnection != null)
                OnSetupConnection(this, new SetupConnectionEventArgs());
            return ConnectionResult.Success;
        }

        /// <summary>The client process runs and answers a ping.</summary>
        public bool IsClientRunningAndConnected()
        {
            if (_channel == null || _clientPort == 0 || ClientProcess == null || ClientProcess.HasExited)
                return false;
            try
            {
                return ((ConnectionBroker)RemotingChannel.GetObject(_clientPort, typeof(ConnectionBroker))).Ping();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public object Connect(Type type)
        {
            return RemotingChannel.GetObject(_clientPort, type);
        }

        public void MarshalObject(MarshalByRefObject obj, Type type)
        {
            _channel.Publish(obj, type);
        }

        /// <summary>Stops listening; a client left without its server ends itself.</summary>
        public void Close()
        {
            if (_broker != null)
                RemotingServices.Disconnect(_broker);
            if (_channel != null)
                _channel.Dispose();
            _channel = null;
            _clientPort = 0;
        }
    }
}
