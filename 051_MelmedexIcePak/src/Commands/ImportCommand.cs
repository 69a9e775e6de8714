/*
 * Imports user files into an Icepak system container, and what it does depends on whether the
 * container is the setup or the solution one. For setup, the top-level files of a project
 * directory are copied into the project folder under the system working directory. A gzip tar
 * archive is instead extracted there, and one extracted subfolder either becomes the project
 * folder or is merged into it. For solution, a base path is expanded into case, data, summary and
 * load file names. Those files are registered and assigned to the results data object under a
 * write lock, and then outputs are signalled. Container types other than these two are ignored.
 */
using Melmedex.Core.Commands;
using System;
using System.IO;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Messaging;
using Melmedex.Core.Locale;
using Melmedex.Utilities.Archives;
using Melmedex.IceUtils;

using Melmedex.Core.DataModel.ProjectSystem;
using static Melmedex.IcePak.Core.Addin;
using Melmedex.IcePak.DataModel;

namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// <para>Import on the Setup container with an existing Icepak project or the 
    /// compressed tzr Icepak project will launch an Icepak session and opens the imported project </para>
    /// 
    /// <para>Import on the Solution container allow users to set different set of 
    /// case and data files for post processing.By default, the case and data files from 
    /// the latest solution are available on the solution component.</para>
    /// </summary>
    /// <example>
    /// <para>
    /// When the Import is called on the Setup container
    /// </para>
    /// <code><![CDATA[
    ///   Icepak.Import(FilePath=r"E:\DSModels\ICE\demo1_files\dp0\IPK\Icepak\IcepakProj")
    /// ]]></code>
    /// <para>
    /// When the Import is called on the Setup container with tzr file
    /// </para>
    /// <code><![CDATA[
    ///   Icepak.Import(FilePath=r"c:\Temp\test.tzr")
    /// ]]></code>
    ///
    /// <para>
    /// When the Import is called on the Solution container
    /// </para>
    /// <code><![CDATA[
    ///   Icepak.Import(FilePath=r"D:\IcepakProj00.cfd.cas")
    /// ]]></code>
    /// </example>
    [Command("Import",
            Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.IcePak.Core.Addin:SolutionContainer", "Import")]
    [DataContainerMethodForJournaling("Melmedex.IcePak.Core.Addin:SetupContainer", "Import")]
    public class ImportCommand : ICommand
    {
        /// <summary>
        /// Setup or Solution container of the Icepak system
        /// </summary>
        [Parameter()]
        public DataContainerReference Container;

        /// <summary>
        /// Path to the project or tzr file when operated on Setup container.
        /// Path to the case file to be imported when operated on the Solution container
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string FilePath;

        /// <summary>
        /// Builds a command from the given values and blocks until the asynchronous invocation
        /// finishes, so a failure surfaces from Wait wrapped in an AggregateException.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            context.InvokeAsync(new ImportCommand { Container = Container, FilePath = FilePath }).Wait();
        }

        /// <summary>
        /// Execute the import command 
        /// </summary>
        /// <param name="context">Command context</param>
        public void Execute(IFullContext context)
        {
            // The exception names FilePath even when only Container is null.
            if (FilePath == null || Container == null)
            {
                throw new ArgumentNullException("FilePath", Message.Format("FilePath and Input Container cannot be null"));
            }
                
            // A container whose type matches neither constant falls through without any import or
            // error.
            if(Container.Type == Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType)
            {
                ImportIcepakProject(context, Container, FilePath);
            }
            else if(Container.Type == Melmedex.IcePak.Core.Addin.ContainerInfo.SolutionContainerType)
            {
                ImportCaseFile(context, Container, FilePath);
            }
        }

        private void ImportIcepakProject(IFullContext context, DataContainerReference container, string filePath)
        {
            // The cast assumes the container object is a DataObjectContainer, and any other type
            // throws InvalidCastException here.
            DataObjectContainer cont = (DataObjectContainer)context.Project.GetContainerObject(container, IcepakContainerKey);
            // If either data object is missing the method returns without importing or reporting
            // anything.
            if (!cont.HasDataObject<SetupDataObject>("SetupDataObject") ||
                !cont.HasDataObject<IcePakProjectDataObject>("IcePakProject"))
                return;

            // wd keeps the bare system working directory, where archives are extracted, while
            // workDir becomes the project folder beneath it.
            string workDir = Melmedex.IceUtils.Utilities.GetSystemWorkingDirectory(context, container, Melmedex.IcePak.Core.Addin.ContainerInfo.SystemName);
            string wd = workDir;
            workDir = Path.Combine(workDir, IcepakProjectName);

            FileInfo file = new FileInfo(filePath);
            // GetAttributes runs outside both try blocks, so a missing path throws its own
            // exception rather than the user-readable one.
            FileAttributes fa = File.GetAttributes(filePath);
            // The bitwise test is needed because a directory can carry other attribute flags
            // besides Directory.
            if ((fa & FileAttributes.Directory) == FileAttributes.Directory)
            {
                try
                {
                    if (!Directory.Exists(workDir))
                        Directory.CreateDirectory(workDir);
                    // GetFiles lists only top-level files, so subfolders of the project directory
                    // are not copied.
                    string[] files = Directory.GetFiles(filePath);
                    foreach (string f in files)
                    {
                        string fName = Path.GetFileName(f);
                        string destFile = Path.Combine(workDir, fName);
                        // Overwrite is true, so same-named files already in the project folder are
                        // replaced.
                        File.Copy(f, destFile, true);
                    }
                }
                catch (Exception)
                {
                    // Any copy failure is replaced by this generic message, and files copied
                    // before the failure stay in place.
                    throw new UserReadableFailureException(Message.Format("Failed to import the project."));
                }

            }
            else if (fa == FileAttributes.Archive || file.Extension == ".tzr")
            {
                try
                {
                    // The file is treated as gzip-compressed tar whatever its extension.
                    IUnarchiver unarchiver = new TarUnarchiver(TarCompressionType.GZip);
                    unarchiver.DestinationDirectory = new DirectoryInfo(wd);
                    unarchiver.ArchiveFile = new FileInfo(filePath);
                    unarchiver.Overwrite = true;
                    unarchiver.Extract();

                    // Every subdirectory of the working directory is scanned, including ones that
                    // existed before extraction, and the first one in enumeration order other than
                    // the project folder is used.
                    string[] dirs = Directory.GetDirectories(wd);
                    foreach (string dir in dirs)
                    {
                        if (dir == workDir)
                            continue;                        
                        // If a project folder already exists, the extracted files and subfolders
                        // are moved into it one by one and the emptied folder is removed; otherwise
                        // the whole extracted folder is renamed to the project folder.
                        if (Directory.Exists(workDir))
                        {
                            // GetFileSystemEntries returns both files and subfolders, and
                            // Directory.Move handles both, so the whole extracted tree is moved.
                            string[] files = Directory.GetFileSystemEntries(dir);
                            foreach (string f in files)
                            {
                                string fName = Path.GetFileName(f);
                                string destFile = Path.Combine(workDir, fName);
                                // Unlike the copy branch, Move throws if the destination name
                                // already exists, which aborts the import with the archive
                                // message.
                                Directory.Move(f, destFile);
                            }
                            Directory.Delete(dir);
                        }
                        else
                        {
                            Directory.Move(dir, workDir);
                        }
                        // Only the first qualifying folder is processed.
                        break;
                    }

                }
                catch (Exception)
                {
                    throw new UserReadableFailureException(Message.Format("Failed to import the archive."));
                }
            }
        }

        private void ImportCaseFile(IFullContext context, DataContainerReference container, string filePath)
        {
            // Execute already rejects nulls, so this return only matters if the method gains other
            // callers.
            if (filePath == null || container == null)
                return;

            try
            {
                DataObjectContainer cont = (DataObjectContainer)context.Project.GetContainerObject(container, IcepakContainerKey);

                ResultsDataObject rdo = null;
                // For filePath "D:\Proj00" the names become "D:\Proj00.cfd.cas",
                // "D:\Proj00.cfd.dat" and "D:\Proj00.loadsummary".
                string strCaseFile = filePath + ".cfd.cas";
                string strDataFile = filePath + ".cfd.dat";
                string strSummaryFile = filePath + ".loadsummary";                                             
                string prefix = Path.GetFileName(filePath);
                // Stripping the file name keeps the trailing separator, so "D:\Proj00" yields
                // prefix "Proj00" and directory "D:\". A bare name with no directory yields an
                // empty string, which makes GetFiles throw, and the catch below reports that.
                string directoryPath = filePath.Substring(0, filePath.Length - prefix.Length);
                // The pattern "Proj00*.loads" matches names such as "Proj00_1.loads" in that
                // directory only.
                string[] loadFiles = Directory.GetFiles(directoryPath, prefix + "*.loads");

                // Only the case and data files must exist, and the summary file is never checked.
                if (!File.Exists(strCaseFile) || !File.Exists(strDataFile))
                {
                    // Because this throw is inside the try, the catch below replaces it with an
                    // identical exception.
                    UserReadableFailureException ex = new UserReadableFailureException(Message.Format("Failed to Import the case and data files.")).SetMessageType(MessageType.Error);
                    ex.OverrideVisibility(MessageType.Error);
                    throw ex;
                }

                DataReference caseDataRef = null;
                DataReference dataFileDataRef = null;
                DataReference fileDataRef = null;
                DataReferenceSet lfSet = null;

                // The existing references are read under the read lock and then handed to SetFile
                // together with each new path.
                using (context.ContainerReadLock(container))
                {
                    rdo = cont.GetDataObject<ResultsDataObject>("IcePakResults");
                    caseDataRef = (DataReference)context.Project.GetProperty(rdo.GetDataReference(), "CaseFile");
                    dataFileDataRef = (DataReference)context.Project.GetProperty(rdo.GetDataReference(), "DataFile");
                    lfSet = (DataReferenceSet)context.Project.GetProperty(rdo.GetDataReference(), "LoadFiles");
                    fileDataRef = (DataReference)context.Project.GetProperty(rdo.GetDataReference(), "SummaryFile");
                }

                DataReference setValue = Melmedex.IceUtils.Utilities.SetFile(context, strCaseFile, GetFileTypeQuery.InvokeAndWait(context, "IcePakResultCaseType"), caseDataRef);
                DataReference setValue1 = Melmedex.IceUtils.Utilities.SetFile(context, strDataFile, GetFileTypeQuery.InvokeAndWait(context, "IcePakResultDataType"), dataFileDataRef);

                DataReference setValue2 = null;
                DataReferenceSet setValue3 = null;
                // The summary path is built by concatenation and is never empty, so only the
                // load-file count decides this branch. The summary is registered only when at
                // least one load file was found.
                if (!String.IsNullOrEmpty(strSummaryFile) && loadFiles.Length > 0)
                {
                    setValue2 = Melmedex.IceUtils.Utilities.SetFile(context, strSummaryFile, GetFileTypeQuery.InvokeAndWait(context, "IcePakResultLoadSummaryType"), fileDataRef);
                    setValue3 = Melmedex.IceUtils.Utilities.SetFiles(context, loadFiles, GetFileTypeQuery.InvokeAndWait(context, "IcePakResultLoadType"), lfSet);
                }

                // Case and data references are replaced on every successful import, while summary
                // and load references keep their previous values when none were found.
                using (context.ContainerWriteLock(container))
                {
                    rdo.CaseFile = setValue;
                    rdo.DataFile = setValue1;
                    if (setValue2 != null)
                    {
                        rdo.SummaryFile = setValue2;
                    }
                    if (setValue3 != null)
                    {
                        rdo.LoadFiles = setValue3;
                    }
                }

                // Outputs are signalled after the write lock is released and the new references
                // are in place.
                Melmedex.IceUtils.Utilities.SignalOutputsGenerated(context, container, IcepakContainerKey);
            }
            catch (Exception)
            {
                // Every failure in this method, including the missing-file case, ends as this one
                // error-level message, and the original exception is discarded.
                UserReadableFailureException ex = new UserReadableFailureException(Message.Format("Failed to Import the case and data files.")).SetMessageType(MessageType.Error);
                ex.OverrideVisibility(MessageType.Error);
                throw ex;
            }
        }
    }
}
