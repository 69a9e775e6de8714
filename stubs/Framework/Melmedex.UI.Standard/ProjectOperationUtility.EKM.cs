// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence.Commands;

namespace Melmedex.UI.Standard
{
    public static partial class ProjectOperationUtility
    {
        /// <summary>Saves the project as the given project file, which becomes the project's file.</summary>
        public static void ProjectRealSaveAs(IProtectedContext context, string projectFile)
        {
            SaveCommand.InvokeAndWait(context, projectFile, true);
        }
    }
}
