// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Core.Persistence.Commands
{
    /// <summary>Saves the project: here, what each add-in saves and the containers with their objects' data (ProjectContents), as XML in project.txt in the project directory (or FilePath).</summary>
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
            // The add-ins hear that the save begins (an editor saves its model into the project; a busy one refuses).
            FrameworkEvents.Instance.Raise(context, new StandardEvent { Topic = "Project", Name = "ProjectAboutToSave" }.SetData("CommandContext", context));
            var document = new XmlDocument();
            var root = new XmlStorageObject((XmlElement)document.AppendChild(document.CreateElement("Project")));
            // The add-ins save first: what they register while they save is in the project's contents.
            SaveAddins(context, root);
            ProjectContents.Write(context, document.DocumentElement);
            // A project file has its project's files folder beside it (<name>_files): the save copies them there, and the
            // file names the folder they were in (its open reads what was saved of that folder as of its own).
            if (FilePath != null) document.DocumentElement.SetAttribute("files", Path.GetFullPath(context.Project.FileManager.RootDirectory).TrimEnd(Path.DirectorySeparatorChar));
            document.Save(path);
            if (FilePath != null) context.Project.FileManager.CopyFilesTo(FileManagement.FileManager.GetProjectFilesDirectory(path));
            if (FilePath != null) context.Project.FileManager.SavedAs(context, path);
            context.Project.EventSource.OnPersistenceStateChanged(context.Project, PersistenceActions.SaveCompleted);
        }

        public static void InvokeAndWait(IProtectedContext context, string FilePath, bool Overwrite)
        {
            context.InvokeAsync(new SaveCommand { FilePath = FilePath, Overwrite = Overwrite }).Wait();
        }
    }
}
