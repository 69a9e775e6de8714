// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence.Commands;

namespace Melmedex.Core.Persistence
{
    /// <summary>
    /// Takes a snapshot of the project for an archive: the project is saved to its file, and the
    /// stream handler is handed the files the archive is to leave out (those of the project's
    /// registered files that lie outside the project's folders, where external files are not
    /// included). Archiving itself is the handler's.
    /// </summary>
    public static partial class ProjectSnapshotHandler
    {
        public static void DoSnapshot(IFullContext context, IEnumerable<DataReference> chosenDesignPoints, bool includeUserFiles,
            bool includeResultFiles, bool includeExternalFiles, Action<IFullContext, string> outputToDiskHandler,
            Action<IFullContext, IEnumerable<string>> projectArchiveStreamOutputHandler, string projectPassword = "",
            bool spoolToDisk = false, object designPointArchiveHelper = null)
        {
            string projectFile = context.Project.FileManager.GetProjectFilePath();
            if (string.IsNullOrEmpty(projectFile)) throw new InvalidOperationException("The project has not been saved to a project file.");
            SaveCommand.InvokeAndWait(context, projectFile, true);
            List<string> skipped = new List<string>();
            if (!includeExternalFiles)
            {
                string projectFiles = System.IO.Path.GetFullPath(Melmedex.Core.FileManagement.FileManager.GetProjectFilesDirectory(projectFile));
                foreach (DataReference file in context.Project.FileManager.CurrentFiles)
                {
                    string location = ((Melmedex.Core.FileManagement.DataObjects.FileReference)context.Project.GetDataObject(file)).Location;
                    if (!location.StartsWith(projectFiles)) skipped.Add(location);
                }
            }
            if (projectArchiveStreamOutputHandler != null) projectArchiveStreamOutputHandler(context, skipped);
        }
    }
}
