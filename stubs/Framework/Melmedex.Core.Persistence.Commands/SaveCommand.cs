// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Persistence.Commands
{
    /// <summary>Saves the project: here, a list of its containers and their data objects in project.txt in the project directory (or FilePath).</summary>
    [Command("Save", Namespace = "Project")]
    public partial class SaveCommand : ICommand
    {
        [Parameter(IsOptional = true)]
        public string FilePath;

        [Parameter(IsOptional = true)]
        public bool Overwrite;

        public void Execute(IFullContext context)
        {
            string path = FilePath ?? Path.Combine(context.Project.FileManager.RootDirectory, "project.txt");
            if (File.Exists(path) && !Overwrite && FilePath != null) throw new IOException(path + " exists.");
            List<string> lines = new List<string>();
            foreach (DataContainerReference container in context.Project.GetContainers())
            {
                lines.Add(container + " " + context.Project.GetContainerType(container));
                foreach (DataReference data in context.Project.GetAllDataReferences(container)) lines.Add("  " + data);
            }
            File.WriteAllLines(path, lines);
            // A project file has its project's files folder beside it (<name>_files).
            if (FilePath != null) Directory.CreateDirectory(FileManagement.FileManager.GetProjectFilesDirectory(path));
            if (FilePath != null) context.Project.FileManager.SavedAs(context, path);
            context.Project.EventSource.OnPersistenceStateChanged(context.Project, PersistenceActions.SaveCompleted);
        }

        public static void InvokeAndWait(IProtectedContext context, string FilePath, bool Overwrite)
        {
            context.InvokeAsync(new SaveCommand { FilePath = FilePath, Overwrite = Overwrite }).Wait();
        }
    }
}
