/*
 * Puts named channels on top of a WebService. Each sub-service registers itself with its service
 * on construction, receives the envelopes addressed to its name through OnMessageReceived, and
 * wraps outgoing objects in envelopes that carry that name.
 */
using System;

using Melmedex.Utilities;

using Fleck;

namespace Melmedex.ACT.Core.UI
{
	/// <summary>
	/// Describes one message for WebService's static MessageSent and MessageReceived events.
	/// </summary>
	public class SentMessageEventArgs : EventArgs
	{
		public WebService WebService;
		public String ServiceName;
		public String Message;
		public WebObject WebObj;
	}

	public class WebSubService
	{
		public String Name { get; private set; }

		public event EventHandler<MessageEventArgs> MessageReceived;

		public WebSubService(WebService service, String name)
		{
			Name = name;
			_service = service;
			_service.RegisterSubService(this);
		}

		public virtual void OnMessageReceived(IWebSocketConnection socket, WebObject data)
		{
			if (MessageReceived != null)
			{
				var e = new MessageEventArgs(socket, data);
				MessageReceived(socket, e);
			}
		}
        
		public virtual void SendMessage(WebObject obj)
		{
			var serviceWebObj = new ServiceWebObject();
			serviceWebObj.Service = Name;
			serviceWebObj.Obj = obj;
			// The broadcast goes through the service, so the message gets a SendId and joins the
			// replay history, or waits when no connection is open.
			_service.SendMessage(serviceWebObj);
		}

		public virtual void SendMessageToConnection(WebObject obj, Object c)
		{
			// A target that is not an IWebSocketConnection is ignored.
			var connection = c as IWebSocketConnection;
			if (connection != null)
			{
				var serviceWebObj = new ServiceWebObject();
				serviceWebObj.Service = Name;
				serviceWebObj.Obj = obj;
				// The object goes straight to this one connection, not through
				// WebService.SendMessage.
				obj.Send(this, connection);
			}
		}

		public WebService WebService
		{
			get { return _service; }
		}

		private WebService _service;
	}
}
