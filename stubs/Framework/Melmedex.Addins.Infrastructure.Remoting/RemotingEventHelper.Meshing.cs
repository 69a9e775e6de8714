// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Remoting
{
    public static partial class RemotingEventHelper
    {
        /// <summary>
        /// Runs the work as framework work inside a scope made from the state (the scope is created before
        /// and disposed after the work).
        /// </summary>
        public static void FrameworkAsynchronousEvent<TState>(TState state, Func<TState, IDisposable> scope, FrameworkEventHandler handler)
        {
            FrameworkAsynchronousEvent(() =>
            {
                using (scope(state))
                {
                    handler();
                }
            });
        }
    }
}
