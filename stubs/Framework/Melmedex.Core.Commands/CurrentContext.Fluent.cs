// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    public static partial class CurrentContext
    {
        [ThreadStatic]
        private static IFullContext used;

        /// <summary>The context made current on this thread by Use, else null.</summary>
        public static IFullContext Used { get { return used; } }

        /// <summary>Makes the context the current one on this thread until the result is disposed.</summary>
        public static IDisposable Use(IFullContext context)
        {
            return new Restore(context);
        }

        private sealed class Restore : IDisposable
        {
            private readonly IFullContext previous = used;

            public Restore(IFullContext context) { used = context; }

            public void Dispose() { used = previous; }
        }
    }
}
