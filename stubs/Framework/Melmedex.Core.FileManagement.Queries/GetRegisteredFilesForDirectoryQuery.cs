// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Queries
{
    public static partial class GetRegisteredFilesForDirectoryQuery
    {
        /// <summary>The registered files that lie in the directory or below it.</summary>
        public static IEnumerable<DataReference> InvokeAndWait(IQueryContext context, string directory)
        {
            string root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return context.Project.FileManager.CurrentFiles
                .Where(f => ((FileReference)context.Project.GetDataObject(f)).Location.StartsWith(root)).ToList();
        }
    }
}
