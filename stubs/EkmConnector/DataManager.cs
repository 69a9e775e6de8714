// Stand-in of the EKM connector client library: the data manager that reads and changes a
// repository server's folders and files for the signed-in user (see Server.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using com.melmedex.ingress.client.api.search;
using com.melmedex.ingress.client.api.utils;
using com.melmedex.ingress.connector.model;
using com.melmedex.ingress.connector.model.spec;

namespace com.melmedex.ingress.client.api
{
    public class DataManager
    {
        private const string ArchiveExtension = ".wbpz";
        private const string ProjectExtension = ".wbpj";
        private const string ArchiveType = "WorkBenchProjectArchiveFile";

        internal readonly Connection Connection;

        internal DataManager(Connection connection)
        {
            Connection = connection;
        }

        private Server Server { get { return Connection.Server; } }

        private string User { get { return Connection.GetUsername(); } }

        #region Reading

        public ModelObject FindByPath(string path)
        {
            path = PathUtils.FixUpPath(path, User, false);
            if (!Server.Exists(path)) return null;
            string local = Server.ToLocal(path);
            ObjectState state = Server.State(path);
            bool container = Directory.Exists(local);
            string name = path == "/" ? "/" : path.Substring(path.LastIndexOf('/') + 1);
            string type = container ? "Folder" : name.EndsWith(ArchiveExtension, StringComparison.OrdinalIgnoreCase) ? ArchiveType : "File";
            ModelObject obj = new ModelObject
            {
                Owner = this,
                User = User,
                Name = name,
                Path = path,
                ArchiveId = state.Id,
                Spec = new ModelSpec(type),
                Container = container,
                Versioned = state.Versioned,
                LockedState = state.LockedBy != null,
                CheckedOutBy = state.LockedBy ?? state.CheckedOutBy,
                Modified = container ? Directory.GetLastWriteTimeUtc(local) : File.GetLastWriteTimeUtc(local),
                Parent = path == "/" ? null : FindByPath(Parent(path))
            };
            foreach (KeyValuePair<string, Variant> property in state.Properties) obj.Properties[property.Key] = property.Value;
            if (obj.CheckedOutBy != null) obj.Properties["checkedOutBy"] = VariantFactory.CreateVariant(obj.CheckedOutBy);
            if (state.Versioned)
            {
                obj.Properties["__vm-bn__"] = VariantFactory.CreateVariant("1");
                obj.Properties["__vm-vn__"] = VariantFactory.CreateVariant(state.Version.ToString());
            }
            return obj;
        }

        public ModelObject FindById(int id)
        {
            string path = Server.PathOfId(id);
            return path == null ? null : FindByPath(path);
        }

        public List<ModelObject> GetListing(string path)
        {
            path = PathUtils.FixUpPath(path, User, false);
            string local = Server.ToLocal(path);
            if (!Directory.Exists(local)) throw new ConnectorException("No folder at '" + path + "'.");
            return Directory.GetFileSystemEntries(local).OrderBy(e => e, StringComparer.OrdinalIgnoreCase)
                .Select(e => FindByPath(Child(path, Path.GetFileName(e)))).ToList();
        }

        public Dictionary<string, ModelSpec> GetModelSpecs()
        {
            Dictionary<string, ModelSpec> specs = new Dictionary<string, ModelSpec>();
            foreach (string type in new[] { "Folder", "File", ArchiveType, "RemoteFolder" }) specs[type] = new ModelSpec(type);
            specs["RemoteFolder"].BaseTypeName = "Folder";
            specs[ArchiveType].BaseTypeName = "File";
            return specs;
        }

        public Dictionary<string, VersionHistoryItem> GetVersionHistory(ModelObject obj)
        {
            return Server.State(obj.Path).History.ToDictionary(h => h.Version);
        }

        /// <summary>The objects below the query's folder that meet its conditions.</summary>
        public HashSet<ModelObject> FindByQuery(Query query)
        {
            return new HashSet<ModelObject>(Below(query.Path).Where(query.Accepts));
        }

        /// <summary>The objects below the folders whose name or a property matches the keyword ("*" for any text).</summary>
        public HashSet<ModelObject> FindByKeyword(string keyword, List<string> paths)
        {
            Query query = new Query("Model");
            QueryOperation op = new QueryOperation();
            op.SetMatch(QueryMatch.ANY_CONDITION);
            op.SetRows(new List<QueryRow> { query.CreateQueryRow("name", Condition.Matches, keyword), query.CreateQueryRow("advancedSearch.property.anyString", Condition.Matches, keyword) });
            query.SetOp(op);
            return new HashSet<ModelObject>(paths.SelectMany(p => Below(p)).Where(query.Accepts));
        }

        /// <summary>
        /// Runs a saved query: a file in the shared (public) or the user's query folder whose
        /// text is a name pattern, searched for under /Data.
        /// </summary>
        public HashSet<ModelObject> ExecuteSavedQuery(string name, bool isPublic)
        {
            string folder = isPublic ? "/Administration/Shared Queries" : "/Home/My Queries";
            string file = Server.ToLocal(Child(folder, name));
            if (!File.Exists(file)) throw new ConnectorException("No saved query '" + name + "'.");
            Query query = new Query("Model");
            QueryOperation op = new QueryOperation();
            op.SetRows(new List<QueryRow> { query.CreateQueryRow("name", Condition.Matches, File.ReadAllText(file).Trim()) });
            query.SetOp(op);
            return new HashSet<ModelObject>(Below("/Data").Where(query.Accepts));
        }

        /// <summary>Uploads are stored at once here: no metadata extraction is ever pending.</summary>
        public bool IsDataExtractionPending(string path)
        {
            return false;
        }

        public bool IsCheckinApplicable(ModelObject obj)
        {
            ObjectState state = Server.State(obj.Path);
            return state.Versioned && state.CheckedOutBy == User;
        }

        internal string ReadText(ModelObject obj)
        {
            string local = Server.ToLocal(obj.Path);
            return obj.Name.EndsWith(ArchiveExtension, StringComparison.OrdinalIgnoreCase) || !File.Exists(local) ? string.Empty : File.ReadAllText(local);
        }

        private IEnumerable<ModelObject> Below(string path)
        {
            path = PathUtils.FixUpPath(path, User, false);
            string local = Server.ToLocal(path);
            if (!Directory.Exists(local)) return Enumerable.Empty<ModelObject>();
            return Directory.GetFileSystemEntries(local, "*", SearchOption.AllDirectories)
                .Select(e => FindByPath(path.TrimEnd('/') + "/" + e.Substring(local.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/')));
        }

        #endregion

        #region Folders, properties, alerts

        public void CreateFolder(string parentPath, string name)
        {
            CreateModelObject(parentPath, name, "Folder");
        }

        public ModelObject CreateModelObject(string parentPath, string name, string typeName)
        {
            parentPath = PathUtils.FixUpPath(parentPath, User, false);
            if (!Directory.Exists(Server.ToLocal(parentPath))) throw new ConnectorException("No folder at '" + parentPath + "'.");
            string path = Child(parentPath, name);
            if (typeName == "Folder") Directory.CreateDirectory(Server.ToLocal(path));
            else File.WriteAllBytes(Server.ToLocal(path), new byte[0]);
            return FindByPath(path);
        }

        public void UpdateModelObject(ModelObject obj)
        {
            ObjectState state = Server.State(obj.Path);
            foreach (KeyValuePair<string, Variant> property in obj.Properties)
                if (property.Key != "checkedOutBy" && !property.Key.StartsWith("__vm-")) state.Properties[property.Key] = property.Value;
        }

        /// <summary>Sets the user's alert flags for one path (0 removes the subscription).</summary>
        public void UpdateSubscriptions(string path, int flags)
        {
            string subscriber = "/System/User Accounts/Users/" + User + "/emailsubscriber";
            ObjectState state = Server.State(subscriber);
            Variant current;
            List<string> entries = state.Properties.TryGetValue("subscriptions", out current) ? current.GetStringList() : new List<string>();
            entries = entries.Where(e => e.Substring(0, e.LastIndexOf(':')) != path).ToList();
            if (flags != 0) entries.Add(path + ":" + flags);
            state.Properties["subscriptions"] = VariantFactory.CreateVariant(entries);
        }

        public bool DeleteModelObject(string path)
        {
            path = PathUtils.FixUpPath(path, User, false);
            ModelObject obj = FindByPath(path);
            if (obj == null) return false;
            ThrowIfHeldByOther(obj);
            string local = Server.ToLocal(path);
            if (obj.IsContainer()) Directory.Delete(local, true);
            else File.Delete(local);
            Server.MoveStates(path, null);
            return true;
        }

        #endregion

        #region Version control and locks

        public ModelObject AddToVersionControl(ModelObject obj, bool recursive)
        {
            ObjectState state = Server.State(obj.Path);
            if (state.LockedBy != null) throw new ConnectorException(obj.Path + " is locked by " + state.LockedBy + ".");
            if (!state.Versioned)
            {
                state.Versioned = true;
                NewVersion(obj.Path, state, "Added to version control");
            }
            return FindByPath(obj.Path);
        }

        public void RemoveFromVersionControl(ModelObject obj, bool recursive)
        {
            ObjectState state = Server.State(obj.Path);
            if (state.CheckedOutBy != null && state.CheckedOutBy != User) throw new ConnectorException(obj.Path + " is checked out by " + state.CheckedOutBy + ".");
            state.Versioned = false;
            state.CheckedOutBy = null;
            state.Version = 0;
            state.History.Clear();
        }

        public void Checkout(ModelObject obj, bool recursive, bool getLatest)
        {
            ObjectState state = Server.State(obj.Path);
            if (!state.Versioned) throw new ConnectorException(obj.Path + " is not under version control.");
            ThrowIfHeldByOther(obj);
            state.CheckedOutBy = User;
        }

        /// <summary>Stores the current content as a new version and releases the check-out.</summary>
        public void Checkin(ModelObject obj, string comment, bool recursive)
        {
            ObjectState state = Server.State(obj.Path);
            if (!state.Versioned || state.CheckedOutBy != User) throw new ConnectorException(obj.Path + " is not checked out by " + User + ".");
            NewVersion(obj.Path, state, comment);
            state.CheckedOutBy = null;
        }

        /// <summary>Releases the check-out and puts back the content of the last version, and its modification time.</summary>
        public void UndoCheckout(ModelObject obj, bool recursive)
        {
            ObjectState state = Server.State(obj.Path);
            if (!state.Versioned || state.CheckedOutBy != User) throw new ConnectorException(obj.Path + " is not checked out by " + User + ".");
            if (state.VersionContent != null)
            {
                File.WriteAllBytes(Server.ToLocal(obj.Path), state.VersionContent);
                File.SetLastWriteTimeUtc(Server.ToLocal(obj.Path), state.VersionModified);
            }
            state.CheckedOutBy = null;
        }

        public void Lock(ModelObject obj, bool recursive)
        {
            ObjectState state = Server.State(obj.Path);
            ThrowIfHeldByOther(obj);
            state.LockedBy = User;
        }

        public void Unlock(ModelObject obj, bool recursive)
        {
            ObjectState state = Server.State(obj.Path);
            if (state.LockedBy != null && state.LockedBy != User) throw new ConnectorException(obj.Path + " is locked by " + state.LockedBy + ".");
            state.LockedBy = null;
        }

        private void NewVersion(string path, ObjectState state, string comment)
        {
            state.Version++;
            string local = Server.ToLocal(path);
            state.VersionContent = File.Exists(local) ? File.ReadAllBytes(local) : null;
            state.VersionModified = File.GetLastWriteTimeUtc(local);
            state.History.Add(new VersionHistoryItem { Version = "1." + state.Version, Username = User, Date = DateTime.Now, Comment = comment });
        }

        private void ThrowIfHeldByOther(ModelObject obj)
        {
            ObjectState state = Server.State(obj.Path);
            if (state.LockedBy != null && state.LockedBy != User) throw new ConnectorException(obj.Path + " is locked by " + state.LockedBy + ".");
            if (state.CheckedOutBy != null && state.CheckedOutBy != User) throw new ConnectorException(obj.Path + " is checked out by " + state.CheckedOutBy + ".");
        }

        #endregion

        #region Transfers

        /// <summary>The state of a cached (background) transfer. Transfers are never cached here (Upload stores
        /// at once), so any transfer is complete.</summary>
        public CacheStatus GetCacheStatus(string cacheId)
        {
            return new CacheStatus { Status = 0, TaskName = string.Empty, PercentComplete = 100 };
        }

        /// <summary>
        /// Uploads files into a repository folder. A project file (.wbpj) is stored as the project's
        /// archive (.wbpz: the project file and its _files folder, less the skipped folders); any other
        /// file as it is. Returns the id of a cached (background) transfer: none here, as the
        /// transfer is done when this returns.
        /// </summary>
        public string Upload(List<string> fileNames, string remoteFolder, TransferEventAdapter listener, bool overwrite,
            bool lockModel, int subscription, bool versionControl, bool checkin, string metadata, bool checkout,
            List<string> skippedFolders, string comment)
        {
            remoteFolder = PathUtils.FixUpPath(remoteFolder, User, false);
            Transfer(listener, fileNames.FirstOrDefault(), remoteFolder, () =>
            {
                if (!Directory.Exists(Server.ToLocal(remoteFolder))) throw new ConnectorException("No folder at '" + remoteFolder + "'.");
                foreach (string fileName in fileNames)
                {
                    bool project = fileName.EndsWith(ProjectExtension, StringComparison.OrdinalIgnoreCase);
                    string remote = Child(remoteFolder, project ? Path.GetFileNameWithoutExtension(fileName) + ArchiveExtension : Path.GetFileName(fileName));
                    ModelObject existing = FindByPath(remote);
                    if (existing != null)
                    {
                        if (!overwrite) throw new ConnectorException(remote + " exists already.");
                        ThrowIfHeldByOther(existing);
                        if (existing.IsUnderVersionControl() && !existing.IsCheckedOut(User)) throw new ConnectorException(remote + " is not checked out by " + User + ".");
                    }
                    Store(fileName, remote, project, skippedFolders);
                    ObjectState state = Server.State(remote);
                    if (!string.IsNullOrEmpty(comment)) state.Properties["description"] = VariantFactory.CreateVariant(comment);
                    if (subscription != 0) UpdateSubscriptions(remote, subscription);
                    ModelObject stored = FindByPath(remote);
                    if (versionControl) stored = AddToVersionControl(stored, true);
                    if (checkin && stored.IsCheckedOut(User)) Checkin(stored, comment, true);
                    if (checkout && stored.IsUnderVersionControl() && !stored.IsCheckedOut(User)) Checkout(stored, true, false);
                    if (lockModel) Lock(stored, true);
                }
            });
            return null;
        }

        /// <summary>Stores the local project over its archive in the repository, then checks it in or out as asked.</summary>
        public string SendChanges(string localProjectFile, string repositoryPath, TransferEventAdapter listener,
            List<string> excludedFiles, bool checkin, string comment, bool checkout)
        {
            repositoryPath = PathUtils.FixUpPath(repositoryPath, User, false);
            Transfer(listener, localProjectFile, repositoryPath, () =>
            {
                ModelObject existing = FindByPath(repositoryPath);
                if (existing == null) throw new ConnectorException("No file at '" + repositoryPath + "'.");
                ThrowIfHeldByOther(existing);
                if (existing.IsUnderVersionControl() && !existing.IsCheckedOut(User)) throw new ConnectorException(repositoryPath + " is not checked out by " + User + ".");
                Store(localProjectFile, repositoryPath, true, excludedFiles);
                if (checkin && existing.IsUnderVersionControl()) Checkin(existing, comment, true);
                if (checkout && existing.IsUnderVersionControl()) Checkout(existing, true, false);
            });
            return null;
        }

        /// <summary>Copies repository files into a local folder; a project archive is unpacked there too.</summary>
        public void Download(List<string> remotePaths, string localFolder, bool overwrite, TransferEventAdapter listener)
        {
            Transfer(listener, localFolder, remotePaths.FirstOrDefault(), () =>
            {
                Directory.CreateDirectory(localFolder);
                foreach (string remotePath in remotePaths.Select(p => PathUtils.FixUpPath(p, User, false)))
                {
                    string source = Server.ToLocal(remotePath);
                    if (!File.Exists(source)) throw new ConnectorException("No file at '" + remotePath + "'.");
                    string target = Path.Combine(localFolder, Path.GetFileName(source));
                    if (File.Exists(target) && !overwrite) throw new ConnectorException(target + " exists already.");
                    File.Copy(source, target, true);
                    if (target.EndsWith(ArchiveExtension, StringComparison.OrdinalIgnoreCase)) Extract(source, localFolder);
                    if (listener != null) listener.FileDownloaded(new TransferEvent(target, remotePath, 100, null));
                }
            });
        }

        /// <summary>Replaces the local project with the repository's archive of it.</summary>
        public void GetChanges(string localProjectFile, string repositoryPath, TransferEventAdapter listener)
        {
            repositoryPath = PathUtils.FixUpPath(repositoryPath, User, false);
            Transfer(listener, localProjectFile, repositoryPath, () =>
            {
                string source = Server.ToLocal(repositoryPath);
                if (!File.Exists(source)) throw new ConnectorException("No file at '" + repositoryPath + "'.");
                Extract(source, Path.GetDirectoryName(Path.GetFullPath(localProjectFile)));
            });
        }

        private void Transfer(TransferEventAdapter listener, string localPath, string remotePath, Action work)
        {
            if (listener != null) listener.TransferStarted(new TransferEvent(localPath, remotePath, 0, null));
            try
            {
                work();
            }
            catch (Exception e)
            {
                ConnectorException error = e as ConnectorException ?? new ConnectorException(e.Message);
                if (listener != null) listener.TransferFailed(new TransferEvent(localPath, remotePath, 0, error));
                throw error;
            }
            if (listener == null) return;
            listener.TransferProgress(new TransferEvent(localPath, remotePath, 100, null));
            listener.MetadataExtractionStarted(new TransferEvent(localPath, remotePath, 100, null));
            listener.MetadataExtractionEnded(new TransferEvent(localPath, remotePath, 100, null));
            listener.TransferCompleted(new TransferEvent(localPath, remotePath, 100, null));
        }

        private void Store(string fileName, string remote, bool project, List<string> skippedFolders)
        {
            string target = Server.ToLocal(remote);
            if (!project)
            {
                File.Copy(fileName, target, true);
                return;
            }
            // The archive holds the project file and its <name>_files folder, paths relative to the project's folder.
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            string filesFolder = Path.Combine(folder, Path.GetFileNameWithoutExtension(fileName) + "_files");
            List<string> skipped = (skippedFolders ?? new List<string>()).Where(s => !string.IsNullOrEmpty(s)).Select(s => Path.GetFullPath(s).TrimEnd(Path.DirectorySeparatorChar)).ToList();
            string temporary = target + ".upload";
            if (File.Exists(temporary)) File.Delete(temporary);
            using (ZipArchive archive = ZipFile.Open(temporary, ZipArchiveMode.Create))
            {
                archive.CreateEntryFromFile(fileName, Path.GetFileName(fileName));
                if (Directory.Exists(filesFolder))
                    foreach (string file in Directory.GetFiles(filesFolder, "*", SearchOption.AllDirectories))
                    {
                        if (skipped.Any(s => file == s || file.StartsWith(s + Path.DirectorySeparatorChar))) continue;
                        archive.CreateEntryFromFile(file, file.Substring(folder.Length + 1).Replace(Path.DirectorySeparatorChar, '/'));
                    }
            }
            if (File.Exists(target)) File.Delete(target);
            File.Move(temporary, target);
        }

        private static void Extract(string archiveFile, string folder)
        {
            using (ZipArchive archive = ZipFile.OpenRead(archiveFile))
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.Combine(folder, entry.FullName.Replace('/', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
        }

        #endregion

        private static string Parent(string path)
        {
            int index = path.LastIndexOf('/');
            return index <= 0 ? "/" : path.Substring(0, index);
        }

        private static string Child(string folder, string name)
        {
            return folder.TrimEnd('/') + "/" + name;
        }
    }

    /// <summary>The state of a cached transfer: Status 2 active, 0 completed, 1 failed.</summary>
    public class CacheStatus
    {
        public int Status { get; set; }
        public string TaskName { get; set; }
        public int PercentComplete { get; set; }
        public string Error { get; set; }
    }
}
