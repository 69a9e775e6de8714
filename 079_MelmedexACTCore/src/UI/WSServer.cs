/*
 * Runs a Fleck WebSocket server and sends each connection to the WebService registered under its
 * request path, which is "/ACT/" followed by the service name. A static table shares one server
 * per application context name. Fleck's open, message, close and error callbacks each look up the
 * service by path on every event, so services can be registered or removed while sockets are live.
 * Sockets whose path has no service are closed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Melmedex.ACT.Core.Messages;
using Fleck;

namespace Melmedex.ACT.Core.UI
{
    public class WSServer : IDisposable
    {
        /// <summary>
        /// Keyed by the full request path, such as "/ACT/chat" for a service named "chat", so it
        /// matches socket.ConnectionInfo.Path exactly.
        /// </summary>
        ConcurrentDictionary<string,WebService> _services = new ConcurrentDictionary<string, WebService>();
        static Dictionary<string, WSServer> _servers = new Dictionary<string, WSServer>();
        /// <summary>
        /// The port is used only when the context has no server yet; later calls get the existing
        /// instance whatever port they pass.
        /// </summary>
        public static WSServer GetServer(string applicationContextName,int port = 0)
        {
            WSServer s;
            if (!_servers.TryGetValue(applicationContextName, out s))
            {
                s = new WSServer(port);
                _servers.Add(applicationContextName, s);
            }
            return s;
        }

        public int Port
        {
            get;
            private set;

        }
        WebSocketServer _server  = null;
        /// <summary>
        /// With port 0 the operating system picks a free port, and Port then holds the port that
        /// was actually bound.
        /// </summary>
        public WSServer(int port = 0)
        {
            bool started = false;
            try
            {
                _server = new WebSocketServer(port, "ws://0.0.0.0:" + port);
                _server.Start((socket) =>
                                  {
                                      socket.OnError = (socketError) =>
                                      {
                                          WebService service;
                                          // Only an error on a socket that is no longer available
                                          // removes the connection from its service; other errors
                                          // leave it registered.
                                          if (!socket.IsAvailable &&_services.TryGetValue(socket.ConnectionInfo.Path, out service))
                                          {
                                              service.CloseConnection(socket);
                                          }
                                      };
                                      socket.OnOpen = () =>
                                          {
                                              WebService service;
                                              if(!_services.TryGetValue(socket.ConnectionInfo.Path, out service))
                                              {
                                                  socket.Close();
                                              }
                                              else
                                              {
                                                  service.AddConnection(socket);
                                              }

                                          };
                                      socket.OnClose = () =>
                                      {
                                          WebService service;
                                          if (!_services.TryGetValue(socket.ConnectionInfo.Path, out service))
                                          {
                                              socket.Close();
                                          }
                                          else
                                          {
                                              service.CloseConnection(socket);
                                          }
                                      };
                                      socket.OnMessage = (message) =>
                                                            {
                                                                WebService service;
                                                                if (!_services.TryGetValue(socket.ConnectionInfo.Path, out service))
                                                                {
                                                                    socket.Close();
                                                                }
                                                                else
                                                                {
                                                                    service.OnMessageReceived(socket,message);
                                                                }
                                                            };
                                  }
                              );
                // Set right after Start so the catch can tell a failed start, which is rethrown,
                // from a failure while reading the bound port.
                started = true;
                var theListener = _server.ListenerSocket;
                // Reads the private "_socket" field of Fleck's SocketWrapper through reflection to
                // reach the underlying System.Net.Sockets.Socket and its local endpoint.
                var fi = typeof (SocketWrapper).GetField("_socket", BindingFlags.Instance | BindingFlags.NonPublic);
                var listenerSocket = fi.GetValue(theListener) as System.Net.Sockets.Socket;
                System.Net.IPEndPoint localEndPoint = (System.Net.IPEndPoint)listenerSocket.LocalEndPoint;
                Port = localEndPoint.Port;
            }
            catch (Exception ex)
            {
                Log.WriteError(ex, LogMessageVisibility.Always);
                // Errors after Start are logged and not rethrown, so the server keeps running and
                // Port keeps its default of 0.
                if (!started)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the already registered service when the name is taken, so repeated calls with
        /// one name give the same instance.
        /// </summary>
        public WebService CreateAndRegisterService(string name)
        {
            WebService ws = null;
            if (!_services.TryGetValue("/ACT/" + name, out ws))
            {
                 ws = new WebService(name);
                 RegisterWebService(ws);
            }
            return ws;
        }
        public void UnregisterService(string name)
        {
            WebService ws = null;
            if (_services.TryGetValue("/ACT/" + name, out ws))
            {
                // Open connections are closed before the service is removed, while their callbacks
                // can still find it by path.
                ws.CloseConnections();
                _services.TryRemove("/ACT/" + name, out ws);
            }
        }
        public void RegisterWebService(WebService service)
        {
            // TryAdd keeps the first service registered under a name and ignores later ones
            // without reporting it.
            _services.TryAdd("/ACT/" + service.Name, service);
        }

        public void Dispose()
        {
            // The keys are copied first because removing entries from a Dictionary while
            // enumerating it throws; one server may sit under several context names.
            foreach (var key in new List<string>(_servers.Keys))
            {
                if (_servers[key] == this)
                {
                    _servers.Remove(key);
                }
            }
            _server.Dispose();
        }
    }
}
