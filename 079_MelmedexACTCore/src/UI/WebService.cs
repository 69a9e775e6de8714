/*
 * Serves a set of WebSocket connections that exchange ServiceWebObject envelopes, routed by
 * service name. Incoming text is parsed and handled either as a connection handshake (first
 * connection or reconnection) or by the sub-service registered under that name. Outgoing objects
 * are broadcast to every open connection, numbered with a rolling SendId and kept in a short
 * history, so a reconnecting client can be sent what it missed. When a Client is set, the service
 * relays instead: incoming text goes to that client, and the client's messages are broadcast to
 * all connections.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Melmedex.Utilities;

using Fleck;

namespace Melmedex.ACT.Core.UI
{
	public class WebService
	{
		/// <summary>
		/// Sizes both the send history and the SendId range: ids run from 0 to 100, and the history
		/// holds at most 101 messages.
		/// </summary>
		private const Int32 _maxSendedWebObjSize = 100;

		public String Name { get; private set; }

		public Boolean KeepWaitMessages { get; set; }

		public event EventHandler<ConnectionEventArgs> ConnectionOpened;
		public event EventHandler<ConnectionEventArgs> ConnectionReopened;

		/// <summary>
		/// Static, so subscribers see messages from every WebService instance.
		/// </summary>
		public static event EventHandler<SentMessageEventArgs> MessageSent;
		public static event EventHandler<SentMessageEventArgs> MessageReceived;

		private ConcurrentDictionary<Guid, IWebSocketConnection>	_connections = new ConcurrentDictionary<Guid, IWebSocketConnection>();
		private ConcurrentDictionary<String, WebSubService>		_subServices = new ConcurrentDictionary<String, WebSubService>();
		private readonly Object _lockConnections = new Object();

		/// <summary>
		/// Objects sent while there is no connection and KeepWaitMessages is on; they are flushed
		/// to the next socket that opens.
		/// </summary>
		private List<ServiceWebObject>		_waitingMessages   = new List<ServiceWebObject>();
		/// <summary>
		/// SendId and serialized text of recent broadcasts, oldest first, used for replay on
		/// reconnection.
		/// </summary>
		private Queue<Pair<Int32, String>>	_sendedIdMessages  = new Queue<Pair<Int32, String>>();
		private Int32						_maxSendId         = 0;

		public WebService(String name)
		{
			Name = name;
			KeepWaitMessages = false;
		}

		/// <summary>
		/// Gives callers the same lock that guards the connections, sends and history.
		/// </summary>
		public Object LockConnections
		{
			get { return _lockConnections; }
		}

		public WSClient Client
		{
			get { return _client; }
			// Setting a client closes the previous one and subscribes a handler that broadcasts
			// each text it receives to all current connections.
			set
			{
				if (_client != null)
				{
					_client.Close();
				}

				_client = value;

				if (_client != null)
				{
					_client.MessageReceived += (sender, e) =>
						{
							foreach (IWebSocketConnection c in Connections)
							{
								c.Send(e.Message);
							}
						};
				}
			}
		}

		public virtual void AddConnection(IWebSocketConnection connection)
		{
			Boolean lockTaken = false;
			try
			{
				// Monitor.Enter with lockTaken lets the finally block release the lock only if it
				// was actually acquired.
				Monitor.Enter(_lockConnections, ref lockTaken);
				
				// Connections are keyed by their Id; adding an Id that is already present leaves
				// the existing connection in place.
				_connections.TryAdd(connection.ConnectionInfo.Id, connection);
			}
			finally
			{
				if (lockTaken) Monitor.Exit(_lockConnections);
			}
		}

		public virtual void CloseConnection(IWebSocketConnection connection)
		{
			IWebSocketConnection c;
			Boolean lockTaken = false;
			try
			{
				Monitor.Enter(_lockConnections, ref lockTaken);
				
				if (_connections.TryRemove(connection.ConnectionInfo.Id, out c))
				{
				    // A socket that is still open is told of the disconnection by a Deconnection
				    // envelope sent to it alone.
				    if (c.IsAvailable)
				    {
				        var obj = new ServiceWebObject();
				        obj.Service = "Deconnection";
				        obj.Send(this, c);
				    }
				}
			}
			finally
			{
				if (lockTaken) Monitor.Exit(_lockConnections);
			}
		}

		public virtual void CloseConnections()
		{
			Boolean lockTaken = false;
			try
			{
				Monitor.Enter(_lockConnections, ref lockTaken);
				var obj = new ServiceWebObject();
				obj.Service = "Deconnection";
				// The Deconnection broadcast goes through SendMessage, which takes the same lock
				// again; Monitor allows this re-entry on one thread. It runs before Clear so that
				// the existing sockets still receive it.
				SendMessage(obj);
				_connections.Clear();
			}
			finally
			{
				if (lockTaken) Monitor.Exit(_lockConnections);
			}
		}

		public virtual void OnMessageReceived(IWebSocketConnection socket, String message)
		{
		    // In relay mode, the raw text goes to the client unparsed, and none of the handling
		    // below runs.
		    if (Client != null)
		    {
		        Client.Send(message);
		        return;
		    }

		    var sObj = (ServiceWebObject)WebObject.CreateFromMessage(message);
			var obj = sObj.Obj;
			var serviceName = sObj.Service;

		    if (MessageReceived != null)
		    {
		        MessageReceived(this, new SentMessageEventArgs
		                          {
		                              WebService = this,
		                              ServiceName = serviceName,
		                              Message = message,
		                              WebObj = obj
		                          });
		    }

			// An envelope without a service name is only reported through MessageReceived.
			if (String.IsNullOrEmpty(serviceName))
				return;

			if (serviceName == "FirstConnection")
			{
				OnConnectionOpened(socket, true);
			}
			else if (serviceName == "Reconnection")
			{
				OnConnectionOpened(socket, false);

				// The client sends the SendId of the last message it received; every later message
				// in the history is resent to this socket. For history ids [5, 6, 7, 8] and SendId
				// 6, messages 7 and 8 go out. If the id is not in the history, nothing is resent.
				Int32 sendId = sObj.SendId;
				Boolean restantMsg = false;

				List<Pair<Int32, String>> history;
				lock (_lockConnections)
				{
					// The history is copied under the lock, so the replay loop runs without
					// holding it.
					history = _sendedIdMessages.ToList();
				}

				foreach (var pair in history)
				{
					Int32 num = pair.First;
					if (restantMsg)
					{
						String sendedMessage = pair.Second;
						socket.Send(sendedMessage);
					}
					else if (num == sendId)
					{
						restantMsg = true;
					}
				}
			}
			else
			{
				// The ConcurrentDictionary indexer throws KeyNotFoundException for a service name
				// that was never registered.
				_subServices[serviceName].OnMessageReceived(socket, obj);
			}
		}

		public virtual void OnConnectionOpened(IWebSocketConnection socket, Boolean firstConnection)
		{
		    if (firstConnection && ConnectionOpened != null)
		    {
		        var e = new ConnectionEventArgs(socket);
				ConnectionOpened(socket, e);
			}
		    else if (!firstConnection && ConnectionReopened != null)
		    {
		        var e = new ConnectionEventArgs(socket);
				ConnectionReopened(socket, e);
			}

			// Every waiting message goes to the socket that just opened and is then dropped, so
			// later sockets do not receive it.
			if (_waitingMessages.Any())
			{
				foreach (ServiceWebObject o in _waitingMessages)
				{
					o.Send(this, socket);
				}

				_waitingMessages.Clear();
			}
		}

		public virtual void SendMessage(ServiceWebObject obj)
		{
			Boolean lockTaken = false;
			try
			{
				Monitor.Enter(_lockConnections, ref lockTaken);

				// With no connection and KeepWaitMessages on, the object is parked without a
				// SendId or a history entry.
				if (!Connections.Any() && KeepWaitMessages)
				{
					_waitingMessages.Add(obj);
					return;
				}

				// Dequeuing when the count exceeds 100, before the enqueue below, caps the history
				// at 101 entries.
				if (_sendedIdMessages.Count > _maxSendedWebObjSize)
				{
					_sendedIdMessages.Dequeue();
				}

				// Post-increment gives the object the current counter value: with the counter at
				// 100, the object gets SendId 100 and the next one gets 0.
				obj.SendId = _maxSendId++;
				// Si le nombre maximum est atteint, on remet le compteur à zéro.
				if (_maxSendId > _maxSendedWebObjSize)
				{
					_maxSendId = 0;
				}

				String message = "";
				foreach (IWebSocketConnection socket in Connections)
				{
					// Each socket gets its own send; the text stored in the history is the one
					// returned for the last socket.
					message = obj.Send(this, socket);
				    if (MessageSent != null)
				    {
				        MessageSent(this, new SentMessageEventArgs
				                    {
				                        WebService = this,
				                        Message = message,
				                        ServiceName = obj.Service,
				                        WebObj = obj.Obj
				                    });
				    }
				}

				_sendedIdMessages.Enqueue(new Pair<Int32, String>(obj.SendId, message));
			}
			finally
			{
				if (lockTaken)
					Monitor.Exit(_lockConnections);
			}
		}

		public void RegisterSubService(WebSubService subService)
		{
			// TryAdd keeps the first sub-service registered under a name; a later one with the
			// same name is not added.
			_subServices.TryAdd(subService.Name, subService);
		}

		private IEnumerable<IWebSocketConnection> Connections
		{
			get { return _connections.Values; }
		}

		private WSClient _client;
	}
}
