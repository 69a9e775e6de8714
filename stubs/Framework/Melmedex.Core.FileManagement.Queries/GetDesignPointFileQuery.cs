// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>
    /// A file's counterpart in a design point's directory: the same path below that directory instead of the base
    /// design point's; the file itself for the base design point or no design point.
    /// </summary>
    [Query("GetDesignPointFile", Namespace = "Files")]
    public partial class GetDesignPointFileQuery : IQuery
    {
        [Parameter]
        public DataReference FileReference;

        [Parameter(IsOptional = true)]
        public string DesignPointDirectoryName;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> DesignPointFile;

        public void Execute(IQueryContext context)
        {
            FileManager files = context.Project.FileManager;
            if (FileReference == null || DesignPointDirectoryName == null || DesignPointDirectoryName == files.BaseDesignPointDirectoryName)
            {
                Output.SetIfNotNull(DesignPointFile, FileReference);
                return;
            }
            string location = (string)context.Project.GetProperty(FileReference, "Location");
            string baseDirectory = Path.Combine(files.RootDirectory, files.BaseDesignPointDirectoryName) + Path.DirectorySeparatorChar;
            string relative = location.StartsWith(baseDirectory) ? location.Substring(baseDirectory.Length) : Path.GetFileName(location);
            Output.SetIfNotNull(DesignPointFile, files.RegisterFile(Path.Combine(files.RootDirectory, DesignPointDirectoryName, relative), null));
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataReference FileReference, string DesignPointDirectoryName)
        {
            var query = new GetDesignPointFileQuery { FileReference = FileReference, DesignPointDirectoryName = DesignPointDirectoryName, DesignPointFile = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.DesignPointFile.Get();
        }

        public static DataReference InvokeAndWait(DataReference FileReference, string DesignPointDirectoryName)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, FileReference, DesignPointDirectoryName);
        }
    }
}
