// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using System.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Persistence.Commands
{
    /// <summary>
    /// Opens a project file (.wbpj) in place of the current project: the session's project is emptied and takes the
    /// file as its own, its files folder the one beside the file (&lt;name&gt;_files); the session's migration handlers bring an older file to the current form (in memory), the add-ins load what they
    /// saved in it, and the project's containers are made again from it.
    /// </summary>
    [Command("Open", Namespace = "Project")]
    public partial class OpenCommand : ICommand
    {
        [Parameter]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            if (!File.Exists(FilePath)) throw new FileNotFoundException("No project file " + FilePath + ".", FilePath);
            XmlDocument document = ReadProject(FilePath);
            XmlStorageObject addins = document == null ? null : (XmlStorageObject)new XmlStorageObject(document.DocumentElement).ReadSubObject("Addins");
            Publish(context, "ProjectReplaceRequested");
            // The add-ins let go of the project it replaces (its editors close; a busy one refuses).
            Publish(context, "ProjectAboutToReplace");
            context.Project.Clear();
            if (addins != null)
            {
                context.Project.FileManager.ProjectFilePath = FilePath;
                // The project works in its files folder beside its file, where its save put them; the paths saved of the
                // folder it was in are read as of this one.
                string saved = document.DocumentElement.GetAttribute("files"), folder = Path.GetFullPath(FileManagement.FileManager.GetProjectFilesDirectory(FilePath));
                context.Project.FileManager.RootDirectory = folder;
                if (saved.Length > 0 && saved != folder)
                    foreach (XmlNode node in document.SelectNodes("//@*|//text()"))
                        node.Value = node.Value == saved ? folder : node.Value.Replace(saved + Path.DirectorySeparatorChar, folder + Path.DirectorySeparatorChar);
                Publish(context, "ProjectOpenRequested");
                Migrate(context, document);
                LoadAddins(context, addins);
                ProjectContents.Load(context, document);
            }
            context.Project.FileManager.Opened(context, FilePath);
        }

        public static void InvokeAndWait(IProtectedContext context, string FilePath)
        {
            context.InvokeAsync(new OpenCommand { FilePath = FilePath }).Wait();
        }

        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath)
        {
            context.InvokeAsync(progressMonitor, new OpenCommand { FilePath = FilePath }).Wait();
        }
    }
}
