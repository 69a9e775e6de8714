/*
 * Base for objects that watch one file by polling. The constructor starts a thread that checks
 * every Wait milliseconds until the file appears and then calls MonitoredFileCreationHandler. By
 * default that handler starts a second thread, which calls MonitoredFileChangedHandler at the same
 * interval. Each thread gets its own AutoResetEvent and stops once it sees that event set; Dispose
 * sets, joins and closes them in turn. Both loops install the stored context as the current
 * context. Helpers reach the container's solution-connections data object, where the final result
 * and log file names are stored.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.Utilities;


namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    internal abstract class MonitorHandler : IDisposable
    {

        #region Fields
        /// <summary>
        /// Polling interval in milliseconds for both threads.
        /// </summary>
        protected const int Wait = 1000;
        protected readonly string MonitoredFilePath;
        #region Threading.

        protected IFullContext context;
        protected ThreadWrapper fileExistsThread;
        protected ThreadWrapper updateMonitorThread;
        protected AutoResetEvent fileExistsThreadAbortTrigger;
        protected AutoResetEvent updateMonitorThreadAbortTrigger;

        #endregion

        #endregion

        #region Methods

        protected abstract void MonitoredFileChangedHandler(object sender, FileSystemEventArgs fileSystemEventArgs);

        protected MonitorHandler(IFullContext context, DataContainerReference container, string monitoredFile)
        {
            this.context = context;
            Container = container;

            // With a null or empty path no thread starts, and Dispose finds nothing to stop.
            if (!string.IsNullOrEmpty(monitoredFile))
            {
                MonitoredFilePath = monitoredFile;

                fileExistsThreadAbortTrigger = new AutoResetEvent(false);

                fileExistsThread = new ThreadWrapper(FileExists);

                // The trigger is passed as the thread argument, so the loop and Dispose share the
                // same event instance.
                fileExistsThread.Start(fileExistsThreadAbortTrigger);
            }
        }

        #region Properties
        public DataContainerReference Container { get; set; }

        #region Convenience accessors
        protected string FinalSCLFile
        {
            // Each access looks up the container object and its SolutionConnectionsDataObject
            // again and takes no lock itself.
            get => this.GetSolutionObject().FinalSCLFile;
            set => this.GetSolutionObject().FinalSCLFile = value;
        }

        protected string FinalSCRFile
        {
            get => this.GetSolutionObject().FinalSCRFile;
            set => this.GetSolutionObject().FinalSCRFile = value;
        }
        #endregion

        #endregion
        public void Dispose()
        {
            // The file-exists thread is joined first so it can no longer start the update thread.
            // The check on updateMonitorThread below then sees its final value.
            if (fileExistsThread != null && fileExistsThread.IsAlive)
            {
                this.fileExistsThreadAbortTrigger.Set();
                this.fileExistsThread.JoinAndRethrow();
                this.fileExistsThread = null;
            }

            if (this.fileExistsThreadAbortTrigger != null)
            {
                this.fileExistsThreadAbortTrigger.Close();
                fileExistsThreadAbortTrigger = null;
            }

            if (updateMonitorThread != null && updateMonitorThread.IsAlive)
            {
                this.updateMonitorThreadAbortTrigger.Set();
                this.updateMonitorThread.JoinAndRethrow();
                this.updateMonitorThread = null;
            }

            if (this.updateMonitorThreadAbortTrigger != null)
            {
                this.updateMonitorThreadAbortTrigger.Close();
                this.updateMonitorThreadAbortTrigger = null;
            }

            GC.SuppressFinalize(this);
        }

        protected SolutionConnectionsDataObject GetSolutionObject()
        {
            var container = this.GetContainerObject();
            return container.GetDataObjectsByType<SolutionConnectionsDataObject>().GetSingleItem();
        }

        protected DataObjectContainer GetContainerObject()
        {
            return
                (DataObjectContainer)this.context.Project.GetContainerObject(Container, SCConstants.MagicKey);
        }

        /// <param name="sender">Object that generated the event.</param>
        /// <param name="fileSystemEventArgs">args.</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected virtual void MonitoredFileDeletedHandler(object sender, FileSystemEventArgs fileSystemEventArgs)
        {

        }

        /// <param name="sender">Object that generated the event.</param>
        /// <param name="fileSystemEventArgs">args.</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected virtual void MonitoredFileCreationHandler(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            // Each call replaces the trigger and thread fields. FileExists calls this handler at
            // most once per instance.
            updateMonitorThreadAbortTrigger = new AutoResetEvent(false);

            updateMonitorThread = new ThreadWrapper(UpdateMonitor);

            updateMonitorThread.Start(updateMonitorThreadAbortTrigger);
        }

        protected void UpdateMonitor(object abortTrigger)
        {

            var abortSignal = (AutoResetEvent)abortTrigger;

            using (CurrentContext.Use(this.context))
            {

                while (true)
                {
                    // re-check if there was a change in the file 
                    try
                    {
                        // Sender and args are null because this is a poll, not a file-system
                        // event, so overrides must not rely on either.
                        this.MonitoredFileChangedHandler(null, null);
                    }
                    catch (Exception ex)
                    {
                        // The condition is always true, so every exception is written to the trace
                        // and the loop keeps polling.
                        Trace.WriteLineIf(true, ex.Message);
                    }

                    // WaitOne(0) tests the trigger without blocking. An abort set during the sleep
                    // is noticed only after one more handler call, so Dispose can wait about one
                    // interval plus one handler run.
                    if (abortSignal.WaitOne(0))
                    {
                        return;
                    }

                    Thread.Sleep(Wait);
                }
            }
        }

        private void FileExists(object abortTrigger)
        {

            var abortSignal = (AutoResetEvent)abortTrigger;

            using (CurrentContext.Use(this.context))
            {
                // The loop ends either when the file appears or on abort. After an abort the
                // method returns and the creation handler is never called.
                while (!File.Exists(this.MonitoredFilePath))
                {
                    if (abortSignal.WaitOne(0))
                    {
                        return;
                    }

                    Thread.Sleep(Wait);
                }
            }

            try
            {
                // This call runs outside the context scope above. The default handler starts the
                // update thread, which installs the context itself.
                this.MonitoredFileCreationHandler(null, null);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(true, ex.Message);
            }
        }
        #endregion
    }
}
