using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Melmedex.Fluent.Cortex
{
    /// <summary>
    /// Singleton class to handle the TCP communication between client and Fluent cortex
    /// </summary>
    internal class CommunicationManager : IDisposable
    {
        /// <summary>
        /// The TCP socket object
        /// </summary>
        private Socket _server;

        /// <summary>
        /// Port to which the Server is listening
        /// </summary>
        public int Port
        {
            get
            {
                // The bound port, so it differs between sessions; reading it after Dispose throws
                // ObjectDisposedException, because the socket is closed.
                return ((IPEndPoint)_server.LocalEndPoint).Port;
            }
        }

        /// <summary>
        /// The machine name on which the server is running
        /// </summary>
        public string HostName
        {
            get
            {
                // The listener is bound to every IPv4 interface, so the machine name is reported
                // rather than one address.
                return Dns.GetHostName();
            }
        }

        /// <summary>
        /// Blocking call to look for new request from client 
        /// </summary>
        /// <returns>Tcp socket for the request</returns>
        public Socket acceptNewClient()
        {
            // Blocks until a client connects and returns one connection per call; up to 2 further
            // connections can wait in the queue meanwhile.
            return _server.Accept();
        }

        /// <summary>
        /// Default constructor for singleton class
        /// </summary>
        private CommunicationManager()
        {
            // Create TCP/IP Socket
            _server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            //// Give a listening port
            IPAddress ip = IPAddress.Any;
            // Port 0 lets the OS pick a free port; the Port property reads the port it actually
            // assigned.
            IPEndPoint iep = new IPEndPoint(ip, 0);
            _server.Bind(iep);
            // 2 Backlog limit of connection in waiting queue
            _server.Listen(2);
        }

        /// <summary>
        /// Singleton instance to access the communication manager
        /// </summary>
        public static CommunicationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CommunicationManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Dispose the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Close communication manager. this should always be called to terminate the Fluent session
        /// </summary>
        /// <param name="dispose">if set to <c>true</c> [dispose].</param>
        public virtual void Dispose(bool dispose)
        {
            if (!disposed)
            {
                if (dispose && _server != null)
                {
                    _server.Close();
                    // Clearing the instance makes the next Instance access bind a new listener,
                    // usually on a different port.
                    _instance = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// The static singleton instance of this class
        /// </summary>
        private static CommunicationManager _instance = null;

        /// <summary>
        /// Flag to mark the object disposed
        /// </summary>
        private bool disposed;
    }
}
