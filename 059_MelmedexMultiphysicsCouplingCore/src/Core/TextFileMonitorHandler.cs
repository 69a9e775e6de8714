/*
 * Base for monitors that follow one text file on disk. It watches the file's directory for
 * creation, change and deletion of that single name, and opens the file for shared reading once it
 * appears so derived classes can read it through monitoredFileReader. Watcher events run directly
 * on the watcher's own thread through a synchronizing object that invokes them at once. The
 * handlers and Dispose all lock this instance, so opening the stream and closing it never overlap.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    internal abstract class TextFileMonitorHandler : MonitorHandler
    {
        /// <summary>
        /// The watcher stays null when no path is given; the stream and reader stay null until the
        /// file is opened, and all three are nulled by Dispose.
        /// </summary>
        protected FileSystemWatcher monitoredFileWatcher;
        protected FileStream monitoredFile;
        protected StreamReader monitoredFileReader;

        protected TextFileMonitorHandler(IFullContext context, DataContainerReference container, String monitoredFile)
            : base(context, container, monitoredFile)
        {
            // With an empty path no watcher is created, and the creation handler then never opens
            // a file because it requires a watcher.
            if (!String.IsNullOrEmpty(monitoredFile))
            {
                // With no directory part the watcher uses the current directory, and only the file
                // name is used as the filter.
                var mContainer = Path.GetDirectoryName(monitoredFile);
                var file = Path.GetFileName(monitoredFile);
                monitoredFileWatcher = new FileSystemWatcher();
                if (!String.IsNullOrEmpty(mContainer))
                {
                    monitoredFileWatcher.Path = mContainer; //windows does not take well to nulls
                }
                else
                {
                    monitoredFileWatcher.Path = ".";
                }
                // FileName reports creation, deletion and renames to this name, and LastWrite
                // reports writes.
                monitoredFileWatcher.NotifyFilter = NotifyFilters.FileName
                                                    | NotifyFilters.LastWrite;
                // Makes the watcher raise its events synchronously on the calling thread instead
                // of marshalling them elsewhere.
                monitoredFileWatcher.SynchronizingObject = new FSSynchronizeInvoke();
                monitoredFileWatcher.Filter = file;
                monitoredFileWatcher.Created += MonitoredFileCreationHandler;
                monitoredFileWatcher.Changed += MonitoredFileChangedHandler;
                monitoredFileWatcher.Deleted += MonitoredFileDeletedHandler;
                monitoredFileWatcher.EnableRaisingEvents = true; //starts the monitoring process
            }
        }

        public void Dispose()
        {
            // The base joins the monitor threads, whose handlers lock this object: it runs outside the lock.
            base.Dispose();
            lock (this)
            {
                if (monitoredFileWatcher != null)
                {
                    monitoredFileWatcher.Dispose();
                    monitoredFileWatcher = null;
                }
                if (monitoredFileReader != null)
                {
                    monitoredFileReader.Close();
                    monitoredFileReader = null;
                }
                if (monitoredFile != null)
                {
                    monitoredFile.Close();
                    monitoredFile = null;
                }
            }
            GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected override void MonitoredFileChangedHandler(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            // A change while no stream is open is treated as a creation, so a file that existed
            // before watching began, or that failed to open earlier, is opened on its next write.
            if (this.monitoredFile == null)
            {
                this.MonitoredFileCreationHandler(sender, fileSystemEventArgs);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected override void MonitoredFileCreationHandler(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            // After Dispose the watcher is null, so late events cannot reopen the file.
            if (this.monitoredFile == null && this.monitoredFileWatcher != null)
            {
                try
                {
                    // FileShare.ReadWrite lets the writing process keep writing; on an IOException
                    // the fields stay null, so a later Changed event retries the open.
                    this.monitoredFile = new FileStream(this.MonitoredFilePath, FileMode.Open,
                        FileAccess.Read, FileShare.ReadWrite);
                }
                catch (IOException)
                {
                    return;
                }
                this.monitoredFileReader = new StreamReader(this.monitoredFile);
                // The base handler runs only after the stream and reader exist.
                base.MonitoredFileCreationHandler(sender, fileSystemEventArgs);
            }
        }

        /// <summary>
        /// Reports that no marshalling is ever needed; BeginInvoke runs the delegate synchronously
        /// and returns null, and EndInvoke always returns null.
        /// </summary>
        private class FSSynchronizeInvoke : ISynchronizeInvoke
        {
            public object Invoke(System.Delegate method, object[] args)
            {
                return method.DynamicInvoke(args);
            }

            public IAsyncResult BeginInvoke(Delegate method, object[] args)
            {
                Invoke(method, args);
                return null;
            }

            public object EndInvoke(IAsyncResult result)
            {
                return null;
            }

            public bool InvokeRequired
            {
                get { return false; }
            }
        }
    }
}
