// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.CommandUtilities
{
    public abstract partial class CommandHelper
    {
        [System.ThreadStatic]
        private static CommandHelperContext currentContext;

        /// <summary>The context of the command running on this thread, as each kind of context (set while it runs).</summary>
        protected static CommandHelperContext CurrentContext { get { return currentContext; } }

        /// <summary>The files the command deletes; they are copied before it runs (see Execute).</summary>
        public virtual IEnumerable<string> FilesThatAreGoingToBeDeleted { get { return new string[0]; } }

        /// <summary>The files the command changes.</summary>
        public virtual IEnumerable<string> FilesThatAreGoingToBeModified { get { return new string[0]; } }

        /// <summary>Makes the context current; returns the one it replaces, to be put back when the command ends.</summary>
        private static CommandHelperContext SetCurrentContext(IFullContext context)
        {
            CommandHelperContext previous = currentContext;
            currentContext = context == null ? null : new CommandHelperContext(context);
            return previous;
        }
    }

    /// <summary>A command's context seen as a command, query or protected context.</summary>
    public class CommandHelperContext
    {
        public CommandHelperContext(IFullContext context)
        {
            AsCommandContext = context;
        }

        public IFullContext AsCommandContext { get; private set; }
        public IQueryContext AsQueryContext { get { return AsCommandContext; } }
        public IProtectedContext AsProtectedContext { get { return AsCommandContext; } }
        public IFullContext AsWriteContext { get { return AsCommandContext; } }
    }
}
