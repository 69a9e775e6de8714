// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>What a command may do beyond a query: take write locks.</summary>
    public interface IProtectedContext : IQueryContext, IWriteLockContainer
    {
    }
}
