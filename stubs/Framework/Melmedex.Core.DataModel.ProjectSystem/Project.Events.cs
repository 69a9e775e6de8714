// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        public ProjectEventSource EventSource { get; } = new ProjectEventSource();
    }
}
