// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Commands
{
    public static partial class CurrentContext
    {
        [ThreadStatic]
        private static Stack<IDisposable> pushed;

        /// <summary>Makes the context the current one of this thread until Pop.</summary>
        public static void Push(IFullContext context)
        {
            if (pushed == null) pushed = new Stack<IDisposable>();
            pushed.Push(Use(context));
        }

        /// <summary>Makes a query context the current one (the stand-in's contexts are full contexts).</summary>
        public static IDisposable Use(IQueryContext context)
        {
            return Use(context as IFullContext);
        }

        /// <summary>Gives back the context current before the last Push.</summary>
        public static void Pop()
        {
            if (pushed != null && pushed.Count > 0) pushed.Pop().Dispose();
        }
    }
}
