// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        /// <summary>The session's root context (as CurrentContext gives it), reached through the context class.</summary>
        public static CurrentContextAccessor CurrentContext { get; } = new CurrentContextAccessor();
    }

    /// <summary>The contexts CurrentContext gives, as an object.</summary>
    public class CurrentContextAccessor
    {
        public IQueryContext AsQueryContext { get { return Melmedex.Core.Commands.CurrentContext.AsQueryContext; } }
        public IFullContext AsCommandContext { get { return Melmedex.Core.Commands.CurrentContext.AsCommandContext; } }
    }
}
