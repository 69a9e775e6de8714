// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    public static partial class FormatUtilities
    {
        /// <summary>The project's name and the current design point's, as remote solve jobs are named ("project--DP0").</summary>
        public static string FormatProjectAndDesignPointNameForRsm()
        {
            Session session = Session.Current;
            string project = session == null || session.Project == null ? "" : session.Project.FileManager.ProjectName;
            return project + "--DP0";
        }

        /// <summary>The name under which the user sees the system of a cell's container.</summary>
        public static string FormatSystemDisplayName(DataContainerReference container)
        {
            Session session = Session.Current;
            if (container == null || session == null)
                return "";
            var system = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectHierarchyHelper.GetSystemReferenceFromContainer(session.CommandManager.RootContext, container);
            return system == null ? container.BaseName : system.BaseName ?? system.Name;
        }
    }
}
