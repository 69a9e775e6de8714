// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement
{
    /// <summary>
    /// The project's files: a directory on disk (MELMEDEX_PROJECT_DIR, else a new one under the
    /// temp directory; an opened project's, the &lt;name&gt;_files folder beside its file) and a container of the files
    /// registered with the project.
    /// </summary>
    public partial class FileManager
    {
        private readonly Project project;
        private DataObjectContainer files = new DataObjectContainer("FileManager");
        private string rootDirectory;

        public FileManager(Project project)
        {
            this.project = project;
        }

        public string RootDirectory
        {
            get
            {
                if (rootDirectory == null)
                {
                    rootDirectory = Environment.GetEnvironmentVariable("MELMEDEX_PROJECT_DIR");
                    if (string.IsNullOrEmpty(rootDirectory)) rootDirectory = Path.Combine(Path.GetTempPath(), "MelmedexProject-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(rootDirectory);
                }
                return rootDirectory;
            }
            internal set { Directory.CreateDirectory(rootDirectory = value); }
        }

        /// <summary>Copies the project's files (its directory's folders and files) into the folder beside its project file.</summary>
        internal void CopyFilesTo(string directory)
        {
            string root = Path.GetFullPath(RootDirectory).TrimEnd(Path.DirectorySeparatorChar), target = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar);
            Directory.CreateDirectory(target);
            if (root == target) return;
            foreach (string folder in Directory.GetDirectories(root, "*", SearchOption.AllDirectories).Where(f => f != target && !f.StartsWith(target + Path.DirectorySeparatorChar)))
                Directory.CreateDirectory(target + folder.Substring(root.Length));
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories).Where(f => !f.StartsWith(target + Path.DirectorySeparatorChar)))
                File.Copy(file, target + file.Substring(root.Length), true);
        }

        /// <summary>The design point's working directory under the project directory.</summary>
        public string DesignPointWorkDirectoryName { get { return "dp0"; } }

        /// <summary>The container of the registered files; it joins the project when first used.</summary>
        public DataContainerReference ContainerReference
        {
            get
            {
                // A project that was emptied (replaced by another) has lost the container: a new one joins it; an opened
                // project has its own (made again from its file).
                if (Files.ContainerReference == null) project.AddContainer(files, "FileManager", "files");
                return files.ContainerReference;
            }
        }

        /// <summary>The project's container of registered files, where it has one (an opened project has its own, made again
        /// from its file); else a new one, not yet in the project.</summary>
        private DataObjectContainer Files
        {
            get
            {
                DataContainerReference held = project.GetContainersByType("FileManager").FirstOrDefault();
                if (held != null) files = (DataObjectContainer)project.GetContainerObject(held, "files");
                else if (files.ContainerReference != null) files = new DataObjectContainer("FileManager");
                return files;
            }
        }

        public ReadOnlyCollection<DataReference> CurrentFiles
        {
            get { return Files.GetAllDataObjects().Select(f => f.GetDataReference()).ToList().AsReadOnly(); }
        }

        /// <summary>The directory of one add-in in one system (created on request).</summary>
        public string GetActiveAddinDirectoryPath(string systemDirectoryName, string addinDirectoryName)
        {
            string path = Path.Combine(RootDirectory, DesignPointWorkDirectoryName, systemDirectoryName, addinDirectoryName);
            Directory.CreateDirectory(path);
            return path;
        }

        public DataReference RegisterFile(string path, DataReference owner)
        {
            DataContainerReference unused = ContainerReference;
            // Add-ins register from their own threads too (a folder watcher, a program's messages).
            lock (files)
            {
                FileReference existing = files.GetDataObjectsByType<FileReference>().FirstOrDefault(f => f.Location == Path.GetFullPath(path));
                FileReference file = existing ?? new FileReference(Path.GetFullPath(path), files);
                if (owner != null && !file.Owners.Contains(owner)) file.Owners.Add(owner);
                return file.GetDataReference();
            }
        }

        public void UnregisterFile(DataReference reference, bool deleteFile)
        {
            // A file is unregistered once for each reference it had: after the first, it has left the project.
            if (!Files.GetDataObjectsByType<FileReference>().Any(f => f.GetDataReference().Equals(reference))) return;
            FileReference file = (FileReference)project.GetDataObject(reference);
            files.Remove(file);
            if (deleteFile && File.Exists(file.Location)) File.Delete(file.Location);
        }

        /// <summary>True when a registered file is no longer on disk.</summary>
        public bool HasFilesToRepair()
        {
            return Files.GetDataObjectsByType<FileReference>().Any(f => !File.Exists(f.Location));
        }

        /// <summary>Copies the file into the project's backup directory, keeping it in place.</summary>
        public void BackupFile(string path)
        {
            if (File.Exists(path)) File.Copy(path, BackupPath(path), true);
        }

        /// <summary>Moves the file into the project's backup directory.</summary>
        public bool MoveFileToBackup(string path)
        {
            // No such file: nothing is moved.
            if (!File.Exists(path)) return false;
            string backup = BackupPath(path);
            if (File.Exists(backup)) File.Delete(backup);
            File.Move(path, backup);
            return true;
        }

        private string BackupPath(string path)
        {
            string directory = Path.Combine(RootDirectory, "backup");
            Directory.CreateDirectory(directory);
            return Path.Combine(directory, Path.GetFileName(path));
        }
    }
}
