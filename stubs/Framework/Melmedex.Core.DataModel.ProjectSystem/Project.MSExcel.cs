// Stand-in of the host framework (see README): plain working replacement, written from its callers.

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The topic of the project's events, and the names of those events.</summary>
        public const string Topic = "Project";
        public const string ProjectAboutToArchive = "ProjectAboutToArchive";
        public const string ProjectAboutToSave = "ProjectAboutToSave";
        public const string ProjectAboutToReplace = "ProjectAboutToReplace";
        public const string ProjectAboutToRecover = "ProjectAboutToRecover";
        public const string ProjectAboutToRevert = "ProjectAboutToRevert";
        public const string ProjectAboutToUnarchive = "ProjectAboutToUnarchive";
        public const string ProjectReplaced = "ProjectReplaced";
        public const string ProjectRecovered = "ProjectRecovered";
        public const string ProjectUnarchived = "ProjectUnarchived";
        public const string ProjectSaved = "ProjectSaved";
        public const string UpdateRequested = "UpdateRequested";
    }
}
