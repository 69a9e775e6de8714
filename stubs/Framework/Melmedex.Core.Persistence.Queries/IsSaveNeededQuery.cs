// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Persistence.Queries
{
    /// <summary>True where the project differs from what its project file holds (or it has none yet).</summary>
    public static partial class IsSaveNeededQuery
    {
        public static bool InvokeAndWait()
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            string projectFile = context.Project.FileManager.GetProjectFilePath();
            if (!File.Exists(projectFile)) return true;
            List<string> saved = context.Project.FileManager.OpenedListing ?? Melmedex.Core.Persistence.Commands.SaveCommand.Listing(projectFile);
            return saved == null || !saved.SequenceEqual(Melmedex.Core.Persistence.Commands.SaveCommand.Listing(context.Project));
        }
    }
}
