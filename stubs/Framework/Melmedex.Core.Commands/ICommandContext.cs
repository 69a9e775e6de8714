// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>The context a command runs in, as generated invokers name it: the full context.</summary>
    public partial interface ICommandContext : IQueryContext
    {
    }

    public partial interface IFullContext : ICommandContext
    {
    }
}
