// Stand-in of Melviren.IPC.Remoting (outside code): one TCP remoting channel a connection, on 127.0.0.1.
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;

namespace Melviren.IPC.Remoting.Common
{
    /// <summary>
    /// A listening channel on a free loopback port. Objects are published under "port/TypeFullName",
    /// so the other side finds them by the port and the interface type alone.
    /// </summary>
    public sealed class RemotingChannel : IDisposable
    {
        private readonly TcpChannel _channel;

        public int Port { get; private set; }

        public RemotingChannel()
        {
            // The channel binds a free port itself (port 0) and reads it back: a port probed and let go may be taken
            // by another connection before the channel binds it.
            IDictionary props = new Hashtable();
            props["name"] = "melviren-ipc-" + Guid.NewGuid().ToString("N");
            props["port"] = 0;
            props["bindTo"] = "127.0.0.1";
            props["machineName"] = "127.0.0.1";
            var server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            _channel = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server);
            ChannelServices.RegisterChannel(_channel, false);
            Port = new Uri(((ChannelDataStore)_channel.ChannelData).ChannelUris[0]).Port;
        }

        public static string ObjectUri(int port, Type type)
        {
            return port + "/" + type.FullName;
        }

        public static object GetObject(int port, Type type)
        {
            return GetObject(port, type, type);
        }

        /// <summary>A proxy for another interface of the object published under publishedAs.</summary>
        public static object GetObject(int port, Type type, Type publishedAs)
        {
            return Activator.GetObject(type, "tcp://127.0.0.1:" + port + "/" + ObjectUri(port, publishedAs));
        }

        private readonly System.Collections.Generic.List<MarshalByRefObject> _published = new System.Collections.Generic.List<MarshalByRefObject>();

        public ObjRef Publish(MarshalByRefObject obj, Type type)
        {
            ObjRef published = RemotingServices.Marshal(obj, ObjectUri(Port, type));
            _published.Add(obj);
            return published;
        }

        /// <summary>Closes the channel and withdraws what it published: a later channel given the same port publishes anew.</summary>
        public void Dispose()
        {
            foreach (MarshalByRefObject obj in _published) RemotingServices.Disconnect(obj);
            _published.Clear();
            ChannelServices.UnregisterChannel(_channel);
        }
    }

    /// <summary>Published by the server: the client announces the port it listens on.</summary>
    public class ConnectionBroker : MarshalByRefObject
    {
        private readonly System.Threading.ManualResetEvent _registered = new System.Threading.ManualResetEvent(false);

        public int ClientPort { get; private set; }

        public void RegisterClient(int clientPort)
        {
            ClientPort = clientPort;
            _registered.Set();
        }

        public bool Ping()
        {
            return true;
        }

        public bool WaitForClient(TimeSpan timeout)
        {
            return _registered.WaitOne(timeout);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
