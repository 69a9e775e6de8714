/*
 * Wraps a WebSocket4Net client that is loaded at run time through reflection. The constructor
 * loads the assembly from a folder under an environment variable's directory and creates the
 * socket for the given URL. It then looks up Open, Close and Send, and relays the library's
 * Closed, Error, MessageReceived and Opened events to this class's events of the same names. Error
 * and message arguments are read through reflection and rewrapped in local event-args types.
 */
using System;
using System.Linq;
using System.Reflection;

using Melmedex.ACT.Core.Messages;

namespace Melmedex.ACT.Core.UI
{
	public class ErrorEventArgs : EventArgs
	{
		public Exception Exception { get; private set; }

		public ErrorEventArgs(Exception exception)
		{
			Exception = exception;
		}
	}

	public class WSClient
	{
		private readonly Object _instance;
		private readonly MethodInfo _methodInfoOpen;
		private readonly MethodInfo _methodInfoClose;
		private readonly MethodInfo _methodInfoSend;

		public event EventHandler Closed;
		public event EventHandler<ErrorEventArgs> Error;
		public event EventHandler<MessageReceivedEventArgs> MessageReceived;
		public event EventHandler Opened;

		/// <summary>
		/// Subscribes an Action to an event whose delegate type is known only at run time. An
		/// expression tree builds a lambda of the event's exact handler type, whose body calls the
		/// action with the handler's first two parameters, and then compiles it. This assumes a
		/// two-parameter (sender, args) handler.
		/// </summary>
		private static void AddEventHandler(EventInfo eventInfo, Object item, Action<Object, EventArgs> action)
		{
			var parameters =
				eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters().Select(
					(parameter) => System.Linq.Expressions.Expression.Parameter(parameter.ParameterType)).ToArray();

			MethodInfo methodInfo = action.GetType().GetMethod("Invoke");
			var handler = System.Linq.Expressions.Expression.Lambda(eventInfo.EventHandlerType,
					System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(action),methodInfo,
															parameters[0],parameters[1]),
					parameters).Compile();
			eventInfo.AddEventHandler(item, handler);
		}

		public WSClient(String url)
		{
			String awpRoot = Environment.GetEnvironmentVariable("AWP_ROOT182");
			var csharpPath = System.IO.Path.Combine(new String[] { awpRoot, "Framework", "bin", "Win64", "WebSocket4Net.dll"});
			var csAssembly = Assembly.LoadFrom(csharpPath);

			if(csAssembly == null)
			{
				Log.WriteError("No WebSocket4Net dll available, can't create client");
				throw new Exception("No WebSocket4Net dll available, can't create client");
			}

            var type = csAssembly.GetType("WebSocket4Net.WebSocket");

            try
            {
                // Passes the URL plus Type.Missing for two further parameters; with
                // OptionalParamBinding, the constructor's default values fill those in.
                _instance = Activator.CreateInstance(type, System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.OptionalParamBinding | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new object[] { url, Type.Missing, Type.Missing }, System.Globalization.CultureInfo.CurrentCulture);
            }
            catch (TargetInvocationException ex)
            {
                // Reflection wraps a constructor exception in TargetInvocationException;
                // rethrowing the inner exception gives callers the socket's own error.
                throw ex.InnerException;
            }
            _methodInfoOpen = type.GetMethod("Open");
			// Close and Send are looked up by parameter types to pick the no-argument Close
			// overload and the string Send overload.
			_methodInfoClose = type.GetMethod("Close", Type.EmptyTypes);
			_methodInfoSend = type.GetMethod("Send", new[] { typeof(String) });

			EventInfo eventInfo = type.GetEvent("Closed");
			AddEventHandler(eventInfo, _instance, (s, a) =>
				{
					// The handler is copied to a local so that an unsubscribe between the null
					// check and the call cannot cause a null reference.
					var handler = Closed;
					if (handler != null) handler(s, a);
				});

			EventInfo eventError = type.GetEvent("Error");
			AddEventHandler(eventError, _instance, OnError);

			EventInfo eventMessage = type.GetEvent("MessageReceived");
			AddEventHandler(eventMessage, _instance, OnMessageReceive);

			EventInfo eventOpened = type.GetEvent("Opened");
			AddEventHandler(eventOpened, _instance, (s, a) =>
				{
					var handler = Opened;
					if (handler != null) handler(s, a);
				});
		}

		private void OnError(Object sender, EventArgs args)
		{
			// The library's error-args type is not known here, so its Exception property is read
			// through reflection.
			Type type = args.GetType();
			PropertyInfo property = type.GetProperty("Exception");
			var value = (Exception)property.GetValue(args, new Object[] { });
			var handler = Error;
			if (handler != null) handler(sender, new ErrorEventArgs(value));
		}


		private void OnMessageReceive(Object sender, EventArgs args)
		{
			Type type = args.GetType();
			// Likewise, the received text comes from the args' Message property and is passed on
			// in a MessageReceivedEventArgs.
			PropertyInfo property = type.GetProperty("Message");
			var value = (String)property.GetValue(args, new Object[] { });
			var handler = MessageReceived;
			if (handler != null) handler(sender, new MessageReceivedEventArgs(value));
		}


		public void Open()
		{
			if (_instance == null)
				return;

			// Open, Close and Send call the library through the cached MethodInfo objects; any
			// exception thrown inside comes back wrapped in TargetInvocationException.
			_methodInfoOpen.Invoke(_instance, new Object[] { });
		}

		public void Close()
		{
			if (_instance == null)
				return;

			_methodInfoClose.Invoke(_instance, new Object[] { });
		}

		public void Send(String message)
		{
			if (_instance == null)
				return;

			_methodInfoSend.Invoke(_instance, new Object[] { message });
		}
	}
}
