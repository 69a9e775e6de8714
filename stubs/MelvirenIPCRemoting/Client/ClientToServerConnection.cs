// Stand-in of Melviren.IPC.Remoting (outside code): the client side, run by the program a server started.
using System;
using System.Threading;
using Melviren.IPC.Remoting.Common;

namespace Melviren.IPC.Remoting.Client
{
    public class ClientToServerConnection
    {
        private readonly RemotingChannel _channel = new RemotingChannel();
        private readonly int _serverPort;
        private ConnectionBroker _broker;
        private readonly ConnectionBroker _ownBroker = new ConnectionBroker();

        public ClientToServerConnection(int serverPort)
        {
            _serverPort = serverPort;
        }

        /// <summary>Publishes an object for the server under the interface type; call before Connect.</summary>
        public void MarshalObject(MarshalByRefObject obj, Type type)
        {
            _channel.Publish(obj, type);
        }

        /// <summary>Tells the server this client's port; the server pings the client's own broker to see it is there.</summary>
        public void Connect()
        {
            _channel.Publish(_ownBroker, typeof(ConnectionBroker));
            _broker = (ConnectionBroker)RemotingChannel.GetObject(_serverPort, typeof(ConnectionBroker));
            _broker.RegisterClient(_channel.Port);
        }

        /// <summary>A proxy to the object the server published for the interface type.</summary>
        public object Connect(Type type)
        {
            return RemotingChannel.GetObject(_serverPort, type);
        }

        /// <summary>A proxy for another interface of the object the server published for publishedAs.</summary>
        public object Connect(Type type, Type publishedAs)
        {
            return RemotingChannel.GetObject(_serverPort, type, publishedAs);
        }

        /// <summary>Stops answering the server's pings: the client is going.</summary>
        public void Close()
        {
            System.Runtime.Remoting.RemotingServices.Disconnect(_ownBroker);
        }

        /// <summary>Blocks until the server stops answering or the event is set.</summary>
        public void WaitWhileServerAlive(WaitHandle stop)
        {
            while (!stop.WaitOne(1000))
            {
                try { _broker.Ping(); }
                catch (Exception) { return; }
            }
        }
    }
}
