/*
 * Watches directories for newly created files and registers each one with the project through
 * RegisterFileCommand, using the context given at construction. MonitorDirectory adds one
 * FileSystemWatcher per call, even for a directory already watched, and KillWatcher disposes them
 * all while watcher_directories keeps its entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Commands;

namespace Melmedex.AUTODYN.Commands
{
    public class DirectoryMonitor
    {
        private IFullContext _context;
        private List<FileSystemWatcher> fsw_list;
        private List<string> watcher_directories;

        public DirectoryMonitor(IFullContext context)
        {
            _context = context;
            fsw_list = new List<FileSystemWatcher>();
            watcher_directories = new List<string>();
        }

        public void MonitorDirectory(string dir)
        {
            watcher_directories.Add(dir);
            FileSystemWatcher watcher = new FileSystemWatcher(dir);
            watcher.Created += OnNewFileFound;
            watcher.EnableRaisingEvents = true;
            fsw_list.Add(watcher);
        }

        public void KillWatcher()
        {
            foreach (var watcher in fsw_list)
            {
                watcher.Dispose();
            }
            fsw_list.Clear();
        }

        /// <summary>
        /// Runs on the watcher's event thread for every Created event.
        /// </summary>
        private void OnNewFileFound(Object source, System.IO.FileSystemEventArgs e)
        {
            string filename = e.Name;
            string ext = System.IO.Path.GetExtension(filename);
            ext = ext.ToLower();

            // The extension is lower-cased first, so "run.SYS" and "run.sys" are both skipped, as
            // is a name with no extension such as "data".
            if (ext == ".sys" || ext ==  "" )  return;

            try
            {
                Output<DataReference> result = new Output<DataReference>();
                DataReference DataRef = null;
                // Registration blocks until done; any failure is logged and not rethrown so the watcher's event
                // thread is not brought down.
                RegisterFileCommand.InvokeAndWait(_context, e.FullPath, null, DataRef);
                return;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Failed to register file {0}: {1}", e.FullPath, ex);
            }
        }

    }

}  // module Melmedex.Autodyn.Commands
