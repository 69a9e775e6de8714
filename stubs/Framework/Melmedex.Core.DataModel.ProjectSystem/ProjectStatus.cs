// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>What the project is busy with.</summary>
    public partial class ProjectStatus
    {
        public bool IsUpdating { get; set; }
    }

    public partial class Project
    {
        public ProjectStatus Status { get; } = new ProjectStatus();
    }
}
