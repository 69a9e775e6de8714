// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>
    /// A file's counterpart in a design point's directory: the same path below that directory instead of the
    /// working design point's; the file itself for the working design point (no directory named).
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
            if (FileReference == null || DesignPointDirectoryName == null || DesignPointDirectoryName == files.DesignPointWorkDirectoryName)
            {
                Output.SetIfNotNull(DesignPointFile, FileReference);
                return;
            }
            string location = ((FileReference)context.Project.GetDataObject(FileReference)).Location;
            string work = Path.Combine(files.RootDirectory, files.DesignPointWorkDirectoryName) + Path.DirectorySeparatorChar;
            string relative = location.StartsWith(work) ? location.Substring(work.Length) : Path.GetFileName(location);
            Output.SetIfNotNull(DesignPointFile, files.RegisterFile(Path.Combine(files.RootDirectory, DesignPointDirectoryName, relative), null));
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataReference FileReference, string DesignPointDirectoryName)
        {
            var query = new GetDesignPointFileQuery { FileReference = FileReference, DesignPointDirectoryName = DesignPointDirectoryName, DesignPointFile = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.DesignPointFile.Get();
        }
    }
}
