// Stand-in of Melviren.IPC.Remoting (outside code): what both ends of a connection offer.
using System;

namespace Melviren.IPC.Remoting.Common
{
    public abstract class Connection
    {
        /// <summary>A proxy to the object the other end published for the interface type.</summary>
        public abstract object Connect(Type type);
    }
}
