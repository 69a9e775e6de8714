// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>Whether a migration of an older project changed it since it was saved: the stand-in migrates none.</summary>
        public bool HasUnsavedMigrationChanges { get { return false; } }
    }

    public partial class ProjectStatus
    {
        /// <summary>Whether design points are being updated through the remote solve manager.</summary>
        public bool IsUpdatingDesignPointsViaRSM { get; set; }
    }
}
