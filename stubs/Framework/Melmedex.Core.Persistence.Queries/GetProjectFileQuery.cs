// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Persistence.Queries
{
    /// <summary>The project's file (.wbpj); empty before the project is first saved.</summary>
    public static partial class GetProjectFileQuery
    {
        public static string InvokeAndWait() { return CurrentContext.AsQueryContext.Project.FileManager.GetProjectFilePath(); }
    }
}
