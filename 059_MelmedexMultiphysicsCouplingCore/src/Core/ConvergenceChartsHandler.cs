/*
 * Watches a coupling result file and, each time the base monitor polls it, reloads the file and
 * notifies chart variable entities in the container. The constructor subscribes the entities'
 * handlers to SCResultFileRefreshed under a container write lock, and Dispose removes them the
 * same way. Dispose then closes the result file and moves it to the final result-file name kept in
 * the solution object, or deletes it when a file with that name already exists. Refreshes happen
 * on the base class's polling thread and are serialized on this instance.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Wrappers;
using Melmedex.Utilities;

namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    internal class ConvergenceChartsHandler : MonitorHandler
    {

        public delegate void SCResultFileRefreshedHandler(IFullContext context);

        /// <summary>
        /// Fired when the result file is being refreshed
        /// </summary>
        public event SCResultFileRefreshedHandler SCResultFileRefreshed;

        private SCResultFile resultFile;


        /// <summary>
        /// A null resultsFile throws before the base constructor runs, because its Path is read in
        /// the base-call arguments.
        /// </summary>
        public ConvergenceChartsHandler(IFullContext context, DataContainerReference container, SCResultFile resultsFile)
            : base(context, container, resultsFile.Path)
        {

            resultFile = resultsFile;

            using (context.ContainerWriteLock(container))
            {
                DataObjectContainer dataObjectContainer =
                    (DataObjectContainer)context.Project.GetContainerObject(container, SCConstants.MagicKey);

                if (dataObjectContainer != null)
                {
                    var chartDataObjects = dataObjectContainer.GetDataObjectsByType<ChartVariableEntity>();

                    foreach (ChartVariableEntity chartVariableTableEntity in chartDataObjects)
                    {
                        // Only entities that exist at construction are subscribed; entities added
                        // later receive no notifications.
                        SCResultFileRefreshed += chartVariableTableEntity.ResultFileRefreshedHandler;
                    }
                }
            }
        }

        /// <summary>
        /// This hides the base Dispose rather than overriding it. Only calls made through a
        /// ConvergenceChartsHandler reference reach this code; calls through MonitorHandler or
        /// IDisposable run only the base method.
        /// </summary>
        public new void Dispose()
        {
            // The base method stops and joins the polling threads first, so no refresh is running
            // when the result file is closed below.
            base.Dispose();

            using (context.ContainerWriteLock(this.Container))
            {
                DataObjectContainer dataObjectContainer =
                    (DataObjectContainer)context.Project.GetContainerObject(this.Container, SCConstants.MagicKey);

                if (dataObjectContainer != null)
                {
                    var chartDataObjects = dataObjectContainer.GetDataObjectsByType<ChartVariableEntity>();

                    foreach (ChartVariableEntity chartVariableTableEntity in chartDataObjects)
                    {
                        SCResultFileRefreshed -= chartVariableTableEntity.ResultFileRefreshedHandler;
                    }
                }
            }

            // The path is read before the file object is closed and released, because it is still
            // needed for the rename.
            var resultFilePath = this.resultFile.Path;

            this.resultFile.CloseResultFile();
            this.resultFile = null;

            var scrRenamePath = this.FinalSCRFile;

            if (!string.IsNullOrEmpty(resultFilePath) &&
                !string.IsNullOrEmpty(scrRenamePath) &&
                File.Exists(resultFilePath))
            {

                var fullScrRenamePath = scrRenamePath;

                var directory = Path.GetDirectoryName(resultFilePath);

                if (directory != null)
                {
                    // A relative final name is placed next to the result file. For example,
                    // work/tmp.scr with the final name run.scr gives work/run.scr. If the final
                    // name is already rooted, Path.Combine returns it unchanged.
                    fullScrRenamePath = Path.Combine(directory, scrRenamePath);
                }

                // Comparing full paths treats differently written forms of the same location as
                // equal.
                if (Path.GetFullPath(fullScrRenamePath) == Path.GetFullPath(resultFilePath))
                {
                    // The result file already has its final name: it is kept.
                }
                else if (File.Exists(fullScrRenamePath))
                {
                    try
                    {
                        // A file that already exists at the final name is kept and the result file
                        // is deleted. If the delete throws an IOException, the result file stays
                        // where it is.
                        File.Delete(resultFilePath);
                    }
                    catch (IOException)
                    {
                    }
                }
                else
                {
                    try
                    {
                        // A file that disappears between the existence check and the move is
                        // ignored. Other move errors propagate to the caller.
                        File.Move(resultFilePath, fullScrRenamePath);
                    }
                    catch (FileNotFoundException)
                    {
                    }
                }
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Synchronized takes the same monitor as lock(this) below, so the nested lock re-enters it
        /// instead of blocking.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected override void MonitoredFileChangedHandler(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            try
            {

                // A missing file is skipped without a refresh. IOExceptions during the refresh are
                // swallowed, so the polling loop keeps running.
                if (!string.IsNullOrEmpty(this.resultFile.Path) && File.Exists(this.resultFile.Path))
                {
                    this.resultFile.Refresh();

                    lock (this)
                    {
                        if (this.SCResultFileRefreshed != null)
                        {
                            this.SCResultFileRefreshed(context);
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
