// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Framework;

namespace Melmedex.Core.Commands
{
    /// <summary>The session's root context, for code that holds no context of its own.</summary>
    public static partial class CurrentContext
    {
        public static IQueryContext AsQueryContext { get { return Session.Current.CommandManager.RootContext; } }
        public static IFullContext AsCommandContext { get { return Session.Current.CommandManager.RootContext; } }
        public static IFullContext AsWriteContext { get { return Session.Current.CommandManager.RootContext; } }
    }
}
