namespace Melmedex.IcePak.Core
{
    using System;
    using System.IO;
    using System.Linq;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.FileManagement.DataObjects;
    using Melmedex.IcePak.DataModel;
    using Melmedex.IceUtils;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Utilities;

    /// <summary>
    /// Helpers of the Icepak add-in: where Icepak is installed and how it is started, the newest
    /// file set of a project, the inputs taken from upstream cells, and the busy check.
    /// </summary>
    internal static class Utilities
    {
        /// <summary>The Icepak installation under the install root, or null where it is not installed.</summary>
        public static string GetIcePakInstallDir()
        {
            string icePakRoot = Path.Combine(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath, "Icepak");
            return IceUtils.Utilities.IsIcepakInstalled(icePakRoot) ? icePakRoot : null;
        }

        /// <summary>Points the start info of the add-in at the installed Icepak program (bin/icepak).</summary>
        public static void SetProcessStartInfo()
        {
            string installDir = GetIcePakInstallDir();
            if (installDir == null)
                return;
            Addin.ContainerInfo.ProcessStartInfo.FileName = Path.Combine(installDir, "bin", "icepak");
        }

        /// <summary>
        /// The newest file matching mainPattern (a suffix such as ".cfd.cas", or a wildcard pattern)
        /// in the directory basePath names, or beside it starting with its name; and the files of the
        /// same stem ending in otherSuffix. Both are empty where no file matches.
        /// </summary>
        public static void getLatestFileSet(string basePath, string mainPattern, string otherSuffix, out string latestFile, out string[] otherFiles)
        {
            latestFile = null;
            otherFiles = new string[0];
            string directory = basePath;
            string prefix = string.Empty;
            if (!Directory.Exists(directory))
            {
                directory = Path.GetDirectoryName(basePath);
                prefix = Path.GetFileName(basePath);
                if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
                    return;
            }
            string pattern = mainPattern.Contains("*") ? mainPattern : "*" + mainPattern;
            FileInfo latest = new DirectoryInfo(directory).GetFiles(pattern)
                .Where(f => f.Name.StartsWith(prefix))
                .OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault();
            if (latest == null)
                return;
            latestFile = latest.FullName;
            if (otherSuffix == null)
                return;
            string stem = mainPattern.Contains("*") ? Path.GetFileNameWithoutExtension(latest.Name) : latest.Name.Substring(0, latest.Name.Length - mainPattern.Length);
            otherFiles = Directory.GetFiles(directory, stem + "*" + otherSuffix).OrderBy(f => f).ToArray();
        }

        /// <summary>Refuses to go on while Icepak is busy for any setup.</summary>
        public static void ApplicationBusyException(IProtectedContext context)
        {
            foreach (DataContainerReference container in context.Project.GetContainersByType(Addin.ContainerInfo.SetupContainerType))
                ApplicationBusyException(context, container);
        }

        /// <summary>Refuses to go on while the Icepak of the setup container is busy.</summary>
        public static void ApplicationBusyException(IProtectedContext context, DataContainerReference container)
        {
            DataReference setup = IceUtils.Utilities.GetDataReferenceFromContainerByType("IcePakSetup", context, container);
            if (setup == null)
                return;
            object guid;
            using (context.ContainerReadLock(container))
                guid = context.Project.GetProperty(setup, "ConnectionGuid");
            if (guid is Guid && IceLauncher.IsIcepakBusy((Guid)guid))
                throw new ApplicationBusyException("Icepak is busy. Wait until it has finished, then try again.");
        }

        /// <summary>Copies the geometry file of the upstream geometry cell to the project's model_dm.</summary>
        public static bool ProcessInputGeometry(IFullContext context, DataContainerReference setupContainer, string projectDirectory)
        {
            return CopyUpstreamFile(context, setupContainer, "Geometry", Path.Combine(projectDirectory, "model_dm"));
        }

        /// <summary>Copies the heat loss file of the upstream cell into the project directory.</summary>
        public static bool ProcessInputHeatLoss(IFullContext context, DataContainerReference setupContainer, string projectDirectory)
        {
            return CopyUpstreamFile(context, setupContainer, "PrirezaHeatLossDataObject", projectDirectory);
        }

        /// <summary>The upstream Icepak project of the container; the setup's project takes its name.</summary>
        public static DataReference ProcessInputProject(IFullContext context, DataContainerReference upstreamContainer, IcePakProjectDataObject projectDataObject)
        {
            DataReference upstream = IceUtils.Utilities.GetDataReferenceFromContainerByType("IcePakProject", context, upstreamContainer);
            using (context.ContainerReadLock(upstreamContainer))
            {
                using (context.ContainerWriteLock(projectDataObject.Container.ContainerReference))
                    projectDataObject.ExistingProject = (string)context.Project.GetProperty(upstream, "Project");
            }
            return upstream;
        }

        /// <summary>Copies the files of the upstream Icepak project into the project directory.</summary>
        public static void RetrieveProjectData(IFullContext context, DataReference upstreamProject, string projectDirectory)
        {
            string name;
            using (context.ContainerReadLock(upstreamProject.Container))
                name = (string)context.Project.GetProperty(upstreamProject, "Project");
            string source = Path.Combine(IceUtils.Utilities.GetSystemWorkingDirectory(context, upstreamProject.Container, Addin.ContainerInfo.SystemName), name);
            Directory.CreateDirectory(projectDirectory);
            foreach (string file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(projectDirectory, Path.GetFileName(file)), true);
        }

        /// <summary>
        /// The file the upstream cell holds (its data object of the given type names a registered
        /// file through FileName or File), copied to target (a directory, or the file to write).
        /// </summary>
        private static bool CopyUpstreamFile(IFullContext context, DataContainerReference setupContainer, string type, string target)
        {
            foreach (DataContainerReference source in GetSourcesForContainerQuery.InvokeAndWait(context, setupContainer).Values.SelectMany(s => s))
            {
                DataReference data = IceUtils.Utilities.GetDataReferenceFromContainerByType(type, context, source);
                if (data == null)
                    continue;
                string fileName = FileOf(context, data);
                if (fileName == null || !File.Exists(fileName))
                    return false;
                if (Directory.Exists(target))
                    target = Path.Combine(target, Path.GetFileName(fileName));
                File.Copy(fileName, target, true);
                return true;
            }
            return false;
        }

        private static string FileOf(IFullContext context, DataReference data)
        {
            using (context.ContainerReadLock(data.Container))
            {
                foreach (string property in new[] { "FileName", "File" })
                {
                    object value;
                    try { value = context.Project.GetProperty(data, property); }
                    catch (Exception) { continue; }
                    if (value is string) return (string)value;
                    DataReference file = value as DataReference;
                    if (file != null) return context.Project.Bind<FileReference>(file).FileName;
                }
            }
            return null;
        }
    }
}
