// Stand-in of the host framework (see README): plain working replacement, written from its callers: a file system
// watcher on one file of a folder.
using System;
using System.IO;

namespace Melmedex.Core.DataModel
{
    public partial class FileSystemMonitor
    {
        private readonly WatcherChangeTypes _changeTypes;
        private readonly NotifyFilters _filters;
        private readonly string _folder;
        private readonly string _fileName;
        private FileSystemWatcher _watcher;

        public FileSystemMonitor(WatcherChangeTypes changeTypes, NotifyFilters filters, string folder, string fileName)
        {
            _changeTypes = changeTypes;
            _filters = filters;
            _folder = folder;
            _fileName = fileName;
        }

        public event EventHandler<FileSystemChangedEventArgs> FileSystemChanged;

        public bool IsStarted { get { return _watcher != null; } }

        public void Start()
        {
            _watcher = new FileSystemWatcher(_folder, _fileName) { NotifyFilter = _filters };
            _watcher.Created += OnChanged;
            _watcher.Changed += OnChanged;
            _watcher.Deleted += OnChanged;
            _watcher.Renamed += OnChanged;
            _watcher.EnableRaisingEvents = true;
        }

        public void Stop()
        {
            _watcher.EnableRaisingEvents = false;
            _watcher.Dispose();
            _watcher = null;
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            EventHandler<FileSystemChangedEventArgs> handler = FileSystemChanged;
            if (handler != null && (_changeTypes & e.ChangeType) != 0)
                handler(this, new FileSystemChangedEventArgs(e.ChangeType, e.FullPath));
        }
    }
}
