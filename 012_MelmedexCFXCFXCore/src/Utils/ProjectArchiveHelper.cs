/*
 * Builds the list of file locations to leave out when a project is archived or duplicated. It
 * scans every CFX setup container for external files whose archive option excludes them. When the
 * requested archive category lacks result files, it also adds the files of every solver run in
 * each CFX solution container. AddFile turns each chosen data reference into its "Location"
 * property under a read lock on that reference's container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.CFXCore.Utils
{
    /// <summary>
    /// Class that helps to find files that should not be copied during project duplication or archiving.
    /// </summary>
    internal class ProjectArchiveHelper
    {
        /// <summary>
        /// Bit flags of the file categories requested for the archive; only the ResultFiles bit is
        /// tested here.
        /// </summary>
        private readonly FileCategory archiveType = FileCategory.Invalid;
        /// <summary>
        /// When true, the run referenced as the solution's CurrentResults keeps its files even
        /// while result files are otherwise excluded.
        /// </summary>
        private readonly bool keepCurrentResultsForDPDuplication;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="archiveType"></param>
        /// <param name="keepCurrentResultsForDPDuplication"></param>
        public ProjectArchiveHelper(FileCategory archiveType, bool keepCurrentResultsForDPDuplication)
        {
            this.archiveType = archiveType;
            this.keepCurrentResultsForDPDuplication = keepCurrentResultsForDPDuplication;
        }

        /// <summary>
        /// Finds files that should not be copied, listed by their locations.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> FindFilesToSkipForArchive()
        {
            var filesToSkip = new List<string>();

            foreach (var setupContainerReference in CurrentContext.AsQueryContext.Project.GetContainersByType("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer"))
            {
                DataObjectContainer setupContainer = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(setupContainerReference, FoundationAddin.ContainerKey);
                // Only the first setup source in each container is used; a container without one
                // is skipped.
                CFXSetupSource setupSource = setupContainer.GetDataObjectsByType<CFXSetupSource>().FirstOrDefault();

                if (setupSource != null)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(setupContainerReference))
                    {
                        foreach (DataReference fileReference in setupSource.ExternalFileMap.Values)
                        {
                            // Entries in the external file map that are not external file data
                            // objects are ignored.
                            if (CurrentContext.AsQueryContext.Project.Implements<ExternalFileDataObject>(fileReference))
                            {
                                var fileDataObject = CurrentContext.AsQueryContext.Project.Bind<ExternalFileDataObject>(fileReference);
                                // Never always skips the file, while NoResults skips it only when
                                // the ResultFiles bit is clear. Example: without ResultFiles, both
                                // Never and NoResults files are skipped; with ResultFiles set,
                                // only Never files are.
                                if ((fileDataObject.ArchiveOption == ExternalPathArchiveOption.Never) ||
                                  (((archiveType & FileCategory.ResultFiles) != FileCategory.ResultFiles) && fileDataObject.ArchiveOption == ExternalPathArchiveOption.NoResults))
                                {
                                    AddFile(fileDataObject.FileReference, filesToSkip);
                                }
                            }
                        }
                    }
                }
            }

            // When result files are not part of the archive, skip the solver run files,
            // except the current results if they are kept for design point duplication.
            if ((archiveType & FileCategory.ResultFiles) != FileCategory.ResultFiles)
            {
                foreach (var solutionContainerReference in CurrentContext.AsQueryContext.Project.GetContainersByType("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer"))
                {
                    DataObjectContainer solutionContainer = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(solutionContainerReference, FoundationAddin.ContainerKey);
                    CFXSolutionSource solution = solutionContainer.GetDataObjectsByType<CFXSolutionSource>().FirstOrDefault();

                    if (solution != null)
                    {
                        // Every solver run in the solution's container is considered, not only the
                        // current one.
                        foreach (var solverRun in solution.Container.GetDataObjectsByType<CFXSolverRun>())
                        {
                            // With the flag false, every run's files are skipped; with it true,
                            // the files of all runs except CurrentResults are skipped.
                            if (!keepCurrentResultsForDPDuplication || solverRun != solution.CurrentResults)
                            {
                                foreach (DataReference dataReference in solverRun.GetAllFileDataReferences())
                                {
                                    AddFile(dataReference, filesToSkip);
                                }
                            }
                        }
                    }
                }
            }

            return filesToSkip;
        }

        /// <summary>
        /// Resolves a file data reference to its "Location" string and appends it. The list is not
        /// deduplicated, so two references with the same location add it twice.
        /// </summary>
        private static void AddFile(DataReference dataReference, List<string> filesToSkip)
        {
            String fileName;
            using (CurrentContext.AsQueryContext.ContainerReadLock(dataReference.Container))
            {
                fileName = (string)CurrentContext.AsQueryContext.Project.GetProperty(dataReference, "Location");
                filesToSkip.Add(fileName);
            }
        }
    }
}
