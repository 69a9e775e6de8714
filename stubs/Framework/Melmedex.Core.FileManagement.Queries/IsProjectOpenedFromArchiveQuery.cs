// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's update).
using System;
using System.IO;
using Melmedex.Core.Commands;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>Whether the project was opened from an archive (its project file is a .wbpz).</summary>
    [Query("IsProjectOpenedFromArchive", Namespace = "Files")]
    public partial class IsProjectOpenedFromArchiveQuery : IQuery
    {
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> IsOpenedFromArchive;

        public void Execute(IQueryContext context)
        {
            string projectFile = context.Project.FileManager.GetProjectFilePath();
            Output.SetIfNotNull(IsOpenedFromArchive, string.Equals(Path.GetExtension(projectFile), ".wbpz", StringComparison.OrdinalIgnoreCase));
        }

        public static bool InvokeAndWait(IQueryContext context)
        {
            IsProjectOpenedFromArchiveQuery query = new IsProjectOpenedFromArchiveQuery { IsOpenedFromArchive = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.IsOpenedFromArchive.Get();
        }
    }
}
