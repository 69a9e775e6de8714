// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The project file (.wbpj) the project was last saved as or opened from; null before that.</summary>
        public string ProjectFilePath { get; set; }

        public string GetProjectFilePath() { return ProjectFilePath ?? string.Empty; }

        /// <summary>The project's name: its file's name less the extension ("" before it is saved).</summary>
        public string ProjectName { get { return Path.GetFileNameWithoutExtension(GetProjectFilePath()); } }

        /// <summary>The folder of the project's files beside the project file: &lt;name&gt;_files.</summary>
        public static string GetProjectFilesDirectory(string projectFile)
        {
            return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(projectFile)), Path.GetFileNameWithoutExtension(projectFile) + "_files");
        }

        /// <summary>The user files folder of a project: &lt;name&gt;_files/user_files.</summary>
        public static string GetUserFilesDirectory(string projectFile)
        {
            return Path.Combine(GetProjectFilesDirectory(projectFile), "user_files");
        }

        public string GetEkmMetaDataDirectoryPath() { return GetEkmMetaDataDirectoryPath(true); }

        /// <summary>The folder of the repository's metadata of the project (&lt;name&gt;_files/EKM), made if asked.</summary>
        public string GetEkmMetaDataDirectoryPath(bool create)
        {
            string path = Path.Combine(ProjectFilePath == null ? RootDirectory : GetProjectFilesDirectory(ProjectFilePath), "EKM");
            if (create) Directory.CreateDirectory(path);
            return path;
        }
    
        /// <summary>The project has been written to the project file: it is now the project's file (ProjectSaved, IsSaveAs where it changed).</summary>
        public void SavedAs(IProtectedContext context, string projectFile)
        {
            bool isSaveAs = Path.GetFullPath(projectFile) != (ProjectFilePath == null ? null : Path.GetFullPath(ProjectFilePath));
            ProjectFilePath = projectFile;
            OpenedListing = null;
            PublishProjectEvent(context, "ProjectSaved", isSaveAs);
        }

        /// <summary>The project of the project file has been opened (ProjectReplaced, then ProjectReplaced2 once every
        /// add-in has taken the new project), their source the open command (its add-ins' reload on open reads it).</summary>
        public void Opened(IProtectedContext context, string projectFile)
        {
            ProjectFilePath = projectFile;
            PublishProjectEvent(context, "ProjectReplaced", false, "OpenCommand");
            PublishProjectEvent(context, "ProjectReplaced2", false, "OpenCommand");
            OpenedListing = Melmedex.Core.Persistence.Commands.SaveCommand.Listing(CurrentContext.AsQueryContext.Project);
        }

        /// <summary>The project as the open left it, the add-ins' set-up on open included: what a save is needed against
        /// until the next save.</summary>
        internal System.Collections.Generic.List<string> OpenedListing { get; private set; }

        private static void PublishProjectEvent(IProtectedContext context, string name, bool isSaveAs, string source = null)
        {
            StandardEvent published = new StandardEvent { Topic = "Project", Name = name, Source = source };
            published.SetData("CommandContext", context).SetData("IsSaveAs", isSaveAs);
            Melmedex.Addins.Infrastructure.Events.FrameworkEvents.Instance.Raise(context as IFullContext, published);
        }
    
        private DataObjectContainer repositoryFiles = new DataObjectContainer("RepositoryFiles");

        /// <summary>The files imported from a repository.</summary>
        public DataReferenceSet RepositoryFiles
        {
            get { return new DataReferenceSet(CurrentRepositoryFiles().GetAllDataObjects().Select(f => f.GetDataReference())); }
        }

        /// <summary>The container of the files imported into the project: a new one once the project was emptied (replaced),
        /// an opened project's own (made again from its file).</summary>
        private DataObjectContainer CurrentRepositoryFiles()
        {
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference held = project.GetContainersByType("RepositoryFiles").FirstOrDefault();
            if (held != null) repositoryFiles = (DataObjectContainer)project.GetContainerObject(held, "repositoryfiles");
            else if (repositoryFiles.ContainerReference != null) repositoryFiles = new DataObjectContainer("RepositoryFiles");
            return repositoryFiles;
        }

        public DataReference AddRepositoryFile(RepositoryFileInfo info, DateTime lastModified, string filePath)
        {
            if (CurrentRepositoryFiles().ContainerReference == null) project.AddContainer(repositoryFiles, "RepositoryFiles", "repositoryfiles");
            return new RepositoryFileSourceEntity(info, lastModified, filePath, repositoryFiles).GetDataReference();
        }
    }
}
