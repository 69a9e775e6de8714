// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.CommandUtilities
{
    public abstract partial class CommandHelper
    {
        /// <summary>The context the command runs in, as each kind of context (set when it runs).</summary>
        protected CommandHelperContext CurrentContext { get; private set; }

        /// <summary>The files the command deletes; they are copied before it runs (see Execute).</summary>
        public virtual IEnumerable<string> FilesThatAreGoingToBeDeleted { get { return new string[0]; } }

        /// <summary>The files the command changes.</summary>
        public virtual IEnumerable<string> FilesThatAreGoingToBeModified { get { return new string[0]; } }

        private void SetCurrentContext(IFullContext context)
        {
            CurrentContext = new CommandHelperContext(context);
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
    }
}
