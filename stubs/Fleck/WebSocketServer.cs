// Stand-in of Fleck's WebSocketServer: listens on a port (0 lets the system choose), answers
// each client's web socket handshake and hands the connection to the configuration action given
// to Start, which sets its handlers.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Fleck
{
    public class WebSocketServer : IDisposable
    {
        private readonly TcpListener _listener;
        private Action<IWebSocketConnection> _config;

        public WebSocketServer(int port, string location)
        {
            Location = location;
            // Binds to loopback and ignores the location's host and scheme, unlike Fleck, which
            // takes the listening address from the location and can serve wss with a certificate.
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public string Location { get; private set; }

        public SocketWrapper ListenerSocket { get; private set; }

        public void Start(Action<IWebSocketConnection> config)
        {
            _config = config;
            _listener.Start();
            ListenerSocket = new SocketWrapper(_listener.Server);
            var thread = new Thread(AcceptLoop) { IsBackground = true, Name = "WebSocketServer" };
            thread.Start();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                var connection = new WebSocketConnection(client, _config);
                var thread = new Thread(connection.Run) { IsBackground = true, Name = "WebSocketConnection" };
                thread.Start();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
