/*
 * Keeps a process-wide registry of callback objects keyed by Id, so that an incoming CallWebObject
 * can find its handler and invoke it. Each callback registers itself in its constructor and
 * removes itself in its finalizer. Entries are weak references, so the registry alone does not
 * keep a callback alive. OnCallbackCalled stores the caller's mouse position on the container,
 * raises Called, turns handler exceptions into log output and an error message for the page, and
 * then unlocks the current panel when AutoUnlock is set. The static Before/After events and
 * CallbackInExecutionCount bracket each dispatch, even when the Id is not found.
 */
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using Microsoft.Scripting.Hosting;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	public class CallbackEventArgs : EventArgs
	{
		public CallWebObject WebObject { get; set; }
	}

	public class LockMessage
	{
		public LockMessage(ComponentRenderer comp, string message)
		{
			Path = comp.Path;
			Message = message;
		}

		[JsonProperty]
		public List<string> Path { get; private set; }

		[JsonProperty]
		public string Message { get; private set; }
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class CallbackWebObject : WebObject
	{
		public delegate void CalledEventHandler(CallbackWebObject sender, CallbackEventArgs e);
		public event CalledEventHandler Called;

		public static event EventHandler BeforeCallbackCalled;
		public static event EventHandler AfterCallbackCalled;

		static CallbackWebObject()
		{
			_callbacks = new ConcurrentDictionary<string, WeakReference>();
			CallbackInExecutionCount = 0;
		}

		public static int CallbackInExecutionCount { get; set; }

		public static void OnCallbackCalled(string id, CallWebObject obj)
		{
			try
			{
				BeforeCallbackCalled?.Invoke(null, null);
				// The matching decrement is in the finally, so it runs whether or not a callback
				// is found for the Id.
				CallbackInExecutionCount++;

				WeakReference wr;
				if (_callbacks.TryGetValue(id, out wr))
				{
					// An entry can stay in the registry after its target is collected, until the
					// finalizer removes it, so both IsAlive and the cast are checked.
					if (wr.IsAlive)
					{
						CallbackWebObject cb = wr.Target as CallbackWebObject;
						if (cb != null)
						{
							// The position is stored before Called is raised, so it is already on
							// the container when handlers run.
							if (cb._container != null)
							{
								(cb._container as UIContainer).LastMouseX = obj.mousePositionX;
								(cb._container as UIContainer).LastMouseY = obj.mousePositionY;
							}
							if (cb.Called != null)
							{
								var args = new CallbackEventArgs()
								{
									WebObject = obj
								};
								try
								{
									cb.Called(cb, args);
								}
								catch (Exception ex)
								{
									var localEx = ex;

									// Walks down the InnerException chain looking for a
									// UserErrorMessageException; for example, an exception that
									// wraps one is logged as the inner message alone rather than
									// as an error.
									var argEx = localEx;
									while (!(argEx is UserErrorMessageException) && argEx.InnerException != null)
										argEx = argEx.InnerException;
									if (argEx is UserErrorMessageException)
										localEx = argEx;

									if (localEx is UserErrorMessageException)
										Log.WriteMessage(localEx.Message);
									else
									{
										// When the application can supply a script engine, each
										// exception in the chain is also formatted through its
										// ExceptionOperations, with newlines replaced by <br> for
										// the HTML log.
										ScriptEngine scriptEngine = null;
										if (cb._container != null)
											scriptEngine = (cb._container.Renderer as UIRenderer).ApplicationContext.Manager.GetScriptEngine(false);
										if (scriptEngine != null)
										{
											Log.WriteError(ex, LogMessageVisibility.Always);
											Log.WriteError("------------------------------------------");
											for (var e = ex; e != null; e = e.InnerException)
											{

												var msg = scriptEngine.GetService<ExceptionOperations>().FormatException(e);
												Log.WriteError(msg.Replace("\n", "<br>"));
											}
											Log.WriteError("------------------------------------------");
										}
										else
											Log.WriteError(ex, LogMessageVisibility.Always);
									}

									// The page always receives the outer exception's message and
									// stack trace, even when only the inner user message was
									// logged.
									if (cb._container != null)
										(cb._container as UIContainer).SendErrorMessage(ex.Message, ex.StackTrace);
								}
							}

							// The exception from Called is caught above, so unlocking still
							// happens after a failing handler.
							if (cb.AutoUnlock)
							{
								if (cb._container != null)
								{
									var comp = (cb._container as UIContainer).CurrentPanel as PanelComponentRenderer;
									comp.Unlock(id);
								}
							}
						}
					}
				}
			}
			finally
			{
				AfterCallbackCalled?.Invoke(null, null);
				CallbackInExecutionCount--;
			}
		}

		public CallbackWebObject(string name, IContainer container) : base(name)
		{
			// By default the UI locks on call and unlocks after it; adding the weak reference here
			// is what lets OnCallbackCalled reach this object by Id.
			Name = name;
			LockOnCall = true;
			AutoUnlock = true;
			LockMessage = null;
			_container = container;
			_callbacks.TryAdd(Id, new WeakReference(this));
			NoLocksComps = new List<List<string>>();
		}

		~CallbackWebObject()
		{
			WeakReference wr;
			// Runs once the object is collected, after which its Id no longer resolves to a
			// callback.
			_callbacks.TryRemove(Id, out wr);
		}

		static private ConcurrentDictionary<string, WeakReference> _callbacks;

		[JsonProperty]
		public string Name;

		[JsonProperty]
		public bool LockOnCall { get; set; }

		[JsonProperty]
		public LockMessage LockMessage { get; set; }

		/// <summary>
		/// Each entry is a component's Path, added through AddNoLockComp.
		/// </summary>
		[JsonProperty]
		public List<List<string>> NoLocksComps { get; set; }

		public bool AutoUnlock { get; set; }

		private IContainer _container;

		public void AddNoLockComp(ComponentRenderer comp)
		{
			NoLocksComps.Add(comp.Path);
		}

		public object Tag { get; set; }
	}
}
