// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Threading;
using Melmedex.Core.Events;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        public IFullContext RootContext { get { return Session.CommandManager.RootContext; } }

        public EventManager EventManager { get { return EventManager.FrameworkInstance; } }

        /// <summary>Waits up to a minute for the session's lock; a framework still busy then refuses the operation.</summary>
        public void InvokeOperation(string name, Operation operation)
        {
            if (!Monitor.TryEnter(Session, TimeSpan.FromMinutes(1))) throw new FrameworkBusyException("The framework is busy; '" + name + "' was not run.");
            try
            {
                operation();
            }
            finally
            {
                Monitor.Exit(Session);
            }
        }
    }
}
