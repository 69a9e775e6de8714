/*
 * Base for event observers that register themselves, as both filter and observer, with the
 * framework event manager when constructed and unregister when finalized; the public IsMatch and
 * Receive fetch the command context from each event and forward it to the subclass overloads.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using System;

namespace Melmedex.Simulation.Core.Commands
{
    public abstract class ObserverBase : IEventFilter, IEventObserver
    {
        protected abstract void Receive(IFullContext context, IEvent eventInfo);

        protected abstract bool IsMatch(IFullContext context, IEvent eventInfo);

        protected ObserverBase()
        {
            subscribe();
        }

        protected virtual void subscribe()
        {
            EventManager.FrameworkInstance.Subscribe(this, this);
        }

        ~ObserverBase()
        {
            unsubscribe();
        }

        protected virtual void unsubscribe()
        {
            EventManager.FrameworkInstance.Unsubscribe(this);
        }

        public bool IsMatch(IEvent eventInfo)
        {
            // The cast gives null when the value stored under this key is not an IFullContext, and
            // that null is passed on to the subclass.
            IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
            return IsMatch(context, eventInfo);
        }

        public void Receive(IEvent eventInfo)
        {
            IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
            Receive(context, eventInfo);
        }
    }
}
