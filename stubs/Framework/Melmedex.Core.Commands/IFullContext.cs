// Stand-in of the host framework: the context a command runs in; it may change project data.
namespace Melmedex.Core.Commands
{
    public partial interface IFullContext : IQueryContext, IWriteLockContainer
    {
    }
}
