/*
 * Returns a working directory path for a container. A null container or the toolbar container type
 * gives an empty string. Otherwise the path is the "WorkingDirectory" property of the container's
 * first external connection reference, read under a read lock, or an "Ext" add-in directory
 * derived from the container when that property is empty.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.ExternalConnectionAddin
{
    [Query("GetWorkingDirectory")]
    public partial class GetWorkingDirectoryQuery : IQuery
    {
        [Parameter(IsOptional = true)]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<string> Path;

        /// <inheritdoc />
        public void Execute(IQueryContext context)
        {
            // Abort when the container is the Toplevel container (Toolbar)
            string result = "";
            if (Container == null || Container.Type == "Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainerForToolbar")
            {
                Path.Set(result);
                return;
            }

            string uniqueDirName;
            // The peer of this container is used for looking up the settings,
            // not the container itself or the project overall.
            using (context.ContainerReadLock(Container))
            {
                var extConnRef = context.Project.GetDataReferencesByType(Container, Constants.ExternalConnectionRefType).First();
                // A property value that is not a string becomes null through the cast, so the
                // empty check below treats it like an unset value.
                result = context.Project.GetProperty(extConnRef, "WorkingDirectory") as string;
            }

            if (String.IsNullOrEmpty(result))
            {
                // Fallback: the container's unique system directory name selects an add-in
                // directory under "Ext".
                uniqueDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
                result = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueDirName, "Ext");
            }

            Path.Set(result);
        }
    }
}
