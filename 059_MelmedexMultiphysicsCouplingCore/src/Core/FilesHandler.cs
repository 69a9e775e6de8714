/*
 * Tracks where one coupling system keeps its working files (input, log, result, progress and lock
 * files) and manages their lifetime across framework events. Every path property is built from
 * AddinDirectory, which comes from the system's unique directory property. Log and result names
 * switch to scratch names while the coupling component has a solution handler; otherwise they come
 * from the information file or the solution data object. Clean and update both close the open
 * result file and then move addin-directory files to backup; update first keeps the restart-step
 * files and log files, which it backs up instead. The constructor subscribes to framework events
 * that close the result file or refresh its paths, and Dispose removes those subscriptions and
 * releases the result and information files.
 */
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Wrappers;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    /// <summary>
    /// The constructor subscribes instance handlers to the static FrameworkEvents.Instance events,
    /// so the event source keeps this object reachable and its handlers keep firing until Dispose
    /// detaches them.
    /// </summary>
    public sealed class FilesHandler : IDisposable
    {
        // Fields =============================================================
        public const string SCRFileLockName = "scResult.lock";
        public const string SCRFileDeleteLockName = "scResult.delete.lock";
        public const string SCIFileName = "scInput.sci";
        /// <summary>
        /// Used without the dot: GetAllResultFiles and GetAllLogFiles prefix "*." to build their
        /// search patterns.
        /// </summary>
        public const string ResultFileExtension = "scr";
        public const string LogFileExtension = "scl";
        public const string ProgressFileExtension = "sca";
        public const string ProgressFileName = "scAddin.sca";
        /// <summary>
        /// Resolved once in the constructor; every coupling component, solution data and setup
        /// lookup below goes through its ContainerReference.
        /// </summary>
        private readonly DataObjectContainer container;
        /// <summary>
        /// Lazily filled by System and never refreshed once it is non-null.
        /// </summary>
        private DataReference system;
        /// <summary>
        /// Holds the last directory that was resolved, so AddinDirectory can keep returning it when
        /// the unique directory property later reads null.
        /// </summary>
        private string addinDirectory;
        // Constructors =======================================================

        public FilesHandler(DataContainerReference container)
        {
            // The container and result file are set before any event is hooked, so handlers that
            // call ResultFile.CloseResultFile always find an object.
            this.container = GetContainerObject(container);
            this.ResultFile = new SCResultFile();
            // Each of these six subscriptions has a matching removal in Dispose; adding an event
            // here needs the matching line there.
            FrameworkEvents.Instance.ProjectAboutToReplace += this.ProjectAboutToReplaceHandler;
            FrameworkEvents.Instance.SessionExiting += this.SessionExitingHandler;
            FrameworkEvents.Instance.ProjectAboutToSave += this.ProjectAboutToSaveHandler;
            FrameworkEvents.Instance.ProjectAboutToRevert += Instance_ProjectAboutToRevert;
            FrameworkEvents.Instance.ProjectSaved += Instance_ProjectSaved;
            FrameworkEvents.Instance.DesignPointChanged += HandleDesignPointChangedEvent;
        }
        
        // Properties =========================================================

        public SCResultFile ResultFile { get; private set; }
        
        /// <summary>
        /// May be null; SCLFileName then falls back to an empty name, and SCLFilePath returns null.
        /// </summary>
        public SolutionInformationEntity InformationFile { get; set; }

        public DataReference System
        {
            get
            {
                // A null lookup result is not cached, so the lookup runs again on the next access
                // until a system is found.
                if (this.system == null)
                {
                    this.system = Addin.GetFirstSystemForContainer(this.container.ContainerReference);
                }
                return this.system;
            }
        }

        public static string ScratchSCLFileName
        {
            get
            {
                // Gives "scLog.scl" under the new engine and "scLog.scl_" otherwise.
                return InternalUtilities.RunNewPhysicsCouplingEngine() ? "scLog" + "." + LogFileExtension : 
                    "scLog" + "." + LogFileExtension + "_";
            }
        }

        public static string ScratchSCRFileName
        {
            get
            {
                // Null under the new engine, which makes both ScratchSCRFilePath and SCRFilePath
                // (while a solution handler exists) return null.
                return InternalUtilities.RunNewPhysicsCouplingEngine() ? null :
                "scResult" + "." + ResultFileExtension + "_";
            }
        }

        public string AddinDirectory
        {
            get
            {
                // Re-evaluated on every access rather than cached, so a change to the system's
                // unique directory name is picked up; with no system the last cached value is
                // returned, which starts as null.
                if (this.System != null)
                {
                    var uniqueSCDir = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, this.System, "UniqueSystemDirectoryName");
                    // "SC" is the addin directory name passed to the file manager; when the
                    // property is null the previous directory is kept.
                    this.addinDirectory = uniqueSCDir != null
                        ? CurrentContext.AsQueryContext.Project.FileManager.GetActiveAddinDirectoryPath(uniqueSCDir, "SC")
                        : this.addinDirectory;
                }
                return this.addinDirectory;
            }
        }

        public string SCIFilePath
        {
            get
            {
                var addinDirectory = this.AddinDirectory;
                // Like ScratchSCLFilePath and ProgressFilePath, this yields null rather than
                // throwing when no directory is known.
                return addinDirectory != null ? Path.Combine(addinDirectory, FilesHandler.SCIFileName) : null;
            }
        }

        public string SCLFilePath
        {
            get
            {
                var fileName = this.SCLFileName;
                var addinDirectory = this.AddinDirectory;
                // Both parts must be non-empty; SCLFileName returns an empty string when there is
                // no solution handler and no information file, which makes this null.
                return !String.IsNullOrEmpty(fileName) && !String.IsNullOrEmpty(addinDirectory)
                    ? Path.Combine(addinDirectory, fileName)
                    : null;
            }
        }

        public string ScratchSCLFilePath
        {
            get
            {
                var addinDirectory = this.AddinDirectory;
                return addinDirectory != null ? Path.Combine(addinDirectory, ScratchSCLFileName) : null;
            }
        }

        public string ProgressFilePath
        {
            get
            {
                var addinDirectory = this.AddinDirectory;
                return addinDirectory != null ? Path.Combine(addinDirectory , ProgressFileName) : null;
            }
        }

        public string SCRFilePath
        {
            get
            {
                var fileName = this.SCRFileName;
                var addinDirectory = this.AddinDirectory;
                // Null when SCRFileName is null or empty, for example under the new engine while a
                // solution handler exists.
                return !String.IsNullOrEmpty(fileName) && !String.IsNullOrEmpty(addinDirectory)
                    ? Path.Combine(addinDirectory, fileName)
                    : null;
            }
        }

        public string ScratchSCRFilePath
        {
            get
            {
                // Checked before AddinDirectory so the new engine never touches the data model
                // here.
                if (InternalUtilities.RunNewPhysicsCouplingEngine())
                    return null;

                var addinDirectory = this.AddinDirectory;
                return addinDirectory != null ? Path.Combine(addinDirectory, ScratchSCRFileName) : null;
            }
        }

        public string ResultFileLockPath
        {
            get
            {
                // The lock sits beside the result file, for example "C:\w\SC\a.scr" gives
                // "C:\w\SC\scResult.lock"; a bare file name with no directory gives just the
                // relative "scResult.lock".
                if (this.ResultFile != null)
                {
                    var resultFilePath = this.ResultFile.Path;
                    if (!String.IsNullOrEmpty(resultFilePath))
                    {
                        var lockFilePath = SCRFileLockName;
                        var resultFileDirectory = Path.GetDirectoryName(resultFilePath);
                        if (!String.IsNullOrEmpty(resultFileDirectory))
                        {
                            lockFilePath = Path.Combine(resultFileDirectory, lockFilePath);
                        }
                        return lockFilePath;
                    }
                }
                return null;
            }
        }

        public string ResultFileDeleteLockPath
        {
            get
            {
                if (this.ResultFile != null)
                {
                    var resultFilePath = this.ResultFile.Path;
                    if (!String.IsNullOrEmpty(resultFilePath))
                    {
                        // Same derivation as ResultFileLockPath, only with the delete-lock name.
                        var lockFilePath = SCRFileDeleteLockName;
                        var resultFileDirectory = Path.GetDirectoryName(resultFilePath);
                        if (!String.IsNullOrEmpty(resultFileDirectory))
                        {
                            lockFilePath = Path.Combine(resultFileDirectory, lockFilePath);
                        }
                        return lockFilePath;
                    }
                }
                return null;
            }
        }

        private string SCLFileName
        {
            get
            {
                // The direct cast throws if the factory returns some other component type, and a
                // null component would fail on the next line.
                var coupling = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(container.ContainerReference);

                // While a solution handler exists the scratch log name is used, ahead of any
                // information file.
                if (coupling.SolutionHandler != null)
                {
                    return ScratchSCLFileName;
                }

                if (this.InformationFile != null)
                {
                    return this.InformationFile.RelativePath;
                }
                
                return String.Empty;
            }
        }

        private string SCRFileName
        {
            get
            {
                var coupling = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(container.ContainerReference);

                if (coupling.SolutionHandler != null)
                {
                    return ScratchSCRFileName;
                }

                // Without a solution handler the final result file name stored on the solution
                // connections object is used; it may be null or empty, and SCRFilePath then
                // returns null.
                var solutionData = GetSolutionObject(this.container);
                return solutionData.FinalSCRFile;
            }
        }
        // Methods ============================================================
        public static string GetAddinDirectory(DataReference addinSystem, string addinDirectoryName)
        {
            // Static form of the AddinDirectory lookup for any system and directory name; unlike
            // the property, it passes the unique directory value on even when it is null.
            var uniqueSCDir = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, addinSystem, "UniqueSystemDirectoryName");
            return CurrentContext.AsQueryContext.Project.FileManager.GetActiveAddinDirectoryPath(uniqueSCDir, addinDirectoryName);
        }
        public String[] GetAllResultFiles()
        {
            // AddinDirectory must be non-null and name an existing directory; otherwise
            // Directory.GetFiles throws.
            return Directory.GetFiles(this.AddinDirectory, "*." + FilesHandler.ResultFileExtension);
        }

        public String[] GetAllLogFiles()
        {
            return Directory.GetFiles(this.AddinDirectory, "*." + FilesHandler.LogFileExtension);
        }

        public void BackupAllResultsFiles()
        {
            // Only files matching "*.scr" in the addin directory are passed to the file manager's
            // BackupFile, one call per file.
            foreach (String filename in this.GetAllResultFiles())
            {
                CurrentContext.AsCommandContext.Project.FileManager.BackupFile(filename);
            }
        }

        // This method will cleanup files so that they are not needed 
        // by other commands.
        public void ManageFilesForClean()
        {
            // The result file is closed before the directory is emptied so the file it holds can
            // be moved, and Path is cleared so nothing keeps pointing at the moved file.
            if (this.ResultFile != null && ResultFile.Path != null && File.Exists(ResultFile.Path))
            {
                this.ResultFile.CloseResultFile();
                this.ResultFile.Path = null;
            }
            // Every file in the addin directory is moved, not just results and logs.
            this.MoveToBackup(new List<String>(Directory.GetFiles(this.AddinDirectory)));
            var setupContainer = CommandUtilities.GetOtherCouplingContainer(container.ContainerReference, "Setup");
            // A missing Setup container comes back as the default reference; in that case only the
            // files are moved.
            if(setupContainer != default(DataContainerReference))
            {
                var setupContainerObject = GetContainerObject(setupContainer);
                var analysisSettings = GetAnalysisSettingsObject(setupContainerObject);
                // The restart entries name files that were just moved away, so both maps are
                // cleared; an initialization that depended on a restart time then falls back to
                // ProgramControlled.
                analysisSettings.RestartStepFile.Clear();
                analysisSettings.RestartStepTime.Clear();
                if(analysisSettings.Initialization == InitializationType.RestartStepTime)
                {
                    analysisSettings.Initialization = InitializationType.ProgramControlled;
                }
            }
        }

        // This method will cleanup files so that they are not needed 
        // by other commands.
        public void ManageFilesForUpdate()
        {
            var setupContainer = CommandUtilities.GetOtherCouplingContainer(container.ContainerReference, "Setup");
            var setupContainerObject = GetContainerObject(setupContainer);
            var analysisSettings = GetAnalysisSettingsObject(setupContainerObject);

            // Item1 of the returned tuple is the restart step used as a key into RestartStepFile.
            var restartStep = InternalUtilities.GetRestartStep(analysisSettings).Item1;

            var filesNeeded = new List<string>();
            // Keeps the file of every key listed up to and including the restart step, in the
            // order the Keys collection yields them; for example, keys 10, 20, 30 and restart step
            // 20 give startIndex 1, so the files for 10 and 20 are kept.
            if (analysisSettings.RestartStepFile.ContainsKey(restartStep))
            {
                var restartStepIndexList = new List<int>(analysisSettings.RestartStepFile.Keys);
                var startIndex = restartStepIndexList.IndexOf(restartStep);
                for(var i = 0; i <= startIndex; i++)
                {
                    var file = analysisSettings.RestartStepFile[restartStepIndexList[i]];
                    var path = Path.Combine(AddinDirectory, file);
                    filesNeeded.Add(path);
                }
            }

            filesNeeded.AddRange(this.GetAllLogFiles());
            // Because it is left out of filesNeeded, the scratch log stays in the set below and is
            // moved out with the unneeded files.
            filesNeeded.Remove(this.ScratchSCLFilePath); //prevent backing up the scratch log file

            if (this.ResultFile != null && ResultFile.Path != null && File.Exists(ResultFile.Path))
            {
                this.ResultFile.CloseResultFile();
                this.ResultFile.Path = null;
            }

            // The set drops duplicate paths, and RemoveMany leaves only files that are not needed;
            // this relies on the combined paths matching Directory.GetFiles output exactly.
            var set = new Set<String>(Directory.GetFiles(this.AddinDirectory));

            set.RemoveMany(filesNeeded);
            // Needed files are backed up where they are, and everything else is moved to backup.
            CurrentContext.AsCommandContext.Project.FileManager.BackupFiles(filesNeeded);
            this.MoveToBackup(set);
        }

        /// <summary>
        /// For each file, a failed move is followed by up to five delete attempts with growing
        /// waits. Files that fail to move but no longer exist are skipped silently. All undeletable
        /// paths are reported together in one UserReadableFailureException after the loop, so
        /// earlier files have already been handled when it is thrown.
        /// </summary>
        public void MoveToBackup(IEnumerable<String> files)
        {

            var fileErrors = new List<String>();
            
            foreach (var file in files)
            {
                var success = CurrentContext.AsCommandContext.Project.FileManager.MoveFileToBackup(file);
                if (!success)
                {
                    // Path.Combine returns the second argument unchanged when it is rooted, so the
                    // absolute paths from Directory.GetFiles pass through as they are.
                    var completePath = Path.Combine(this.AddinDirectory, file);
                    
                    if (File.Exists(completePath))
                    {
                        var numberOfAttempts = 0;
                        bool failed;
                        do
                        {
                            failed = !TryDeletingFile(completePath);
                            if (failed)
                            {
                                numberOfAttempts++;
                                // The wait grows by one second per failure: 1, 2, 3, 4 and then 5
                                // seconds, up to 15 seconds in all for one stubborn file.
                                var timeout = numberOfAttempts * 1000;
                                Thread.Sleep(timeout);
                                // The limit is checked after sleeping, so the fifth failure still
                                // waits 5 seconds before the path is recorded and the loop ends.
                                if (numberOfAttempts == 5)
                                {
                                    fileErrors.Add(completePath);
                                    break;
                                }
                            }
                        }
                        while (failed);
                    }
                }
            }

            if (fileErrors.Count > 0)
            {
                // Builds a comma-separated list of the failed paths, for example "a.scr, b.scl",
                // which fills the {0} placeholder in the message.
                var files1 = string.Empty;
                foreach (var file in fileErrors)
                {
                    if (String.IsNullOrEmpty(files1))
                    {
                        files1 = file;
                    }
                    else
                    {
                        files1 = files1 + ", " + file;
                    }
                }
                throw new UserReadableFailureException(Melmedex.Core.Locale.Message.Format(
                    "The problem occurs while accessing file(s)  {0} \n" +
                    "The file(s) may be in use by another program. \n" +
                    "If the file(s) is open in another program, please close the file(s) before proceeding. \n" +
                    "If the file(s) is not open in another program, please save the current project and restart Workbench. Using Save As or not saving the project may lead to a corrupt state and issue continuing with the current Workbench session.",
                    files1));
            }
        }

        #region private methods
        private static bool TryDeletingFile(string filePath)
        {
            try
            {
                // Only IOException is turned into false; any other exception from File.Delete
                // propagates out of MoveToBackup.
                File.Delete(filePath);
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }
        private static DataObjectContainer GetContainerObject(DataContainerReference container)
        {
            // The "as" cast yields null when the project returns a different object type.
            return CurrentContext.AsQueryContext.Project.GetContainerObject(container, SCConstants.MagicKey) as DataObjectContainer;
        }

        private static SolutionConnectionsDataObject GetSolutionObject(DataObjectContainer container)
        {
            return container.GetDataObjectsByType<SolutionConnectionsDataObject>().GetSingleItem();
        }

        private static AnalysisSettingsEntity GetAnalysisSettingsObject(DataObjectContainer container)
        {
            return container.GetDataObjectsByType<AnalysisSettingsEntity>().GetSingleItem();
        }
        #endregion

        /// <summary>
        /// Closes the result file on save of the project file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectAboutToSaveHandler(object sender, FrameworkEventArgs e)
        {
            this.ResultFile.CloseResultFile();
        }

        /// <summary>
        /// Closes the result file on exit of the project/workbench
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SessionExitingHandler(object sender, FrameworkEventArgs e)
        {
            this.ResultFile.CloseResultFile();
        }

        /// <summary>
        /// Closes the result file when the loaded project is about to be replaced.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectAboutToReplaceHandler(object sender, FrameworkEventArgs e)
        {
           this.ResultFile.CloseResultFile();
        }
        #region Handle file deletion and opening on certain triggers

        private void Instance_ProjectSaved(object sender, FrameworkEventArgs e)
        {
           // Skipped when the information file is absent or its data reference is no longer alive.
           if (this.InformationFile != null && this.InformationFile.GetDataReference().IsAlive)
           {
               // After a save the result file is closed and both paths are re-resolved, which may
               // switch between scratch and final names depending on whether a solution handler
               // exists.
               this.ResultFile.CloseResultFile();
               this.ResultFile.Path = this.SCRFilePath;
               if (this.InformationFile != null)
               {
                   this.InformationFile.FilePath = this.SCLFilePath;
               }
           }
        }

        private void Instance_ProjectAboutToRevert(object sender, FrameworkEventArgs e)
        {
            this.ResultFile.CloseResultFile();
        }

        /// <summary>
        /// Remaps the coupling service input file to its counterpart for the new design point.
        /// </summary>
        private void HandleDesignPointChangedEvent(object sender, FrameworkEventArgs e)
        {
            var solutionData = GetSolutionObject(this.container);
            if (solutionData != null && solutionData.CouplingServiceInputFile != null)
            {
                DataReference designPointRef = null;
                try
                {
                    // A CommandFailedException leaves designPointRef null.
                    designPointRef = GetDesignPointFileQuery.InvokeAndWait(e.Context, solutionData.CouplingServiceInputFile);
                }
                catch (CommandFailedException)
                {
                    // Intentionally ignored
                    // This will return dataReference of Null if not supported.
                }

                // Assigned even when null, so an unsupported lookup clears the input file
                // reference.
                solutionData.CouplingServiceInputFile = designPointRef;
            }
        }
        #endregion

        // Implements the IDisposable interface -------------------------------

        public void Dispose()
        {
            FrameworkEvents.Instance.ProjectAboutToReplace -= this.ProjectAboutToReplaceHandler;
            FrameworkEvents.Instance.SessionExiting -= this.SessionExitingHandler;
            FrameworkEvents.Instance.ProjectAboutToSave -= this.ProjectAboutToSaveHandler;
            FrameworkEvents.Instance.ProjectAboutToRevert -= Instance_ProjectAboutToRevert;
            FrameworkEvents.Instance.ProjectSaved -= Instance_ProjectSaved;
            FrameworkEvents.Instance.DesignPointChanged -= HandleDesignPointChangedEvent;
            // The result file is closed before it is disposed, after all handlers are detached so
            // none can reopen or close it concurrently.
            ResultFile.CloseResultFile();
            ResultFile.Dispose();
            if (InformationFile != null)
            {
                InformationFile.Dispose();
                InformationFile = null;
            }
            GC.SuppressFinalize(this);
        }
    }
}
