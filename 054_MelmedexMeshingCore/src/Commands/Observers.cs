using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.Meshing.Core.Commands
{
	/// <summary>
	/// Use it as the base class of all observers who also would like to define a <see cref="IEventFilter"/>.
	/// This class will automatically subscribe and unsubscribe in the ctor and dector.
	/// Derived class should implement its IsMatch and Receive functions.
	/// </summary>
	public abstract class ObserverBase : IEventFilter, IEventObserver
	{
		#region Abstract Functions

		/// <summary>
		/// Receive event and do customized function.
		/// </summary>
		/// <param name="context">Command context in which the event occurred</param>
		/// <param name="eventInfo">Information about the observed event</param>
		protected abstract void Receive(IFullContext context, IEvent eventInfo);

		/// <summary>
		/// Gets a value that defines whether an observer receives the event
		/// </summary>
		/// <param name="context">Command context in which the event occurred</param>
		/// <param name="eventInfo">Information about the observed event</param>
		/// <returns>Whether it is a match</returns>
		protected abstract bool IsMatch(IFullContext context, IEvent eventInfo);

		#endregion  Abstract Functions

		#region Constructions

		/// <summary>
		/// Ctor of ObserverBase class.
		/// </summary>
		protected ObserverBase()
		{
			// Subscription happens inside the base constructor, so the framework can deliver
			// events before a derived class constructor body has run.
			subscribe();
		}

		/// <summary>
		/// Subscribe it self.
		/// </summary>
		protected virtual void subscribe()
		{
			// The same instance is registered as both filter and observer, so IsMatch always gates
			// Receive for this object.
			Melmedex.Core.Events.EventManager.FrameworkInstance.Subscribe(this, this);
		}

		/// <summary>
		/// Destructor of ObserverBase class.
		/// </summary>
		~ObserverBase()
		{
			// The finalizer only runs once the framework no longer holds this instance, so this
			// unsubscribe cannot be relied on to stop delivery early.
			unsubscribe();
		}

		/// <summary>
		/// Unsubscribe itself.
		/// </summary>
		protected virtual void unsubscribe()
		{
			Melmedex.Core.Events.EventManager.FrameworkInstance.Unsubscribe(this);
		}

		#endregion

		#region IObserver Interface Members

		/// <summary>
		/// Gets a value that defines whether an observer receives the event
		/// </summary>
		/// <param name="eventInfo">Information about the observed event</param>
		/// <returns>Whether it is a match</returns>
		public bool IsMatch(Melmedex.Core.Events.IEvent eventInfo)
		{
			// The context is null when the event carries no "CommandContext" entry or one of
			// another type; derived IsMatch overrides must tolerate a null context.
			var context = eventInfo.GetData("CommandContext") as Melmedex.Core.Commands.IFullContext;
			return IsMatch(context, eventInfo);
		}

		/// <summary>
		/// Receive event and do customized function.
		/// </summary>
		/// <param name="eventInfo">Information about the observed event</param>
		public void Receive(Melmedex.Core.Events.IEvent eventInfo)
		{
			// Receive looks up the context again rather than reusing the one from IsMatch, so it
			// may also be null here.
			var context = eventInfo.GetData("CommandContext") as Melmedex.Core.Commands.IFullContext;
			Receive(context, eventInfo);
		}

		#endregion
	}

	/// <summary>
	/// Event Observer for detect rename event
	/// </summary>
	public class SystamRenameEventObserver : ObserverBase
	{
		/// <summary>
		/// Synchronize with simulation system name
		/// </summary>
		protected override void Receive(Melmedex.Core.Commands.IFullContext context,
		                                Melmedex.Core.Events.IEvent eventInfo)
		{
			Addin.UpdateSystemCaption(context, eventInfo);
		}

		/// <summary>
		/// determine whether to accept this event
		/// </summary>
		protected override bool IsMatch(Melmedex.Core.Commands.IFullContext context,
		                                Melmedex.Core.Events.IEvent eventInfo)
		{
			// Only standard data events carry the "Entity" and "Properties" entries checked below;
			// any other event is rejected.
			var data = eventInfo as Melmedex.Core.Events.StandardDataEvent;
			if (data == null)
			{
				return false;
			}
			var eventEnity = data.GetData("Entity") as DataReference;
			if (eventEnity == null)
			{
				return false;
			}

			var result = false;
			// Changes to non-system entities are ignored even when they touch DisplayText.
			if (eventEnity.Type == "System")
			{
				// A missing or differently typed "Properties" entry counts as no match rather than
				// an error.
				var properties = data.GetData("Properties") as System.Collections.ObjectModel.ReadOnlyCollection<string>;
				if (properties == null)
				{
					return false;
				}

				foreach (var p in properties)
				{
					// Matching is exact and case-sensitive; a change that also touches other
					// properties still matches if DisplayText is among them.
					if (p == "DisplayText")
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}
	}
}
