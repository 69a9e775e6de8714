// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Net;
using System.Net.Sockets;
using Melmedex.Core.Commands;

namespace Melmedex.WorkbenchServer.Commands
{
    /// <summary>
    /// Starts the host's command server: here a socket listening on this machine, on Port or on the
    /// first free port from PortMin to PortMax. Its output is the connection string "port@host".
    /// The listener only accepts connections: running commands sent over it is the host's part.
    /// </summary>
    public partial class StartServerCommand
    {
        private static TcpListener listener;

        public string Host { get; private set; }
        public int Port { get; private set; }
        public int PortMin { get; private set; }
        public int PortMax { get; private set; }

        public StartServerCommand SetHost(string host) { Host = host; return this; }
        public StartServerCommand SetPort(int port) { Port = port; return this; }
        public StartServerCommand SetPortMin(int portMin) { PortMin = portMin; return this; }
        public StartServerCommand SetPortMax(int portMax) { PortMax = portMax; return this; }

        /// <summary>The connection string of the running server, or "" where no port of the range is free.</summary>
        public string InvokeAndWait(IProtectedContext context)
        {
            string host = Host == "__GetHostName" ? Dns.GetHostName() : Host;
            if (listener != null) return ((IPEndPoint)listener.LocalEndpoint).Port + "@" + host;
            int first = Port != 0 ? Port : PortMin, last = Port != 0 ? Port : PortMax;
            for (int port = first; port <= last; port++)
            {
                try
                {
                    TcpListener candidate = new TcpListener(IPAddress.Loopback, port);
                    candidate.Start();
                    listener = candidate;
                    return port + "@" + host;
                }
                catch (SocketException)
                {
                }
            }
            return string.Empty;
        }
    }
}
