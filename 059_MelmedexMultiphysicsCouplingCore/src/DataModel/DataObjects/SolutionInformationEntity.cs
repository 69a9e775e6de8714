using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.MultiphysicsCoupling.Core.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    /// <summary>
    /// Represents a solution information text output from the coupling participant.
    /// </summary>
    [DataEntity("SolutionInformation", Usage = SpecUsage.Status, IsDesignPointInvariant = true, Label = "Solution Information", Exposure = ExposureLevel.Basic)]
    public class SolutionInformationEntity : DataObject, IDisposable
    {
        #region Properties

        /// <summary>
        /// Full log file name.
        /// </summary>
        [Spec(IsPersistent = false, IsDesignPointInvariant = true, DeprecatedAlias = "Path", Default = null)]
        public string FilePath
        {
            // Resolves the stored relative path against the add-in directory of the owning
            // coupling component, so the log location follows the project if it is moved.
            get
            {
                string fileDir = null;
                if (FilesHandler != null)
                {
                    fileDir = FilesHandler.AddinDirectory;
                }

                // Both parts are required; without a container or a resolvable coupling component
                // there is no directory, and the path is reported as null.
                if (this.RelativePath != null && fileDir != null)
                {
                    return Path.Combine(fileDir, this.RelativePath);
                }

                return null;
            }

            set
            {
                // Null or empty input clears the relative path. Any other value is made relative
                // to the add-in directory, which requires FilesHandler to be non-null here.
                string relPath = string.IsNullOrEmpty(value) ? null : Utilities.GetRelativePath(value, FilesHandler.AddinDirectory);
                // Setting the same path again must not restart the watcher or drop the read
                // position, so an unchanged value returns early.
                if (this.RelativePath == relPath)
                {
                    // path doesn't change - return
                    return;
                }

                this.RelativePath = relPath;
                // The watcher is re-pointed at the new file before the size is cleared, so a
                // rename seen afterwards applies to the new path.
                this.MonitorFileEvents();

                // A zero size forces the next Refresh to read, even when the new file happens to
                // have the old length.
                fileSize = 0;
            }
        }

        /// <summary>
        /// Property to migrate the old log file names to the new one.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Advanced, Usage = SpecUsage.Status, IsDesignPointInvariant = true)]
        public string RelativePath
        {
            get
            {
                // Separators are normalised on read as well as on write, so a value persisted on
                // another platform still resolves to a local path.
                string relativeDirectory = relativePth;
                if (relativeDirectory != null)
                {
                    relativeDirectory = relativeDirectory.Replace(Path.AltDirectorySeparatorChar.ToString(), Path.DirectorySeparatorChar.ToString());
                    relativeDirectory = relativeDirectory.Replace(@"\", Path.DirectorySeparatorChar.ToString());
                }

                return relativeDirectory;
            }
            set
            {
                relativePth = value;
                if (relativePth != null)
                {
                    // Both '/' and '\' are turned into the local separator. For example,
                    // "logs/run\out.txt" becomes "logs\run\out.txt" on Windows.
                    this.relativePth = relativePth.Replace(Path.AltDirectorySeparatorChar.ToString(), Path.DirectorySeparatorChar.ToString());
                    this.relativePth = relativePth.Replace(@"\", Path.DirectorySeparatorChar.ToString());
                }
            }
        }

        /// <summary>
        /// Default log file.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Advanced, Usage = SpecUsage.Status, IsDesignPointInvariant = true)]
        public bool IsDefault
        {
            get;
            set;
        }

        /// <summary>
        /// Participant name.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Advanced, Usage = SpecUsage.Status, IsDesignPointInvariant = true)]
        public DataReference Participant
        {
            get;
            set;
        }

        /// <summary>
        /// The text.
        /// </summary>
        public string Text
        {
            get
            {
                // Returns a snapshot of everything read so far. Later appends do not change a
                // string already returned.
                return logData.ToString();
            }
        }

        /// <summary>
        /// File handler to be used to define import and export directories
        /// </summary>
        public FilesHandler FilesHandler
        {
            get
            {
                if (Container != null)
                {
                    var couplingComponent = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(this.Container.ContainerReference);
                    if (couplingComponent != null)
                    {
                        return couplingComponent.FilesHandler;
                    }
                }

                return null;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Log data modified event.
        /// </summary>
        public event EventHandler<SolutionInformationEventArgs> LogModified;

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="container">Container reference.</param>
        public SolutionInformationEntity(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a unique display name based on a prefix.
        /// </summary>
        /// <param name="context">An execution context.</param>
        /// <param name="container">Container reference.</param>
        /// <param name="prefix">The prefix to search for.</param>
        /// <returns>A unique name based on the prefix.</returns>
        public static string BuildUniqueDisplayName(IProtectedContext context, DataContainerReference container, string prefix)
        {
            // Collects the display names of all log entities in the container, so the new name can
            // be checked against every existing one.
            var upstreamContainer = (DataObjectContainer)context.Project.GetContainerObject(container, SCConstants.MagicKey);
            var objects = upstreamContainer.GetDataObjectsByType<SolutionInformationEntity>();
            var displayNames = new List<string>();
            foreach (var item in objects)
            {
                displayNames.Add(item.DisplayText);
            }

            // When the prefix itself is still unused, it is returned unchanged.
            if (displayNames.IndexOf(prefix) != -1)
            {
                // The prefix is matched literally, and the match must cover the whole name.
                // Names such as "Log 2" and "Log3" both count.
                string pattern = "^" + Regex.Escape(prefix) + @"\s*(?<index>\d+)\s*$";
                Regex regex = new Regex(pattern);
                List<int> indices = new List<int>();

                foreach (string displayName in displayNames)
                {
                    Match m = regex.Match(displayName);
                    if (m.Success)
                    {
                        indices.Add(int.Parse(m.Groups["index"].Value, CultureInfo.InvariantCulture));
                    }
                }

                indices.Sort();
                // The next number is one past the highest found, or 2 if none is numbered. For
                // example, with "Log", "Log 2" and "Log 5" present, the result is "Log 6"; with
                // only "Log" present, it is "Log 2".
                int index = (indices.Count == 0) ? 1 : indices[indices.Count - 1];
                return prefix + " " + ++index;
            }
            else
            {
                return prefix;
            }
        }

        /// <summary>
        /// Additional validation of the display name.
        /// </summary>
        /// <param name="displayText">Potential new display name.</param>
        /// <param name="autoRename">True to automatically generate a new name if the specified one isn't valid. False otherwise.</param>
        /// <returns>The validated display name.</returns>
        public string ValidateDisplayName(string displayText, bool autoRename)
        {
            return Utilities.ValidateDisplayName(this.Container, this, displayText, autoRename, true, null);
        }

        /// <summary>
        /// Removes the log data.
        /// </summary>
        public void Reset()
        {
            // Runs under the same lock as Refresh and Append, so a reset cannot interleave with an
            // append from a read in progress.
            lock (this)
            {
                logData = new StringBuilder();

                if (LogModified != null)
                {
                    // Reset=true tells listeners to clear their view instead of appending the
                    // empty text.
                    LogModified(this, new SolutionInformationEventArgs { Data = logData.ToString(), Reset = true });
                }
            }
        }

        /// <summary>
        /// Checks wether the underlying file has changed and updates if necessary.
        /// </summary>
        /// <param name="publishWarning">Whether or not to publish a warning message if an error is encountered.</param>
        /// <returns>True if the information is up to date, false otherwise.</returns>
        public bool Refresh(bool publishWarning)
        {
            lock (this)
            {
                // A missing file is reported as not up to date, and the text read so far is kept.
                if (FilePath == null || !File.Exists(FilePath))
                {
                    return false;
                }

                var file = new FileInfo(FilePath);
                // A file shorter than what was read, or a newly set file, is read again from the start.
                if (file.Length < fileSize)
                {
                    fileSize = 0;
                }

                if (fileSize == 0 && logData.Length > 0)
                {
                    this.Reset();
                }
                // Growth is detected only by a change in length. A rewrite that keeps the same
                // size is not picked up.
                if (file.Length == fileSize)
                {
                    return true;
                }

                const int Retries = 5;

                for (var i = 1; i <= Retries; i++)
                {
                    FileStream stream = null;
                    StreamReader reader = null;
                    try
                    {
                        // Opened with ReadWrite|Delete sharing, so the solver can keep writing,
                        // renaming or deleting the log while it is being read.
                        stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                        reader = new StreamReader(stream);

                        // Only the tail after the text already held is read. The seek offset is
                        // the number of bytes already read from the file.
                        if (logData.Length > 0)
                        {
                            reader.BaseStream.Seek(fileSize, SeekOrigin.Begin);
                        }

                        string data = reader.ReadToEnd();
                        if (!string.IsNullOrEmpty(data))
                        {
                            this.Append(data);
                        }

                        // The size is the position reached by the read, so bytes written during
                        // the read are not read twice next time.
                        fileSize = stream.Position;
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // A log too large to hold in memory gives up at once. Retrying would only
                        // fail again.
                        if (ex is OutOfMemoryException)
                        {
                            if (publishWarning)
                            {
                                Melmedex.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishWarningMessage(Melmedex.Core.Locale.Message.Format("Solution Information file ") + FilePath + Melmedex.Core.Locale.Message.Format(" is too large and can not be properly displayed in the Solution Information view. Please use another text viewer to view the file."));
                            }

                            return false;
                        }
                        else if (ex is IOException)
                        {
                            // Sharing conflicts are retried up to 5 times, 5 seconds apart, so a
                            // single call can block for about 20 seconds while holding the lock.
                            if (i < Retries)
                            {
                                Thread.Sleep(5 * 1000);
                                continue;
                            }
                            else if (i == Retries)
                            {
                                if (publishWarning)
                                {
                                    Melmedex.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishWarningMessage(Melmedex.Core.Locale.Message.Format("The problem occurs while accessing solution Information file {0} \nThe file may be in use by another program. \nIf the file is open in another program, please close the file. \n", FilePath));
                                }

                                return false;
                            }
                        }

                        // Any other exception ends the refresh as not up to date, with no warning.
                        return false;
                    }
                    finally
                    {
                        reader?.Close();
                        stream?.Close();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Releases resources used by the object.
        /// </summary>
        public void Dispose()
        {
            // Only the watcher is released. The Renamed handler is detached first, so a late event
            // cannot update the path of a disposed entity.
            this.Dispose(false);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// File watcher.
        /// </summary>
        private FileSystemWatcher fileWatcher;

        /// <summary>
        /// Log data.
        /// </summary>
        private StringBuilder logData = new StringBuilder();

        /// <summary>
        /// File size.
        /// </summary>
        private long fileSize;

        private string relativePth;

        /// <summary>
        /// Releases native resources.
        /// </summary>
        /// <param name="cleanNative">A value indicating whether native resources need to be cleaned.</param>
        protected virtual void Dispose(bool cleanNative)
        {
            if (this.fileWatcher != null)
            {
                this.fileWatcher.Renamed -= this.FileRenamedHandler;
                this.fileWatcher.Dispose();
                this.fileWatcher = null;
            }
        }

        /// <summary>
        /// Log data appending handler.
        /// </summary>
        /// <param name="data">The data.</param>
        private void Append(string data)
        {
            // Lock re-entry is allowed here: Append is called from inside Refresh, which already
            // holds this lock.
            lock (this)
            {
                this.logData.Append(data);

                if (this.LogModified != null)
                {
                    // Listeners receive only the new chunk, not the whole log.
                    this.LogModified(this, new SolutionInformationEventArgs { Data = data, Reset = false });
                }
            }
        }

        /// <summary>
        /// Monitor file events in case of file renaming.
        /// </summary>
        private void MonitorFileEvents()
        {
            if (this.fileWatcher != null)
            {
                // Events are paused while the path and filter change, so no rename is reported for
                // a half-updated watcher.
                this.fileWatcher.EnableRaisingEvents = false;
            }

            if (!string.IsNullOrEmpty(this.FilePath))
            {
                string dir = Path.GetDirectoryName(this.FilePath);
                string file = Path.GetFileName(this.FilePath);

                if (this.fileWatcher == null)
                {
                    this.fileWatcher = new FileSystemWatcher();
                    this.fileWatcher.Renamed += this.FileRenamedHandler;
                }

                // A file name without a directory keeps the watcher's previous path.
                if (!string.IsNullOrEmpty(dir))
                {
                    this.fileWatcher.Path = dir;
                }

                this.fileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.Size | NotifyFilters.LastWrite;
                // The filter is the exact file name, so only events for that one file are raised.
                this.fileWatcher.Filter = file;
                this.fileWatcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// File renamed handler.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event data.</param>
        private void FileRenamedHandler(object sender, RenamedEventArgs e)
        {
            // Follows the log through a rename. Setting FilePath resets the read position,
            // re-targets the watcher and starts reading the renamed file from the start.
            lock (this)
            {
                this.FilePath = e.FullPath;
                this.fileSize = 0;
            }
        }

        #endregion
    }
}
