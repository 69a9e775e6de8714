// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    public static partial class IsFileRegisteredQuery
    {
        /// <summary>Whether the file reference is still registered with the project (in the design point given; the stand-in has one).</summary>
        public static bool InvokeAndWait(IQueryContext context, DataReference file, string designPoint)
        {
            return context.Project.FileManager.CurrentFiles.Contains(file);
        }
    }
}
