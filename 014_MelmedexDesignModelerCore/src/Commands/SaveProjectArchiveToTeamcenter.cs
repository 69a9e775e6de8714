/*
 * Checks a set of Teamcenter connection and dataset parameters, then logs in through a Teamcenter
 * assembly, checks a project archive file in as a dataset and logs out. Execute validates the
 * parameters and attaches per-run error and success delegates to ErrorHandler and SuccessHandler.
 * It then prepares a DSPartMgr session and hands off to FourTierCheckin, which reports through
 * those handlers and drives the progress monitor from 10 to 100. Installation, configuration and
 * server information are read lazily and cached on the instance. Setting any of the related
 * parameters or either handler clears InstallInformationPopulated, so the next validation
 * re-applies the selections.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core;
using Melmedex.DesignModeler.Utilities.CAD;
using System.IO;
using System.Diagnostics;
using Melmedex.Core.Messaging;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using Melmedex.Common.Interop.DSPartMgr;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// One instance keeps state between runs: the cached installation information, the Teamcenter
    /// assembly, the DSPartMgr session and the delegates attached by the last Execute.
    /// </summary>
    [Command("SaveProjectArchiveToTeamcenter", Namespace = "Project", Exposure = ExposureLevel.ExperimentalAndNotDocumentedPublically)]
    public class SaveProjectArchiveToTeamcenter : ICommand
    {
        #region Constants/Parameters

        /// <summary>
        /// These constants go unchanged into TeamcenterAssembly.CheckIn as the dataset type, the
        /// tool used and the named reference under which the archive is stored.
        /// </summary>
        private const string DatasetType = "MELMEDEXWorkbench";
        private const string NamedReferece = "WorkbenchProjectArchive";
        private const string DatasetToolUsed = "ANSYSWB";
        /// <summary>
        /// Used both as the declared parameter default and as the fallback ValidParameters assigns
        /// when the discriminator is blank.
        /// </summary>
        private const string DefaultDiscriminator = "ANSYSWBPlugInTC";

        /// <summary>
        /// Required; ValidParameters(true) checks that the file exists, FourTierCheckin splits it
        /// into name and directory for CheckIn, and DeleteArchive may remove it afterwards.
        /// </summary>
        [Parameter]
        public string ArchiveFileName;
        
        /// <summary>
        /// Accepts the words NEW, ADD, ADD_NAMED_REFERENCE and REVISE in any case and stores their
        /// one-letter codes; blank input falls back to "n".
        /// </summary>
        [Parameter(IsOptional = true, Default = "n")]
        public string DatasetRevisionOption
        {
            get
            {
                return DatasetRevisionOptionInternal;
            }
            set
            {
                if (TeamcenterUtilities.IsNullEmptyOrSpaces(value))
                {
                    DatasetRevisionOptionInternal = "n";
                }
                else
                {
                    // The word match ignores case, but any other value is stored verbatim.
                    // "revise" becomes "r", while a raw "R" stays "R" and fails the later == "r"
                    // tests.
                    String valueLC = value.ToUpper();
                    if (valueLC == "NEW")
                        DatasetRevisionOptionInternal = "n";
                    else if (valueLC == "ADD")
                        DatasetRevisionOptionInternal = "e";
                    else if (valueLC == "ADD_NAMED_REFERENCE")
                        DatasetRevisionOptionInternal = "a";
                    else if (valueLC == "REVISE")
                        DatasetRevisionOptionInternal = "r";
                    else
                        DatasetRevisionOptionInternal = value;
                }
            }
        }

        /// <summary>
        /// Holds the code letter that ValidParameters and FourTierCheckin compare against "r" to
        /// choose revise mode.
        /// </summary>
        internal string DatasetRevisionOptionInternal = "n";
        /// <summary>
        /// Maps YES and NO in any case to "y" and "n", stores other values verbatim, and treats
        /// blank input as "y".
        /// </summary>
        [Parameter(IsOptional = true, Default = "y")]
        public string ItemRevisionOption
        {
            get
            {
                return ItemRevisionOptionInternal;
            }
            set
            {
                if (TeamcenterUtilities.IsNullEmptyOrSpaces(value))
                {
                    ItemRevisionOptionInternal = "y";
                }
                else
                {
                    String valueLC = value.ToUpper();
                    if (valueLC == "YES")
                        ItemRevisionOptionInternal = "y";
                    else if (valueLC == "NO")
                        ItemRevisionOptionInternal = "n";
                    else
                        ItemRevisionOptionInternal = value;
                }
            }
        }

        internal string ItemRevisionOptionInternal = "y";

        /// <summary>
        /// When left null or empty, ValidParameters replaces it with DatasetNameDefault before
        /// checking its length.
        /// </summary>
        [Parameter(IsOptional = true, Default = "")]
        public string DatasetName = "";

        /// <summary>
        /// Dataset file name as will be shown in Teamcenter
        /// </summary>
        public string DatasetNameDefault
        {
            get
            {
                // Builds the name from the item when one is given, otherwise from the archive file
                // name, then appends any sequence. Examples: item "Pump", revision "A", sequence
                // "2" gives "Pump.A.ANSPROJ2". No item, archive "proj.wbpz" and no sequence gives
                // "proj". With no item and no archive, the name is "MelmedexProject".
                string returnString = String.Empty;

                if (TeamcenterUtilities.IsNullEmptyOrSpaces(ItemName))
                {
                    if (TeamcenterUtilities.IsNullEmptyOrSpaces(ArchiveFileName))
                    {
                        returnString = "MelmedexProject";
                    }
                    else
                    {
                        returnString = Path.GetFileNameWithoutExtension(ArchiveFileName);
                    }
                }
                else
                {
                    returnString = ItemName + "." + ItemRevision;
                }
                // The sequence suffix is added in both branches, so "proj" with sequence "3"
                // becomes "proj.ANSPROJ3".
                if (!(TeamcenterUtilities.IsNullEmptyOrSpaces(ItemSequence)))
                {
                    returnString = returnString + ".ANSPROJ" + ItemSequence;
                }

                return returnString;
            }
        }

        /// <summary>
        /// When true, DeleteArchive removes the archive after Cleanup or FourTierCheckin finishes,
        /// whether or not the check-in succeeded.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool DeleteArchiveOnExit;

        [Parameter(IsOptional = true, Default = "")]
        public string TeamcenterInstallationDirectory
        {
            get
            {
                // A blank directory falls back to TeamcenterInstallationInformation.INSTALL_ROOT
                // and is cached, so later reads return the same value without clearing the flag
                // again.
                if (TeamcenterUtilities.IsNullEmptyOrSpaces(TeamcenterInstallationDirectoryInternal))
                {
                    TeamcenterInstallationDirectoryInternal = TeamcenterInstallationInformation.INSTALL_ROOT;

                    //This will force a re-read of the configuration information.
                    InstallInformationPopulated = false;
                }
                return TeamcenterInstallationDirectoryInternal;
            }
            set
            {
                // Blank values are ignored, so a blank assignment cannot clear a directory that
                // was set earlier.
                if (!TeamcenterUtilities.IsNullEmptyOrSpaces(value))
                {
                    TeamcenterInstallationDirectoryInternal = value;

                    //This will force a re-read of the configuration information.
                    InstallInformationPopulated = false;
                }
            }
        }

        internal string TeamcenterInstallationDirectoryInternal;

        [Parameter(IsOptional = true, Default = "")]
        public string TeamcenterConfigurationName
        {
            get
            {
                return TeamcenterConfigurationNameInternal;
            }
            set
            {
                // As with the other setters, a blank value keeps the previous name; only a real
                // change forces PopulateInstallInformation to run again.
                if (!TeamcenterUtilities.IsNullEmptyOrSpaces(value))
                {
                    TeamcenterConfigurationNameInternal = value;

                    //This will force a re-read of the configuration information.
                    InstallInformationPopulated = false;
                }
            }
        }

        internal string TeamcenterConfigurationNameInternal;

        [Parameter(IsOptional = true, Default = "")]
        public string TeamcenterServerPath
        {
            get
            {
                // With no explicit path, the path is taken from the selected server of the
                // selected configuration: a LOCAL server uses its IIOP URL, and any other type
                // uses its Path. The result is cached in the internal field, so the first resolved
                // value stays until a non-blank value is set.
                if (TeamcenterUtilities.IsNullEmptyOrSpaces(TeamcenterServerPathInternal))
                {
                    if (teamcenterInstallationInformation != null &&
                        teamcenterInstallationInformation.ConfigurationCollection != null &&
                        teamcenterInstallationInformation.ConfigurationCollection.ConfigCount > 0 &&
                        teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition != null &&
                        teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.ServerCount >= 0 &&
                        teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition != null)
                    {
                        if (teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.Type == TeamcenterServer.TeamcenterServerType.LOCAL)
                        {
                            TeamcenterServerPathInternal = teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.IIOPURL;
                        }
                        else
                        {
                            TeamcenterServerPathInternal = teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.Path;
                        }
                    }
                    else
                    {
                        // Used when the installation information is not loaded yet or has no
                        // selected configuration or server.
                        TeamcenterServerPathInternal = TeamcenterServer.DATA_ROOT;
                    }
                }
                return TeamcenterServerPathInternal;
            }
            set
            {
                if (!TeamcenterUtilities.IsNullEmptyOrSpaces(value))
                {
                    TeamcenterServerPathInternal = value;

                    //This will force a re-read of the configuration information.
                    InstallInformationPopulated = false;
                }
            }
        }

        internal string TeamcenterServerPathInternal;

        /// <summary>
        /// Passed to the TeamcenterAssembly constructor together with the server path.
        /// </summary>
        [Parameter(IsOptional = true, Default = "")]
        public string SSLCACertificateFile;

        /// <summary>
        /// The user name and password are both required; ValidParameters rejects blank values
        /// before any connection is made.
        /// </summary>
        [Parameter]
        public string TeamcenterUserName;

        [Parameter]
        public string TeamcenterUserPassword;

        [Parameter(IsOptional = true, Default = "")]
        public string TeamcenterGroup;
        
        [Parameter(IsOptional = true, Default = "")]
        public string TeamcenterRole;

        [Parameter(IsOptional = true, Default = "")]
        public string TeamcenterLocale;

        /// <summary>
        /// Sent to Login along with group, role and locale; a null locale is turned into "" by
        /// ValidParameters.
        /// </summary>
        [Parameter(IsOptional = true, Default = DefaultDiscriminator)]
        public string TeamcenterDiscriminator;
        
        [Parameter(IsOptional = true, Default = "")]
        public string ItemName;

        [Parameter(IsOptional = true, Default = "")]
        public string ItemUID;

        [Parameter(IsOptional = true, Default = "")]
        public string ItemRevision;

        [Parameter(IsOptional = true, Default = "")]
        public string ItemRevisionUID;

        [Parameter(IsOptional = true, Default = "")]
        public string ItemSequence;

        [Parameter(IsOptional = true, Default = "")]
        public string DatasetDescription;
        
        [Parameter(IsOptional = true, Default = 30000)]
        public int WaitForExitMillisecond = 30000;

        #endregion // Constants and Parameters

        public string TempDirectory
        {
            get
            {
                // Only an empty string triggers the system temp path, so assigning "" restores the
                // default and assigning null makes the getter return null.
                if (TempDirectoryInternal == String.Empty)
                {
                    TempDirectoryInternal = Path.GetTempPath();
                }
                return TempDirectoryInternal;
            }

            set
            {
                TempDirectoryInternal = value;
            }
        }

        internal string TempDirectoryInternal = String.Empty;
        private System.IO.ErrorEventHandler _ErrorHandler;
        /// <summary>
        /// Assigning the handler also clears InstallInformationPopulated. Because += and -= on this
        /// property go through the setter, every Execute that attaches or detaches its delegate
        /// forces the installation selections to be re-applied.
        /// </summary>
        public System.IO.ErrorEventHandler ErrorHandler
        {
            get
            {
                return _ErrorHandler;
            }
            set
            {
                this._ErrorHandler = value;
                this.InstallInformationPopulated = false;
            }
        }

        private EventHandler _SuccessHandler;
        /// <summary>
        /// Invoked by FourTierCheckin after a clean logout; changing it clears
        /// InstallInformationPopulated just as ErrorHandler does.
        /// </summary>
        public EventHandler SuccessHandler
        {
            get
            {
                return _SuccessHandler;
            }
            set
            {
                this._SuccessHandler = value;
                this.InstallInformationPopulated = false;
            }
        }

        /// <summary>
        /// These keep the delegates attached by the last Execute, so the next run can detach them
        /// and avoid publishing its messages twice.
        /// </summary>
        private System.IO.ErrorEventHandler _ExecuteErrorHandler;
        private EventHandler _ExecuteSuccessHandler;

        private Process TeamcenterImportProcess;
        public DataReceivedEventHandler ErrorDataReceivedEvent;
        public DataReceivedEventHandler OutputDataReceivedEvent;
        public EventHandler ExitedEvent;
        private DSPartMgr DSPartMgr;
        private TeamcenterAssembly teamcenterAssembly;
        /// <summary>
        /// Created on the first PopulateInstallInformation call and reused afterwards;
        /// ValidParameters and FourTierCheckin both read its selected configuration and server.
        /// </summary>
        public TeamcenterInstallationInformation teamcenterInstallationInformation;
        /// <summary>
        /// When true, PopulateInstallInformation returns at once; the parameter setters clear it to
        /// force a re-read.
        /// </summary>
        private bool InstallInformationPopulated;

        public bool HasExited
        {
            get
            {
                // With no process, this reports true, so callers polling for completion stop at
                // once.
                if (TeamcenterImportProcess == null)
                {
                    return true;
                }
                else
                {
                    return TeamcenterImportProcess.HasExited;
                }
            }
        }

        public int ExitCode
        {
            get
            {
                // With no process, this reports 0, the same value as a successful exit.
                if (TeamcenterImportProcess == null)
                {
                    return 0;
                }
                else
                {
                    return TeamcenterImportProcess.ExitCode;
                }
            }
        }

        /// <summary>
        /// Returns true when there is no process or it has exited; in that case it runs Cleanup and
        /// drops the reference. Otherwise it returns false and runs no cleanup.
        /// </summary>
        public bool Kill()
        {
            if (TeamcenterImportProcess == null)
            {
                return true;
            }
            // Kill is tried up to four times, but only while the process still reports it has not
            // exited.
            for (int i = 0; i < 4; i++)
            {
                if (TeamcenterImportProcess != null)
                {
                    if (!(TeamcenterImportProcess.HasExited))
                    {
                    TeamcenterImportProcess.Kill();
                    }
                }
            }
            // Process.Kill does not wait for the process to end, so HasExited can still be false
            // here, and the method then returns false.
            if (TeamcenterImportProcess == null || TeamcenterImportProcess.HasExited)
            {
                this.Cleanup(TeamcenterImportProcess);
                TeamcenterImportProcess = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ends the DSPartMgr check-in session, creating and initializing one if none is held, and
        /// then applies DeleteArchive. The error message from CleanupTeamcenterCheckIn is
        /// discarded.
        /// </summary>
        private void Cleanup(Process process)
        {
            if (DSPartMgr == null)
            {
                DSPartMgr = new DSPartMgr();
                DSPartMgr.Initialize();
            }

            if (DSPartMgr != null)
            {
                string errMessage;

                string processFilename = "";

                // The process file name is passed only once the process has exited; a null or
                // running process passes "".
                if (process != null && process.HasExited)
                {
                    processFilename = process.StartInfo.FileName;
                }

                DSPartMgr.CleanupTeamcenterCheckIn(processFilename, out errMessage);
                // Dropping the manager makes the next Execute create and initialize a fresh one
                // before PrepareTeamcenterCheckIn.
                DSPartMgr = null;

                DeleteArchive();
            }

        }
        /// <summary>
        /// Does nothing unless DeleteArchiveOnExit is set. The Exists check means a repeated call
        /// after the file is gone does nothing.
        /// </summary>
        private void DeleteArchive()
        {
            if (DeleteArchiveOnExit)
            {
                FileInfo archive = new FileInfo(ArchiveFileName);
                if (archive.Exists)
                {
                    archive.Delete();
                }
            }
        }

        /// <summary>
        /// Runs the checks in order and stops at the first failure, reporting it through
        /// ReportError. It also fills in defaults for DatasetName, TeamcenterLocale and
        /// TeamcenterDiscriminator. When no ErrorHandler is attached, ReportError throws, so a
        /// failed check ends in an exception rather than a false result.
        /// </summary>
        public bool ValidParameters(bool PerformArchiveFileCheck)
        {
            // Must run first, because the checks on the installation directory and the server
            // below read teamcenterInstallationInformation.
            PopulateInstallInformation();
            
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(TeamcenterUserName))
            {
                ReportError(Message.Format("Teamcenter user name must be provided."));
                return false;
            }

            if (TeamcenterUtilities.IsNullEmptyOrSpaces(TeamcenterUserPassword))
            {
                ReportError(Message.Format("Teamcenter user password must be provided."));
                return false;
            }

            // Only null or empty names are defaulted. A name of spaces is kept and then rejected
            // by the next check.
            if (String.IsNullOrEmpty(DatasetName))
            {
                DatasetName = DatasetNameDefault;
            }

            if (TeamcenterUtilities.IsNullEmptyOrSpaces(DatasetName))
            {
                ReportError(Message.Format("Teamcenter dataset name must be provided."));
                return false;
            }

            if (TeamcenterLocale == null)
            {
                TeamcenterLocale = "";
            }

            if (TeamcenterUtilities.IsNullEmptyOrSpaces(TeamcenterDiscriminator))
            {
                TeamcenterDiscriminator = DefaultDiscriminator;
            }

            // A value made only of spaces is rejected here, while empty item values are allowed
            // and mean no item is targeted.
            if (TeamcenterUtilities.IsSpacesOnly(ItemName) || TeamcenterUtilities.IsSpacesOnly(ItemRevision) || TeamcenterUtilities.IsSpacesOnly(DatasetName))
            {
                ReportError(Message.Format("Item name, revision and/or dataset name contain(s) only blank spaces. Please remove the blank spaces or provide alphanumeric input."));
                return false;
            }

            if (TeamcenterUtilities.IsNullEmptyOrSpaces(ItemRevision) && !TeamcenterUtilities.IsNullEmptyOrSpaces(ItemName))
            {
                ReportError(Message.Format("Teamcenter item revision must be provided if item name is specified."));
                return false;
            }

            // Revise mode ("r") needs an item to revise, so a dataset without an item is refused.
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(ItemName) && DatasetRevisionOption == "r")
            {
                ReportError(Message.Format("Item name must be provided for revising a dataset."));
                return false;
            }

            // The limits are 32 characters for the dataset name and 240 for the description; for
            // example, a 33-character generated name such as a long item name plus revision fails
            // here.
            if (!TeamcenterUtilities.IsNullEmptyOrSpaces(DatasetName))
            {
                if (DatasetName.Length > 32)
                {
                    ReportError(Message.Format("The dataset name \"{0}\" exceeds 32 characters, the maximum allowable length for datasets.", DatasetName));
                    return false;
                }
            }
            
            if(!TeamcenterUtilities.IsNullEmptyOrSpaces(DatasetDescription))
            {
                if (DatasetDescription.Length > 240)
                {
                    ReportError(Message.Format("The dataset description \"{0}\" exceeds 240 characters, the maximum allowable length for datasets descriptions.", DatasetDescription));
                    return false;
                }
            }

            // Execute passes true, so the archive must exist before any Teamcenter connection is
            // attempted.
            if (PerformArchiveFileCheck)
            {
                if (TeamcenterUtilities.IsNullEmptyOrSpaces(ArchiveFileName))
                {
                    ReportError(Message.Format("Empty string provided for the archive file."));
                    return false;
                }
                else
                {
                    FileInfo archive = new FileInfo(ArchiveFileName);
                    if (!archive.Exists)
                    {
                        ReportError(Message.Format("Archive file {0} does not exist.", ArchiveFileName));
                        return false;
                    }
                }
            }

            try
            {
                // An invalid installation directory is still accepted when the selected
                // configuration has a selected server that passes IsValid(null). Exceptions thrown
                // by these lookups are reported instead of propagating.
                if (!teamcenterInstallationInformation.IsValidDirectory)
                {
                    if (teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition == null ||
                        teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition == null ||
                        !(teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.IsValid(null)))
                    {
                        ReportError(Message.Format("Invalid installation directory \"{0}\". Please select the correct Teamcenter installation directory.", teamcenterInstallationInformation.InstallDirectory));
                        return false;
                    }
                }
            }
            catch (Exception exception)
            {
                ReportError(exception);
                return false;
            }

            TeamcenterServer dataServer;

            // When no configuration or server is selected, a server is chosen here: the first
            // server of the configuration if the path is blank and servers exist, otherwise a
            // server built from TeamcenterServerPath.
            if (teamcenterInstallationInformation.ConfigurationCollection == null || teamcenterInstallationInformation.ConfigurationCollection.SelectedIndex < 0 || teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedIndex < 0)
            {
                if (TeamcenterUtilities.IsNullEmptyOrSpaces(TeamcenterServerPath) && teamcenterInstallationInformation.ConfigurationCollection != null && teamcenterInstallationInformation.ConfigurationCollection.SelectedIndex >= 0 && teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.ServerCount > 0)
                {
                    // Setting SelectedIndex to 0 also changes the selection that FourTierCheckin
                    // later reads to decide whether to start the IIOP server.
                    teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedIndex = 0;
                    dataServer = teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition;
                }
                else
                {
                    // The same path string is given as both constructor arguments.
                    dataServer = new TeamcenterServer(TeamcenterServerPath, TeamcenterServerPath);
                }
            }
            else
            {
                dataServer = teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition;
            }

            try
            {
                // Unlike the installation check, this validation receives ErrorHandler, so the
                // server's own validation can report through it as well.
                if (!(dataServer.IsValid(ErrorHandler)))
                {
                    ReportError(Message.Format("Invalid data directory \"{0}\". Please check your Teamcenter configuration.", dataServer.Path));
                    return false;
                }
            }
            catch (Exception exception)
            {
                ReportError(exception);
                return false;
            }

            if (TeamcenterUtilities.IsNullEmptyOrSpaces(ItemName) && DatasetRevisionOption == "r")
            {
                ReportError(Message.Format("Item name must be provided for revising a dataset."));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The first call creates the installation information and reads its configuration. Later
        /// calls do work only after the flag has been cleared: they reassign the install directory
        /// and re-apply the configuration name and server path selections.
        /// </summary>
        private void PopulateInstallInformation()
        {
            if (teamcenterInstallationInformation == null)
            {
                teamcenterInstallationInformation = new TeamcenterInstallationInformation(TeamcenterInstallationDirectory);
                teamcenterInstallationInformation.ReadConfiguration();
            }
            else if (!InstallInformationPopulated)
            {
                teamcenterInstallationInformation.InstallDirectory = TeamcenterInstallationDirectory;
            }
            else
            {
                // Already populated with the current parameters, so the selections are not applied
                // again.
                return;
            }

            if (!TeamcenterUtilities.IsNullEmptyOrSpaces(TeamcenterConfigurationName))
            {
                teamcenterInstallationInformation.ConfigurationCollection.SelectConfiguration(TeamcenterConfigurationName);
            }

            // Reading TeamcenterServerPath here can derive and cache a path from the current
            // selection, which is then selected again.
            if (!TeamcenterUtilities.IsNullEmptyOrSpaces(TeamcenterServerPath))
            {
                teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectServer(TeamcenterServerPath);
            }

            InstallInformationPopulated = true;
        }

        private void ExecuteOld()
        {
        }

        private void ExecuteSmart()
        {
        }

        /// <summary>
        /// Detaches the previous run's delegates, stops on Unix or on invalid parameters, attaches
        /// new delegates bound to this context, and sets up a non-interruptible progress task. It
        /// then prepares the DSPartMgr check-in and, if that succeeds, runs FourTierCheckin with
        /// the archive.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The delegates are removed before ValidParameters, so validation errors go only to
            // handlers the caller attached; with none attached, ReportError throws.
            this.ErrorHandler -= _ExecuteErrorHandler;
            this.SuccessHandler -= _ExecuteSuccessHandler;
            _ExecuteErrorHandler = null;
            _ExecuteSuccessHandler = null;

            // The check-in is refused on Unix before any validation or connection.
            if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                ReportError(Message.Format("Platform not supported."));
                return;
            }

            if (!ValidParameters(true))
            {
                return;
            }

            // Each Execute replaces the pair of delegates attached by the previous run.
            _ExecuteErrorHandler = delegate(object sender, System.IO.ErrorEventArgs e)
            {
                this.TeamcenterProcessErrored(sender, e, context);
            };
            this.ErrorHandler += _ExecuteErrorHandler;

            _ExecuteSuccessHandler = delegate(object sender, EventArgs e)
            {
                this.TeamcenterProcessSucceeded(sender, e, context);
            };
            this.SuccessHandler += _ExecuteSuccessHandler;

            ((IQueryContext)context).ProgressMonitor.CanInterrupt = false;
            ((IQueryContext)context).ProgressMonitor.CanAbort = false;
            ((IQueryContext)context).ProgressMonitor.BeginTask(Message.Format("Teamcenter check-in"), 100);
            ((IQueryContext)context).ProgressMonitor.TaskStatus = Message.Format("Teamcenter check-in");
            ((IQueryContext)context).ProgressMonitor.TaskDetails = Message.Format("Preparing for Teamcenter check-in...");
            ((IQueryContext)context).ProgressMonitor.UpdateTask(10);

            // Cleanup sets DSPartMgr to null after each run, so a new manager is normally created
            // and initialized here.
            if (DSPartMgr == null)
            {
                DSPartMgr = new DSPartMgr();
                DSPartMgr.Initialize();
            }

            string prepareErrMessage = string.Empty;

            // Any non-blank message returned by the preparation step is treated as failure.
            DSPartMgr.PrepareTeamcenterCheckIn(ref prepareErrMessage);
            if (!TeamcenterUtilities.IsNullEmptyOrSpaces(prepareErrMessage))
            {
                // On failure, the session is cleaned up, and the archive deleted if
                // DeleteArchiveOnExit is set, before anything is reported. ReportError then
                // publishes through the attached error delegate, and a second message is published
                // with the key TeamcenterLicenseError.
                Cleanup(TeamcenterImportProcess);
                ReportError(prepareErrMessage);
                Session.PublishMessage(context, MessageType.Error, "TeamcenterLicenseError",
                "Command - SaveProjectArchiveToTeamcenter",
                Message.Format(prepareErrMessage),
                Message.Format(prepareErrMessage));

                ((IQueryContext)context).ProgressMonitor.EndTask();

                return;
            }

            FileInfo archive = new FileInfo(ArchiveFileName);

            FourTierCheckin(context, archive);
        }

        /// <summary>
        /// Connects, logs in, checks the archive in and logs out, advancing the progress to 15, 40,
        /// 90 and 95. Any failure is turned into an error string. Cleanup and archive deletion
        /// always run afterwards. Then the error is reported, or SuccessHandler is invoked, which
        /// reaches the success delegate attached by Execute.
        /// </summary>
        private void FourTierCheckin(IFullContext context, FileInfo ArchiveFile)
        {
            int result = 0;
            String ErrorString = String.Empty;
            String detailedErrorMessage = String.Empty;

            try
            {
                // The assembly is reused across runs unless the resolved server path has changed.
                // If construction throws, the message is kept, and when no assembly exists the
                // connection steps below are skipped.
                if (teamcenterAssembly == null || teamcenterAssembly.TeamcenterServerPath != TeamcenterServerPath)
                {
                    teamcenterAssembly = new TeamcenterAssembly(teamcenterInstallationInformation.TeamcenterAssemblyPath, TeamcenterServerPath, SSLCACertificateFile);
                }
            }
            catch (Exception TeamExp)
            {
                ErrorString = Message.Format("The MELMEDEX Teamcenter plugin is not installed correctly.");
                ErrorString = ErrorString + " " + TeamExp.Message;
                detailedErrorMessage = TeamExp.StackTrace;
            }
            try
            {
                if (teamcenterAssembly != null)
                {
                    // LOCAL and ADVANCED server types need the IIOP server started before the
                    // assembly can connect.
                    if (teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.Type == TeamcenterServer.TeamcenterServerType.LOCAL ||
                        teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.Type == TeamcenterServer.TeamcenterServerType.ADVANCED)
                    {
                        teamcenterInstallationInformation.ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.StartIIOPServer();
                    }

                    // Errors the assembly recorded while loading or starting are raised here. A
                    // detailed message takes precedence over the short one when both are set.
                    ErrorString = teamcenterAssembly.GetErrorMessage();
                    detailedErrorMessage = teamcenterAssembly.GetDetailedErrorMessage();
                    if (detailedErrorMessage != null && detailedErrorMessage != String.Empty)
                    {
                        throw (new Exception(detailedErrorMessage));
                    }
                    if (ErrorString != null && ErrorString != String.Empty)
                    {
                        throw (new Exception(ErrorString));
                    }

                    ((IQueryContext)context).ProgressMonitor.TaskDetails = Message.Format("Obtained connection. Logging in...");
                    ((IQueryContext)context).ProgressMonitor.UpdateTask(15);

                    // A non-zero result means failure, and the assembly's recorded error message
                    // is used as the reason.
                    result = teamcenterAssembly.Login(TeamcenterUserName, TeamcenterUserPassword, TeamcenterGroup, TeamcenterRole, TeamcenterLocale, TeamcenterDiscriminator);

                    if (result != 0)
                    {
                        ErrorString = teamcenterAssembly.GetErrorMessage();
                        detailedErrorMessage = teamcenterAssembly.GetDetailedErrorMessage();
                        throw (new Exception(ErrorString));
                    }

                    ((IQueryContext)context).ProgressMonitor.TaskDetails = Message.Format("Logged in. Checking in the MELMEDEX Project...");
                    ((IQueryContext)context).ProgressMonitor.UpdateTask(40);

                    // Revise mode ("r") passes true in both revise-flag positions, and every other
                    // option passes false; the archive is identified by its file name and
                    // directory.
                    result = teamcenterAssembly.CheckIn(ItemName,
                        ItemUID,
                        ItemRevision,
                        ItemRevisionUID,
                        DatasetName,
                        DatasetDescription,
                        DatasetType,
                        DatasetToolUsed,
                        DatasetRevisionOption == "r",
                        NamedReferece,
                        ArchiveFile.Name,
                        ArchiveFile.DirectoryName,
                        false,
                        DatasetRevisionOption == "r");

                    // A failed check-in logs out before throwing, so the session opened by Login
                    // is closed.
                    if (result != 0)
                    {
                        ErrorString = teamcenterAssembly.GetErrorMessage();
                        detailedErrorMessage = teamcenterAssembly.GetDetailedErrorMessage();
                        teamcenterAssembly.Logout();
                        throw (new Exception(ErrorString));
                    }

                    ((IQueryContext)context).ProgressMonitor.TaskDetails = Message.Format("Check-in complete.");
                    ((IQueryContext)context).ProgressMonitor.UpdateTask(90);

                    result = teamcenterAssembly.Logout();
                    if (result != 0)
                    {
                        ErrorString = teamcenterAssembly.GetErrorMessage();
                        detailedErrorMessage = teamcenterAssembly.GetDetailedErrorMessage();
                        throw (new Exception(ErrorString));
                    }

                    ((IQueryContext)context).ProgressMonitor.TaskDetails = Message.Format("Logged out.");
                    ((IQueryContext)context).ProgressMonitor.UpdateTask(95);
                }
            }
            catch (Exception exp)
            {
                ErrorString = exp.Message;
                detailedErrorMessage = exp.StackTrace;
            }

            // Cleanup receives null, so DSPartMgr is told an empty process file name.
            this.Cleanup(null);
            this.DeleteArchive();

            // Only the short error string is reported; the detailed message or stack trace
            // gathered above is not passed on.
            if (ErrorString != null && ErrorString != String.Empty)
            {
                ReportError(ErrorString);
                return;
            }

            // Execute has attached its success delegate by this point, which publishes success,
            // sets progress to 100 and ends the task.
            this.SuccessHandler(null, null);
        }

        /// <summary>
        /// Cleans up for a finished process, then publishes success for exit code 0 or an error
        /// naming the exit code, and completes the progress task in both cases.
        /// </summary>
        private void TeamcenterProcessExited(object sender, EventArgs args, IFullContext context)
        {
            Process thisProcess = sender as Process;
            this.Cleanup(thisProcess);

            if (thisProcess.HasExited)
            {
                if (thisProcess.ExitCode == 0)
                {
                    PublishSuccess(context);
                }
                else
                {
                    string msg = Message.Format("Teamcenter process terminated with an exit code {0}.", thisProcess.ExitCode);
                    PublishError(msg,
                        Message.Format("Teamcenter process terminated with an exit code {0}.", thisProcess.ExitCode) + "\n" + Message.Format("Please see the messages window for more information."), context);
                }
            }

            ((IQueryContext)context).ProgressMonitor.TaskStatus = Message.Format("Teamcenter check-in complete");
            ((IQueryContext)context).ProgressMonitor.UpdateTask(100);
            ((IQueryContext)context).ProgressMonitor.EndTask();
        }

        /// <summary>
        /// Publishes each non-blank output line as an info message, so empty lines from the process
        /// stream are dropped.
        /// </summary>
        private void TeamcenterProcessDataReceived(object sender, DataReceivedEventArgs args, IFullContext context)
        {
            if (args != null && args.Data != null && args.Data.Trim() != string.Empty)
            {
                Session.PublishMessage(context, MessageType.Info, "TeamcenterInformation",
                    "Command - SaveProjectArchiveToTeamcenter",
                    args.Data,
                    args.Data);
            }
        }

        /// <summary>
        /// Ends the progress task and publishes the exception. An exception built by
        /// ReportError(string) was never thrown, so its StackTrace, used as the detailed message,
        /// is null.
        /// </summary>
        private void TeamcenterProcessErrored(object sender, System.IO.ErrorEventArgs args, IFullContext context)
        {
            ((IQueryContext)context).ProgressMonitor.EndTask();

            PublishError(args.GetException().Message, args.GetException().StackTrace, context);
        }

        /// <summary>
        /// Reached through SuccessHandler; it publishes success before completing the progress task
        /// at 100.
        /// </summary>
        private void TeamcenterProcessSucceeded(object sender, EventArgs args, IFullContext context)
        {
            PublishSuccess(context);
            ((IQueryContext)context).ProgressMonitor.TaskStatus = Message.Format("Teamcenter check-in complete");
            ((IQueryContext)context).ProgressMonitor.UpdateTask(100);

            ((IQueryContext)context).ProgressMonitor.EndTask();
        }

        private void PublishSuccess(IFullContext context)
        {
            Session.PublishMessage(context, MessageType.Info, "TeamcenterSuccess",
                "Command - SaveProjectArchiveToTeamcenter",
                Message.Format("Teamcenter check-in completed successfully."),
                Message.Format("Teamcenter check-in completed successfully."));
        }

        /// <summary>
        /// Every error message is published under the TeamcenterError key with the same source
        /// label; only the message and detail vary.
        /// </summary>
        private void PublishError(string message, string detailedMessage, IFullContext context)
        {
            Session.PublishMessage(context, MessageType.Error, "TeamcenterError",
                "Command - SaveProjectArchiveToTeamcenter",
                message,
                detailedMessage);
        }

        /// <summary>
        /// Throws the exception when no error handler is attached; otherwise it hands the exception
        /// to the handler and returns, so callers go on to their own return statements.
        /// </summary>
        private void ReportError(Exception exception)
        {
            if (this.ErrorHandler == null)
            {
                throw exception;
            }
            this.ErrorHandler(this, new System.IO.ErrorEventArgs(exception));
        }

        /// <summary>
        /// Wraps the text in a new exception so that string errors and real exceptions follow the
        /// same path through ErrorHandler.
        /// </summary>
        private void ReportError(string ErrorMessage)
        {
            ReportError(new Exception(ErrorMessage));
        }
    }
}
