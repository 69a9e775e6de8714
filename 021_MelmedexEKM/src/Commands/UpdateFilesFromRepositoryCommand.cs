/*
 * Syncs repository files into the project. When no files are passed in, it fetches every
 * repository file the project holds and keeps only those GuiUtility reports as out of date. It
 * then hands that list to SyncRepositoryFilesCommand. An empty result at either stage stops the
 * command before any sync runs.
 */
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.EKM.Gui;

namespace Melmedex.EKM.Commands
{
    [DataEntityMethodForJournaling("Project:FileContainer", "RepositoryFileSource", "GetImportedFileeee")]
	[Command(Exposure = ExposureLevel.None, CommandName = "UpdateFilesFromRepository", Documentation = "<summary>\r\n Update modified files from EKM repository. \r\n </summary>")]
	public class UpdateFilesFromRepositoryCommand : UpdateFilesFromRepositoryInvoker, ICommand
	{

        /// <summary>
        /// Optional. When null or empty, Execute fills this field from the out-of-date check
        /// through the out argument, so the chosen list stays on the instance afterwards.
        /// </summary>
        [Parameter(IsOptional = true)] 
        public List<DataReference> RepositoryFiles = null;

        public void Execute(IFullContext context)
        {
            if (RepositoryFiles == null || RepositoryFiles.Count < 1)
            {
                var repoFiles = GetRepositoryFilesQuery.InvokeAndWait(context);

                if (repoFiles.Count == 0)
                {
                    return;
                }

                GuiUtility.GetOutOfDateRepositoryFiles(context, repoFiles, out RepositoryFiles);
                if (RepositoryFiles.Count == 0)
                {
                    return;
                }
            }

            // sync files
            SyncRepositoryFilesCommand.InvokeAndWait(context, RepositoryFiles);

        }
	}
}
