// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>Holds a container for writing until disposed (a monitor on the container, re-entrant on one thread).</summary>
    public partial class ContainerWriteLock : ContainerReadLock
    {
        public ContainerWriteLock(Project project, DataContainerReference container) : base(project, container) { }
    }
}
