namespace Melmedex.ACT.Core.Remoting
{
    using System;
    using Melmedex.ACT.Language.Core;

    /// <summary>
    /// Arguments of the event sent by the Services server when a client has been connected 
    /// </summary>
    public class ClientConnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Client name</param>
        /// <param name="type">Type of client's service exposed</param>
        /// <param name="api">Service itself</param>
        public ClientConnectedEventArgs(string name, Type type, Object api)
        {
            Name = name;
            ServiceType = type;
            Service = api;
        }

        /// <summary>
        /// Gets the client name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the exposed service instance
        /// </summary>
        public Object Service { get; private set; }

        /// <summary>
        /// Gets the exposed service type
        /// </summary>
        public Type ServiceType { get; private set; }
    }
}
