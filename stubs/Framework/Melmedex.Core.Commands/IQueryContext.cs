// Stand-in of the host framework: the read-only context a query or a window is handed.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IQueryContext : IReadLockContainer
    {
        Project Project { get; }
    }
}
