/*
 * Static helpers for add-in commands. They update the progress bar, resolve and create per-system
 * working directories, read and write a cell's "State" property, and raise container signals. They
 * also register and unregister files, find a container's system, and list the working-directory
 * files to back up. Direct property and container-object access is done under container read or
 * write locks. File helpers delegate to register/unregister commands, and ClearFile is the single
 * point all the clearing paths use.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melmedex.IceUtils
{
    public static class Utilities
    {
        #region General Purpose Utilities
        /// <summary>
        /// Helper Function to update the progress bar.
        /// beginTask, updateTask, and endTask support the flags to understand the callbacks
        /// taskStatus allows you to update the left hand view of the Progress bar
        /// taskDetails allows you to update the right hand view of the Progress bar
        /// workUnits allows you to send in the total amount of currently done work
        /// </summary>
        /// <param name="context"></param>
        ///<param name="canInterrupt">pass in true if the user can interrupt the current task that derives from InterruptableTask.</param>
        ///<param name="CanAbort">pass in true if the user can abort this Command to stop it from being executed.</param> 
        /// <param name="taskStatus">input string, to be provided to the TaskStatus</param>
        /// <param name="taskDetails">input string, to be provided to the TaskDetails</param>
        /// <param name="beginTask">input Boolean</param>
        /// <param name="beginMessage">input String, a message to be provided in the TaskStatus section of the BeginTask command</param>
        /// <param name="updateTask">input Boolean</param>
        /// <param name="workUnits">input double, the amount of work completed</param>
        /// <param name="endTask">input Boolean</param>
        public static void UpdateProgress(IFullContext context,
                                          bool canInterrupt, bool CanAbort,
                                          string taskStatus,
                                          string taskDetails,
                                          bool beginTask, string beginMessage,
                                          bool updateTask, double workUnits,
                                          bool endTask = false)
        {
            // With no monitor the whole call does nothing, including ending a task.
            IProgressMonitor monitor = context.ProgressMonitor;
            if (monitor == null)
            {
                return;
            }

            if (beginTask)
            {
                monitor.CanInterrupt = canInterrupt;
                monitor.CanAbort = CanAbort;
                // The total is fixed at 100.0, so workUnits is measured against 100; for example,
                // 25 reads as a quarter done.
                monitor.BeginTask(beginMessage,
                        100.0,
                        new Dictionary<string, object>());
            }

            // Status and details are written on every call, whatever the flags.
            monitor.TaskStatus = taskStatus;
            monitor.TaskDetails = taskDetails;

            if (updateTask)
            {
                monitor.UpdateTask(workUnits,
                        new Dictionary<string, object>());
            }

            // The flags are independent, so one call can begin, update and end a task, in that
            // order.
            if (endTask)
            {
                monitor.EndTask(new Dictionary<string, object>());
            }
        }

        public static String GetSystemWorkingDirectory(IProtectedContext context, DataContainerReference containerRef, String containerName)
        {
            // The folder name comes from a query for the container's unique system directory name.
            // containerName then selects the subfolder within the active add-in directory.
            string unqiueName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, containerRef);

            var targetWorkingDir = new StringBuilder();
            targetWorkingDir.Append(context.Project.FileManager.GetActiveAddinDirectoryPath(unqiueName, containerName));
            // The path is ensured to exist before it is returned, so callers can write into it
            // directly.
            FileSystem.EnsureDirectoriesExistInFilePath(targetWorkingDir.ToString());

            return targetWorkingDir.ToString();
        }

        // gets the version to be used when launching Icepak.
        public static string GetIcePakVersion()
        {
            // The candidate install folder is the install root, a separator, and a fixed folder
            // name.
            StringBuilder installPath = new StringBuilder(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath);
            installPath.AppendFormat("{0}{1}", Path.DirectorySeparatorChar, "Icepak");
            string icePakRoot = installPath.ToString();

            string icePakVersion = String.Empty;
            if (IceUtils.Utilities.IsIcepakInstalled(icePakRoot))
            {
                icePakVersion = ApplicationConfiguration.DefaultConfiguration.VersionInfo.DottedVersionString;
				icePakVersion = "18.2";
            }
            else
            {
                // When IsIcepakInstalled rejects the folder, the version comes from the
                // IcePak_Version environment variable.
                icePakVersion = Environment.GetEnvironmentVariable("IcePak_Version");
            }

            // An unset or empty version makes the command fail with CommandFailedException.
            if (String.IsNullOrEmpty(icePakVersion))
            {
                throw new CommandFailedException(new List<Exception>() { new Exception("Environment variable IcePak_Version is not set") });
            }

            return icePakVersion;
        }


        /// <summary>
        /// Returns false if the root is missing or if any immediate subfolder holds no files and no
        /// subfolders. A root with no subfolders at all counts as installed.
        /// </summary>
        public static bool IsIcepakInstalled(string sourceRootDirectory)
        {
            if (Directory.Exists(sourceRootDirectory) == false)
            {
                // Folder doesn't exist.  Not IcePak
                return false;
            }

            DirectoryInfo baseDirectory = new DirectoryInfo(sourceRootDirectory);
            foreach (var subDir in baseDirectory.GetDirectories())
            {
                var tempDir = new DirectoryInfo(subDir.FullName);
                if ((tempDir.GetFiles().Length == 0) && (subDir.GetDirectories().Length == 0))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Entity/Container Utilities
        /// <summary>
        /// Returns the first reference of the type, or null when there is none (First throws and
        /// the catch absorbs it) or when any other error occurs.
        /// </summary>
        public static DataReference GetDataReferenceFromContainerByType(string type, IQueryContext context, DataContainerReference container)
        {
            try
            {
                using (context.ContainerReadLock(container))
                {
                    return context.Project.GetDataReferencesByType(container, type).First();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void SetIceCellState(IFullContext context, DataReference dataRef, State currentState)
        {
            using (context.ContainerWriteLock(dataRef.Container))
            {
                // The state is stored as the "State" property and read back by GetIceCellState.
                context.Project.SetProperty(dataRef, "State", currentState);
            }
        }

        public static State GetIceCellState(IQueryContext context, DataReference dataRef)
        {
            State iceState;
                using (context.ContainerReadLock(dataRef.Container))
                {
                    // The cast throws when "State" is missing or holds a value of another type.
                    iceState = (State)context.Project.GetProperty(dataRef, "State");
                }

                return iceState;
        }


        /// <summary>
        /// The three signal methods share one pattern: fetch the container object and raise the
        /// signal only if it is a DataObjectContainer, doing nothing otherwise. The write lock is
        /// held while the signal runs.
        /// </summary>
        public static void SignalUpdated(IFullContext context, DataContainerReference container, ContainerKey containerKey)
        {
            using (context.ContainerWriteLock(container))
            {
                var dataObjectContainer = context.Project.GetContainerObject(container, containerKey) as DataObjectContainer;
                if (dataObjectContainer != null)
                    dataObjectContainer.SignalUpdated();
            }
        }

        public static void SignalOutputsGenerated(IFullContext context, DataContainerReference container, ContainerKey containerKey)
        {
            using (context.ContainerWriteLock(container))
            {
                var dataObjectContainer = context.Project.GetContainerObject(container, containerKey) as DataObjectContainer;
                if (dataObjectContainer != null)
                    dataObjectContainer.SignalOutputsGenerated();
            }
        }

        public static void SignalRefreshed(IFullContext context, DataContainerReference container, ContainerKey containerKey)
        {
            using (context.ContainerWriteLock(container))
            {
                var dataObjectContainer = context.Project.GetContainerObject(container, containerKey) as DataObjectContainer;
                if (dataObjectContainer != null)
                    dataObjectContainer.SignalRefreshed();
            }
        }
        #endregion


        /// <summary>
        /// Unregisters the old set first, keeping the files on disk, then registers each name with
        /// fileType. The result follows the order of fileNames, and an empty array gives an empty
        /// set.
        /// </summary>
        public static DataReferenceSet SetFiles(IFullContext context, string[] fileNames, DataReference fileType, DataReferenceSet oldRefSet)
        {
            List<DataReference> newRefSet = new List<DataReference>();

            if (oldRefSet != null)
            {
                foreach (var oldRef in oldRefSet)
                {
                    ClearFile(context,oldRef);
                }
            }

            foreach (string fileName in fileNames)
            {
                newRefSet.Add(RegisterFileCommand.InvokeAndWait(context, fileName, null, fileType));
            }

            return new DataReferenceSet(newRefSet);
        }

        public static DataReference SetFile(IFullContext context, string fileName, DataReference fileType, DataReference oldRef)
        {
            ClearFile(context, oldRef);
            // Assigning to oldRef changes only the local parameter. The caller gets the new
            // reference through the return value.
            oldRef = RegisterFileCommand.InvokeAndWait(context, fileName, null, fileType);
            return oldRef;
        }

        public static void ClearFiles(IFullContext context, DataReferenceSet oldRefSet)
        {
            if (oldRefSet != null)
            {
                foreach (var oldRef in oldRefSet)
                {
                    ClearFile(context, oldRef);
                }
            }
        }

        public static void ClearFile(IFullContext context, DataReference oldRef)
        {
            // The default keeps the file on disk.
            ClearFile(context, oldRef, false);
        }

        public static void ClearFile(IFullContext context, DataReference oldRef, bool deleteFile)
        {
            // Null or dead references are ignored, and unregister failures are swallowed, so
            // clearing is best-effort.
            if (oldRef != null && oldRef.IsAlive)
            {
                try
                {
                    UnregisterFileCommand.InvokeAndWait(context, oldRef, deleteFile, true);
                }
                catch (Exception) { }
            }
        }

        public static DataReference GetSystemRef(IFullContext context, DataContainerReference Container)
        {
            // Uses the container's first component. First throws if the query returns none.
            DataReference componentRef = GetComponentsForContainerQuery.InvokeAndWait(context, Container, false).First();

            var system = GetSystemForComponentQuery.InvokeAndWait(context, componentRef);
            return system;
        }

        public static string GetSystemRefString(IFullContext context, DataContainerReference Container)
        {
            return GetSystemRef(context, Container).ToString();
        }

        /// <summary>
        /// Wildcard names are expanded with Directory.GetFiles in workingDir. Exact names are
        /// included only if that file exists. The result lists full paths, with wildcard matches in
        /// the order GetFiles returns them.
        /// </summary>
        public static List<string> GetBackupAddinFileNames(IQueryContext context, string workingDir, DataContainerReference fromContainer = null)
        {
            var fileList = new List<string>();

            var fileNameList = new List<string>();

            fileNameList.Add("model");
            fileNameList.Add("problem");
            fileNameList.Add("job");
            fileNameList.Add("materials_from_libraries");
            fileNameList.Add("messages.log");
            fileNameList.Add("post_objects");
            fileNameList.Add("*.bool");
            fileNameList.Add("*.step");
            fileNameList.Add("*.tin");
            fileNameList.Add("tetin_unused");
            fileNameList.Add("main.ice.xml");


            foreach (var fileName in fileNameList)
            {
                if (fileName.Contains("*"))
                {
                    // The directory is checked only for patterns because GetFiles throws on a
                    // missing directory, whereas File.Exists just returns false.
                    if (Directory.Exists(workingDir))
                    {
                        fileList.AddRange(Directory.GetFiles(workingDir, fileName));
                    }
                    continue;
                }

                var path = Path.Combine(workingDir, fileName);
                if (File.Exists(path))
                {
                    fileList.Add(path);
                }
            }

            return fileList;
        }
    }
}
