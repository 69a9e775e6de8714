// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core
{
    public partial interface IExecutionContext
    {
        Project Project { get; }
    }
}
