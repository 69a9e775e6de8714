// Stand-in of Melviren.IPC.Remoting (outside code): the server side of a connection to a client process.
using System;
using System.Diagnostics;

namespace Melviren.IPC.Remoting.Server
{
    public interface IServerToClientConnection
    {
        Process ClientProcess { get; }

        bool IsClientRunningAndConnected();

        void Close();

        /// <summary>A proxy to the object the client published for the interface type.</summary>
        object Connect(Type type);

        /// <summary>Publishes an object for the client under the interface type.</summary>
        void MarshalObject(MarshalByRefObject obj, Type type);
    }
}
