// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>
    /// A folder the project manages for a container: &lt;add-in folder of the container's system&gt;/&lt;name&gt;.
    /// The stand-in project has one design point, so every design point shares it.
    /// </summary>
    public static class GetContainerManagedDirectoryQuery
    {
        public static string InvokeAndWait(IQueryContext context, string directoryName, DataContainerReference container, string addinDirectory, DataReference designPoint, bool create)
        {
            string systemId = ProjectHierarchyHelper.GetSystemIdForContainer(context, container);
            string path = Path.Combine(context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, addinDirectory), directoryName);
            if (create) Directory.CreateDirectory(path);
            return path;
        }

        public static string InvokeAndWait(IQueryContext context, string directoryName, DataContainerReference container, string addinDirectory, DataReference designPoint)
        {
            return InvokeAndWait(context, directoryName, container, addinDirectory, designPoint, false);
        }

        public static string InvokeAndWait(string directoryName, DataContainerReference container, string addinDirectory, DataReference designPoint, bool create)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, directoryName, container, addinDirectory, designPoint, create);
        }
    }
}
