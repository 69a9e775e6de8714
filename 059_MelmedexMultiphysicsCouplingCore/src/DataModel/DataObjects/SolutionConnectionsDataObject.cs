using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.Providers.Objects.Interfaces;
using Melmedex.MultiphysicsCoupling.Core.Queries;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.MultiphysicsCoupling.Wrappers;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Events;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    /// <summary>
    /// Connections data object for the solution component.
    /// </summary>
    [DataEntity("SolutionConnectionsDataObject", Usage = SpecUsage.ReadWrite, Exposure = ExposureLevel.Developer)]
    [DataEntityMethod("Stop", typeof(BackgroundTaskStop))]
    [DataEntityMethod("Reconnect", typeof(BackgroundTaskReconnect))]
    [DataEntityMethod("GetStatus", typeof(BackgroundTaskGetStatusQuery))]
    public class SolutionConnectionsDataObject : CouplingConnectionsDataObject, IShutdownCodeProvider
    {
        #region Fields
        private DataReference couplingServiceInputFile;

        /// <summary>
        /// This is the default query that is invoked when requesting
        /// the solution monitor from the component's context menu.
        /// </summary>
        [Spec(Access = SpecAccess.Public, Exposure = ExposureLevel.Developer)]
        [SuppressMessage(
            "StyleCop.CSharp.OrderingRules",
            "SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter",
            Justification = "This follows the Spec naming conventions.")]
        public string StandaloneStatusQuery = "MultiphysicsCoupling.BackgroundTaskGetStatus";
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SolutionConnectionsDataObject"/> class.
        /// </summary>
        /// <param name="name">The name to use for this object.</param>
        /// <param name="container">The container where this object is being added.</param>
        public SolutionConnectionsDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the FinalSCLFile.
        /// </summary>
        [Spec(Default = "", Usage = SpecUsage.ReadOnly)]
        public string FinalSCLFile { get; set; }

        /// <summary>
        /// Gets or sets the FinalSCRFile.
        /// </summary>
        [Spec(Default = "", Usage = SpecUsage.ReadOnly)]
        public string FinalSCRFile { get; set; }

        /// <summary>
        /// Gets or sets a setup provider data reference.
        /// </summary>
        [Spec(Default = null, Usage = SpecUsage.ReadWrite)]
        public DataReference SetupProvider { get; set; }

        /// <summary>
        /// Gets or sets the current shutdown code.
        /// </summary>
        [Spec(Default = -1, Usage = SpecUsage.ReadOnly)]
        public int ShutdownCode { get; set; }

        /// <summary>
        /// Gets or sets the system coupling error message.
        /// </summary>
        [Spec(Default = "", Usage = SpecUsage.ReadOnly)]
        public string SystemCouplingErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the map of unique names to shared
        /// display names for transfers and participants.
        /// </summary>
        [Spec(Usage = SpecUsage.ReadOnly)]
        public Dictionary<string, string> NameDisplayNameMap
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the file used for a coupling run.
        /// </summary>
        public DataReference CouplingServiceInputFile
        {
            get
            {
                return this.couplingServiceInputFile;
            }

            set
            {
                this.couplingServiceInputFile = value;
            }
        }
        #endregion

        #region Methods (internal)
        /// <summary>
        /// Determines if restart files are available for all coupled clients.
        /// </summary>
        /// <param name="coupledClientContainers">The coupled clients.</param>
        /// <returns>A value indicating whether restart is available for all clients.</returns>
        internal static bool IsRestartAvailable(IEnumerable<DataContainerReference> coupledClientContainers)
        {
            // An empty client list returns true, and the loop stops at the first client without
            // restart data.
            Output<bool> result = null;
            foreach (DataContainerReference container in coupledClientContainers)
            {
                result = new Output<bool>();
                ArgumentDictionary arguments = new ArgumentDictionary() { { "Container", container }, { "RestartAvailable", result } };
                CurrentContext.AsCommandContext.InvokeMethodAndWait(container, "IsRestartAvailable", arguments);
                if (!result.Get())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Validates that coupled clients are not updating via RSM.
        /// </summary>
        /// <param name="coupledClientContainers">A container of coupled clients.</param>
        internal static void ValidateClientsAreNotUpdatingViaRsm(ReadOnlyCollection<DataContainerReference> coupledClientContainers)
        {
            List<DataContainerReference> updatingContainers = new List<DataContainerReference>();
            foreach (DataContainerReference container in coupledClientContainers)
            {
                var willBeUpdatedViaRsm = new Output<bool>();
                var willBeUpdatedViaRsmArgs = new ArgumentDictionary() { { "Container", container }, { "CheckingForSystemCoupling", true }, { "WillBeUpdatedViaRsm", willBeUpdatedViaRsm } };
                CurrentContext.AsQueryContext.InvokeMethodAndWait(container, "WillBeUpdatedViaRsmQuery", willBeUpdatedViaRsmArgs);
                if (willBeUpdatedViaRsm.Get() == true)
                {
                    updatingContainers.Add(container);
                }
            }

            if (updatingContainers.Count > 0)
            {
                // The message lists every client that will update via RSM, not only the first one,
                // so all of them can be fixed in one pass.
                StringBuilder builder = new StringBuilder(Message.Format("Update of the Coupling component failed due the following components which are configured to update via RSM:"));
                foreach (DataContainerReference container in updatingContainers)
                {
                    builder.Append("\n");
                    DataReference system = Addin.GetFirstSystemForContainer(container);
                    DataReference component = Addin.GetFirstComponentForContainer(container);
                    if (!ReferenceEquals(system, null) && !ReferenceEquals(component, null))
                    {
                        string systemDisplayText = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, system, "DisplayText");
                        string componentDisplayText = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, component, "DisplayText");
                        builder.Append(Message.Format("component {0} in system {1}", componentDisplayText, systemDisplayText));
                    }
                    else
                    {
                        builder.Append(container.Name);
                    }
                }

                throw new AddinUserException(builder.ToString());
            }
        }

        /// <summary>
        /// Performs additional actions on connections before a component is deleted.
        /// </summary>
        internal override void PrepareForContainerDelete()
        {
            // Delete the coupling file that we registered if it's not null.
            this.UnregisterCouplingFile();

            if (!ReferenceEquals(this.InputConnections, null))
            {
                ContainerInputConnections inputConnections = CurrentContext.AsWriteContext.Project.Bind<ContainerInputConnections>(this.InputConnections);
                this.RemoveInputConnections(inputConnections.BuildConnectionSet(), false);
            }
        }

        /// <summary>
        /// Refreshes this object.
        /// </summary>
        /// <param name="context">Reference to the calling context.</param>
        /// <param name="modifiedUpstreamContainers">A container of upstream components from which this component takes input and was modified in the last pass.</param>
        internal void Refresh(IFullContext context, SourceContainerDictionary modifiedUpstreamContainers)
        {
            bool hasModificationsToSet = false;

            ContainerInputConnections containerInputConnections = context.Project.Bind<ContainerInputConnections>(this.InputConnections);
            HashSet<ContainerInputConnection> inputSet = containerInputConnections.BuildConnectionSet();
            foreach (var input in inputSet)
            {
                if (modifiedUpstreamContainers.ContainsKey(input.DataTransferType) && modifiedUpstreamContainers[input.DataTransferType].Contains(input.UpstreamProviderDataContainer))
                {
                    TransferDataHelper.RetrieveData(context, input.UpstreamProviderDataEntity, input.ConnectionIdentifier);
                    // If several modified inputs match, the last one matched wins as the setup
                    // provider.
                    this.SetupProvider = input.UpstreamProviderDataEntity;
                    hasModificationsToSet = true;

                    string noUI = Environment.GetEnvironmentVariable("WB_SYSTEMCOUPLING_NO_UI", EnvironmentVariableTarget.User);
                    // Same switch as in WriteSCIFile: only a value of exactly 1 takes the transfer
                    // file as the coupling input file. A non-integer value throws FormatException.
                    if (!string.IsNullOrEmpty(noUI) && int.Parse(noUI, CultureInfo.InvariantCulture) == 1)
                    {
                        DataReference dataRef = TransferDataHelper.RetrieveData(context, input.UpstreamProviderDataEntity, input.ConnectionIdentifier);
                        if (dataRef != null)
                        {
                            // TryBind may return null, and transferData is then dereferenced
                            // without a check.
                            var transferData = context.Project.TryBind<CouplingSetupTransferData>(dataRef);
                            this.CouplingServiceInputFile = transferData.TransferFile;
                        }
                    }

                    // If this coupling component updates before any of the upstream participants produce any results then
                    // Its default log files will be empty. This can be problematic as System Coupling expects
                    // non-empty log files and crashes if they are empty.
                    // To avoid this we cache the contents of the initial log files we receive and use the cached versions
                    // if we don't receive any results directly from the upstream participant.
                    UpdateDefaultLogEntities(context, this.SetupProvider.Container);
                }
            }

            this.RefreshClientContainers(context);

            // SetupProvider is signalled modified only once, after all inputs and client
            // refreshes, and only if some input matched.
            if (hasModificationsToSet)
            {
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    base.SignalModified("SetupProvider");
                }
            }
        }

        /// <summary>
        /// Updates the default log entities by synchronizing any removals
        /// with the state of the current clients.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="setup">The currently connected setup container.</param>
        internal void UpdateDefaultLogEntities(IFullContext context, DataContainerReference setup)
        {
            DataReferenceSet participants = GetParticipantsQueryInvoker.InvokeAndWait(context, setup);

            IEnumerable<SolutionInformationEntity> solutionInformationEntities = this.Container.GetDataObjectsByType<SolutionInformationEntity>();

            // create/update any new/renamed participants
            foreach (DataReference dataRef in participants)
            {
                SolutionInformationEntity solutionInformation = null;

                foreach (SolutionInformationEntity candidate in solutionInformationEntities)
                {
                    // Entities are matched to participants by reference equality, so each live
                    // participant maps to at most one entity.
                    if (candidate.Participant != null && candidate.Participant.IsAlive && candidate.Participant == dataRef)
                    {
                        solutionInformation = candidate;
                        break;
                    }
                }

                if (solutionInformation == null)
                {
                    SystemCouplingParticipant participant = context.Project.TryBind<SystemCouplingParticipant>(dataRef);
                    // Only co-simulation participants get a log entity; static data participants
                    // are skipped here and removed in the next loop.
                    if (participant is SystemCouplingCoSimulationParticipant)
                    {
                        using (context.ContainerWriteLock(this.Container.ContainerReference))
                        {
                            var newSolutionInformation = new SolutionInformationEntity(participant.InternalName, this.Container);
                            newSolutionInformation.DisplayText = participant.DisplayText;
                            newSolutionInformation.Participant = dataRef;
                        }
                    }
                }
            }

            // delete any deleted participants or non-participants that are not default
            foreach (SolutionInformationEntity solutionInformation in solutionInformationEntities)
            {
                SystemCouplingParticipant participant = null;
                if (solutionInformation.Participant != null && solutionInformation.Participant.IsAlive)
                {
                    participant = context.Project.TryBind<SystemCouplingParticipant>(solutionInformation.Participant);
                }

                // An entity is removed when its participant is gone or is static data, or when it
                // has no participant and is not the default entity; the default entity always
                // survives.
                if ((solutionInformation.Participant != null && (!solutionInformation.Participant.IsAlive || participant is SystemCouplingStaticDataParticipant)) ||
                    (solutionInformation.Participant == null && !solutionInformation.IsDefault))
                {
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        solutionInformation.Dispose();
                        this.Container.DeleteDataObject(solutionInformation);
                    }
                }
            }
        }

        /// <summary>
        /// Changes variable names to use names associated through
        /// the sX:nameY designation.
        /// The sX mapping is obtained from the upstream setup container.
        /// </summary>
        /// <param name="context">The current context.</param>
        internal void UpdateChartVariableNames(IProtectedContext context)
        {
            // The previous names are copied before the map is updated, so display text can be
            // rewritten from old names to new ones. This assumes NameDisplayNameMap is not null.
            Dictionary<string, string> previousNames = new Dictionary<string, string>(NameDisplayNameMap);
            DataContainerReference setup = CommandUtilities.GetOtherCouplingContainer(Container.ContainerReference, "Setup");
            DataObjectContainer setupContainer = (DataObjectContainer)context.Project.GetContainerObject(setup, SCConstants.MagicKey);
            foreach (DataTransferEntity dataTransfer in setupContainer.GetDataObjectsByType<DataTransferEntity>())
            {
                if (NameDisplayNameMap.ContainsKey(dataTransfer.Name))
                {
                    NameDisplayNameMap[dataTransfer.Name] = dataTransfer.DisplayText;
                }
                else
                {
                    NameDisplayNameMap.Add(dataTransfer.Name, dataTransfer.DisplayText);
                }
            }

            foreach (ChartVariableEntity chartVariable in Container.GetDataObjectsByType<ChartVariableEntity>())
            {
                string longestPrefixMatch = string.Empty;
                foreach (KeyValuePair<string, string> item in previousNames)
                {
                    // The longest matching key wins, so a transfer name that prefixes another does
                    // not take over its variables. For example, with keys "s1" and "s1:name2",
                    // "s1:name2:RMS" matches "s1:name2".
                    if (chartVariable.Name.StartsWith(item.Key, StringComparison.Ordinal) && longestPrefixMatch.Length < item.Key.Length)
                    {
                        longestPrefixMatch = item.Key;
                    }
                }

                // Keys added by this update are not in previousNames, so new transfers change no
                // chart variable until the next update.
                if (!string.IsNullOrEmpty(longestPrefixMatch))
                {
                    string currentDisplayText = chartVariable.DisplayText;
                    // Every occurrence of the old display text inside the variable text is
                    // replaced, not just the prefix.
                    string newDisplayText = chartVariable.DisplayText.Replace(previousNames[longestPrefixMatch], NameDisplayNameMap[longestPrefixMatch]);

                    if (currentDisplayText != newDisplayText)
                    {
                        chartVariable.DisplayText = chartVariable.DisplayText.Replace(previousNames[longestPrefixMatch], NameDisplayNameMap[longestPrefixMatch]);
                        // The command is sent only when the text really changed, which avoids
                        // redundant UI updates.
                        SetEntityDisplayTextCommand.InvokeAndWait(context, chartVariable.ChartVariable, chartVariable.DisplayText);
                    }
                }
            }
        }

        /// <summary>
        /// Updates this object.
        /// </summary>
        /// <param name="context">Reference to the calling context.</param>
        /// <param name="updateOptions">The update options.</param>
        internal void Update(IFullContext context, UpdateOptions updateOptions)
        {
            ReadOnlyCollection<DataContainerReference> coupledClientContainers = GetCoupledClientContainersQuery.InvokeAndWait(context, this.Container.ContainerReference);

            // Both validations throw AddinUserException before any file is touched, so a rejected
            // update leaves the previous results in place.
            ValidateClientsAreNotEditRequired(coupledClientContainers);
            ValidateClientsAreNotUpdatingViaRsm(coupledClientContainers);

            // The final file names point at the scratch copies until the run ends; the finally
            // block then repoints the handler at the final paths.
            FinalSCRFile = FilesHandler.ScratchSCRFileName;
            FinalSCLFile = FilesHandler.ScratchSCLFileName;

            CouplingSolutionComponent solutionComponent = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(Container.ContainerReference);
            FilesHandler handler = solutionComponent.FilesHandler;
            // Files must be prepared before the input file is written into the component
            // directory.
            handler.ManageFilesForUpdate();

            WriteSCIFile();

            // Clients are invalidated before the try block, but CleanupCoupledClients runs only in
            // finally, so an exception between here and the try would skip client cleanup.
            this.InvalidateCoupledClients(coupledClientContainers);

            try
            {
                // Chart variable names are translated to meaningful names using the
                // actual upstream participant display names. This must be done before
                // preparing plots and logs for update, as we need to know if this is
                // the first time that variables are added to the chart.
                if (Addin.ShowCharts(this.Container.ContainerReference))
                {
                    this.UpdateChartVariableNames(context);
                }

                // Plots and logs must be reset after the chart variable names are translated; the
                // translation needs to see the variables as they were.
                this.ResetPlotsAndLogs(context);

                // The component is locked while its solution handler is swapped, because other
                // code reads this handler concurrently.
                lock (solutionComponent)
                {
                    solutionComponent.SolutionHandler = new SolutionHandler(context, Container, handler);
                }

                // Disposing the handler ends progress tracking for this run, while the reference
                // itself is cleared in finally.
                using (solutionComponent.SolutionHandler)
                {
                    this.RunsolutionAndWait(context, coupledClientContainers, this.GetRestartFile(context), solutionComponent.SolutionHandler.ProgressHandler, updateOptions);
                }
            }
            finally
            {
                // Each step in finally is wrapped on its own so that one failure is published as a
                // warning without skipping the later steps or hiding the original exception.
                this.CleanupCoupledClients(coupledClientContainers);

                // Delete solution handler, hence deleting PCP and ProgressMonitor objects.
                // Reason for doing here is PCP needs to use LocalClientId of Connected Client container at the time of SC crashes.
                // If solution handler is deleted when container is deleted, Connected Client Container is deleted first and hence, the access to the same fails.
                // For this reason we do cleanup solution handler here in workbench and also if container is deleted.
                lock (solutionComponent)
                {
                    solutionComponent.SolutionHandler = null;
                }

                try
                {
                    handler.ResultFile.Path = handler.SCRFilePath;
                }
                catch (Exception e)
                {
                    ErrorHelper.PublishWarningMessage("SC Results file path change failed in SolutionConnectionsDataObject.Update: " + e.Message);
                }

                try
                {
                    handler.InformationFile.FilePath = handler.SCLFilePath;
                }
                catch (Exception e)
                {
                    ErrorHelper.PublishWarningMessage("SC Log file path change failed in SolutionConnectionsDataObject.Update" + e.Message);
                }

                try
                {
                    // Updating analysis settings.
                    UpdateAnalysisSettings(context, handler);
                }
                catch (Exception e)
                {
                    ErrorHelper.PublishWarningMessage("UpdateAnalysisSettings failed in SolutionConnectionsDataObject.Update: " + e.Message);
                }

                try
                {
                    // fix log paths to place log files in solution.wbpj dir
                    this.RefreshAllLogFiles(context);
                }
                catch (Exception e)
                {
                    ErrorHelper.PublishWarningMessage("RefreshAllLogFiles failed in SolutionConnectionsDataObject.Update: " + e.Message);
                }

                try
                {
                    if (Addin.ShowCharts(this.Container.ContainerReference))
                    {
                        this.RefreshCharts(context);
                    }
                }
                catch (Exception e)
                {
                    ErrorHelper.PublishWarningMessage("RefreshCharts failed in SolutionConnectionsDataObject.Update: " + e.Message);
                }

                try
                {
                    // Close the scr results file, to make it editable.
                    handler.ResultFile.CloseResultFile();
                }
                catch (Exception e)
                {
                    ErrorHelper.PublishWarningMessage("Unable to close SC Results file in SolutionConnectionsDataObject.Update" + e.Message);
                }
            }
        }

        /// <summary>
        /// Ensures that none of the coupled clients require edit and thus cannot be updated.
        /// </summary>
        /// <param name="coupledClientContainers">A container of coupled clients.</param>
        internal void ValidateClientsAreNotEditRequired(ReadOnlyCollection<DataContainerReference> coupledClientContainers)
        {
            List<DataContainerReference> editRequiredContainers = new List<DataContainerReference>();
            foreach (DataContainerReference container in coupledClientContainers)
            {
                State state = Addin.GetComponentState(container);
                if (state == State.EditRequired)
                {
                    editRequiredContainers.Add(container);
                }
            }

            // The setup is checked, and its analysis settings validated, only when no client needs
            // edit; otherwise only client names are reported.
            if (editRequiredContainers.Count == 0)
            {
                // connected solution data container is present in user project, used to removed any dependency from upstream connected container.
                DataContainerReference currentSetup = CommandUtilities.GetOtherCouplingContainer(Container.ContainerReference, "Setup");

                DataReference analysisSettingsDataRef = GetAnalysisSettings.InvokeAndWait(CurrentContext.AsQueryContext, currentSetup);
                using (CurrentContext.AsCommandContext.ContainerReadLock(analysisSettingsDataRef.Container))
                {
                    // TryBind may return null, and the result is used without a check.
                    AnalysisSettingsEntity analysisSettingsData = CurrentContext.AsCommandContext.Project.TryBind<AnalysisSettingsEntity>(analysisSettingsDataRef);
                    SCRulesManager.GetInstance().Validate(analysisSettingsData.GetDataReference());
                }

                State setupState = Addin.GetComponentState(currentSetup);
                if (setupState == State.EditRequired)
                {
                    editRequiredContainers.Add(currentSetup);
                }
            }

            if (editRequiredContainers.Count != 0)
            {
                // Each blocking component is listed on its own line, by display text when its
                // system and component are found, or else by container name.
                StringBuilder builder = new StringBuilder(Message.Format("Update of the Coupling component failed due the following components which require user input:"));
                foreach (DataContainerReference container in editRequiredContainers)
                {
                    builder.Append("\n");
                    DataReference system = Addin.GetFirstSystemForContainer(container);
                    DataReference component = Addin.GetFirstComponentForContainer(container);
                    if (system != null && component != null)
                    {
                        string systemDisplayText = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, system, "DisplayText");
                        string componentDisplayText = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, component, "DisplayText");
                        builder.Append(Message.Format("component {0} in system {1}", componentDisplayText, systemDisplayText));
                    }
                    else
                    {
                        builder.Append(container.Name);
                    }
                }

                throw new AddinUserException(builder.ToString());
            }
        }

        /// <summary>
        /// Resets any clients currently connected to this object.
        /// </summary>
        /// <param name="context">Reference to the calling context.</param>
        internal void ResetClientContainers(IFullContext context)
        {
            this.ExecuteClientContainerCommand(context, "Reset");
        }

        /// <summary>
        /// Refreshes the clients connected to this object.
        /// </summary>
        /// <param name="context">Reference to the calling context.</param>
        internal void RefreshClientContainers(IFullContext context)
        {
            this.ExecuteClientContainerCommand(context, "Refresh");
        }

        /// <summary>
        /// Cleans any clients currently connected to this object.
        /// </summary>
        /// <param name="context">Reference to the calling context.</param>
        internal void CleanClientContainers(IFullContext context)
        {
            this.ExecuteClientContainerCommand(context, "Clean");
        }

        /// <summary>
        /// Cleans the containing component
        /// via a Clean command.
        /// </summary>
        /// <param name="context">The current context.</param>
        internal void Clean(IFullContext context)
        {
            // We only want to do this for chart variables that are registered.
            foreach (ConvergenceChartEntity chart in Container.GetDataObjectsByType<ConvergenceChartEntity>())
            {
                if (chart.Variables != null)
                {
                    foreach (DataReference variableRef in chart.Variables)
                    {
                        ChartVariableEntity variable = context.Project.TryBind<ChartVariableEntity>(variableRef);
                        variable.Reset(context);
                    }

                    SCRulesManager.GetInstance().Validate(chart.GetDataReference());
                }
            }

            // -1 means no shutdown has been recorded.
            this.ShutdownCode = -1;

            this.UnregisterCouplingFile();

            CouplingSolutionComponent solutionComponent = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(Container.ContainerReference);
            solutionComponent.FilesHandler.ManageFilesForClean();

            // The final file names are set to null here, although their spec default is an empty
            // string.
            this.FinalSCLFile = null;
            this.FinalSCRFile = null;
            solutionComponent.FilesHandler.InformationFile.FilePath = null;

            DataContainerReference currentSetup = CommandUtilities.GetOtherCouplingContainer(Container.ContainerReference, "Setup");

            // reset disable solution update property setting to false.
            DataReference analysisSettingsDataRef = GetAnalysisSettings.InvokeAndWait(CurrentContext.AsQueryContext, currentSetup);
            using (CurrentContext.AsCommandContext.ContainerReadLock(analysisSettingsDataRef.Container))
            {
                AnalysisSettingsEntity analysisSettingsData = CurrentContext.AsCommandContext.Project.TryBind<AnalysisSettingsEntity>(analysisSettingsDataRef);
                // Each property is written only when it differs, to avoid raising change signals
                // without need.
                if (analysisSettingsData.DisableSolutionUpdate)
                {
                    analysisSettingsData.DisableSolutionUpdate = false;
                }

                // reset Analysis setting restart step property setting to LastAutomatic.
                if (analysisSettingsData.RestartStep != (int)InternalUtilities.RestartStepOption.LastAutomatic)
                {
                    analysisSettingsData.RestartStep = (int)InternalUtilities.RestartStepOption.LastAutomatic;
                }

                // The restart time goes back to the start time, so the next run starts from the
                // beginning.
                if (analysisSettingsData.RestartTime != analysisSettingsData.StartTime)
                {
                    analysisSettingsData.RestartTime = analysisSettingsData.StartTime;
                }

                SCRulesManager.GetInstance().Validate(analysisSettingsData.GetDataReference());
            }

            DataReference transientDataOutputControlsDataRef = GetIntermediateRestartDataOutputControls.InvokeAndWait(CurrentContext.AsQueryContext, currentSetup);
            using (CurrentContext.AsCommandContext.ContainerReadLock(transientDataOutputControlsDataRef.Container))
            {
                IntermediateResultFilesOutputControls resultControl = CurrentContext.AsCommandContext.Project.TryBind<IntermediateResultFilesOutputControls>(transientDataOutputControlsDataRef);
                SCRulesManager.GetInstance().Validate(resultControl.GetDataReference());
            }

            // Default and non-default entities are both reset and have their paths cleared; the
            // default entity also rebinds and resets the shared information model.
            foreach (SolutionInformationEntity solutionEntity in Container.GetDataObjectsByType<SolutionInformationEntity>())
            {
                if (!solutionEntity.IsDefault)
                {
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        solutionEntity.Reset();
                        solutionEntity.FilePath = string.Empty;
                    }
                }
                else
                {
                    // reset also handles clearing file locks and locks have already been released
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        solutionEntity.Reset();
                        solutionEntity.FilePath = string.Empty;

                        SolutionInformationModel solutionInformationModel = SolutionInformationModel.GetInstance(this.Container.ContainerReference);
                        solutionInformationModel.SolutionInformation = solutionEntity;
                        solutionInformationModel.Reset();
                    }
                }
            }
        }

        /// <summary>
        /// Resets a connected container.
        /// </summary>
        /// <param name="context">The current context.</param>
        internal void Reset(IFullContext context)
        {
            // Reset is Clean plus a client reset, then removal of non-default log entities and of
            // every convergence chart, including the default one.
            this.Clean(context);
            this.ResetClientContainers(context);

            foreach (SolutionInformationEntity solutionEntity in Container.GetDataObjectsByType<SolutionInformationEntity>())
            {
                if (!solutionEntity.IsDefault)
                {
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        solutionEntity.Dispose();
                        this.Container.DeleteDataObject(solutionEntity);
                    }
                }
            }

            // Delete all user created convergence charts
            foreach (ConvergenceChartEntity chart in Container.GetDataObjectsByType<ConvergenceChartEntity>())
            {
                // Deleting charts while enumerating is safe only because GetDataObjectsByType
                // returns a read-only collection, which is taken as a snapshot.
                DeleteConvergenceChartInvoker.InvokeAndWait(context, chart.GetDataReference());
            }
        }

        /// <summary>
        /// Invalidates the coupled clients as being up-to-date.
        /// </summary>
        /// <param name="coupledClientContainers">A container of coupled clients.</param>
        internal void InvalidateCoupledClients(IEnumerable<DataContainerReference> coupledClientContainers)
        {
            foreach (DataContainerReference client in coupledClientContainers)
            {
                ArgumentDictionary arguments = new ArgumentDictionary() { { "Container", client } };
                CurrentContext.AsCommandContext.InvokeMethodAndWait(client, "InvalidateCoupledUpdate", arguments);
            }
        }

        /// <summary>
        /// Puts the coupled client back into an unsolved state.
        /// </summary>
        /// <param name="coupledClientContainers">A container of coupled clients.</param>
        internal void CleanupCoupledClients(IEnumerable<DataContainerReference> coupledClientContainers)
        {
            foreach (DataContainerReference client in coupledClientContainers)
            {
                ArgumentDictionary arguments = new ArgumentDictionary() { { "Container", client } };
                try
                {
                    // A participant without this method is skipped, so the other clients are still
                    // cleaned up.
                    CurrentContext.AsCommandContext.InvokeMethodAndWait(client, "CleanupAfterUpdateWithCoupling", arguments);
                }
                catch (MissingMethodException)
                {
                    // Older versions of the Participant don't have this method. We can just ignore it.
                    // There's nothing we can do about a missing method.
                }
            }
        }

        /// <summary>
        /// Resets the solution component back to a pristine state if
        /// any other containers that are part of this coupling connection
        /// are deleted.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="eventArguments">The event arguments.</param>
        internal void OnComponentsDelete(object sender, ComponentsDeleteEventArgs eventArguments)
        {
            if (eventArguments.ActionState == ActionState.Executing)
            {
                using (var queryContext = CurrentContext.Use(eventArguments.Context))
                {
                    foreach (DataContainerReference container in eventArguments.Containers)
                    {
                        // Only the deletion of this component's own container, when it has become
                        // NotAvailable, triggers invalidation and connection removal.
                        if (container == Container.ContainerReference &&
                            Addin.GetComponentState(container) == State.NotAvailable)
                        {
                            ReadOnlyCollection<DataContainerReference> coupledClientContainers = GetCoupledClientContainersQuery.InvokeAndWait(CurrentContext.AsQueryContext, container);
                            this.InvalidateCoupledClients(coupledClientContainers);
                            this.RemoveAllCouplingConnections();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds input connections.
        /// </summary>
        /// <param name="connectionsToAdd">The set of connections to add.</param>
        protected override void AddInputConnections(Set<ContainerInputConnection> connectionsToAdd)
        {
            base.AddInputConnections(connectionsToAdd);
            // The coupling connections come from the first connection only; a single input is
            // expected.
            ContainerInputConnection firstConnection = connectionsToAdd.TryFirst<ContainerInputConnection>();
            ParticipantConnectionsDataObject firstParticipantConnections = CommandUtilities.GetParticipantConnectionsDataObject(firstConnection);

            foreach (DataContainerReference upstreamClient in firstParticipantConnections.GetCoupledClientUpstreamContainerReferences())
            {
                this.AddCouplingConnection(Container.ContainerReference, upstreamClient);
            }
        }

        /// <summary>
        /// Removes input connections.
        /// </summary>
        /// <param name="connectionsToRemove">The set of connections to remove.</param>
        /// <param name="upstreamContainerShouldDeleteCouplingConnection">A value indicating whether the upstream container should remove connections created by this coupling container.</param>
        protected override void RemoveInputConnections(Set<ContainerInputConnection> connectionsToRemove, bool upstreamContainerShouldDeleteCouplingConnection)
        {
            // The upstream container is always told not to delete its coupling connections,
            // whatever flag the caller passed.
            base.RemoveInputConnections(connectionsToRemove, false);

            ContainerInputConnection firstConnection = connectionsToRemove.TryFirst<ContainerInputConnection>();
            // An empty set has no first connection, so nothing further is removed.
            if (firstConnection != null)
            {
                ParticipantConnectionsDataObject firstParticipantConnections = CommandUtilities.GetParticipantConnectionsDataObject(firstConnection);

                foreach (DataContainerReference upstreamClient in firstParticipantConnections.GetCoupledClientUpstreamContainerReferences())
                {
                    this.RemoveCouplingConnection(Container.ContainerReference, upstreamClient, false);
                }
            }
        }
        #endregion

        #region Methods (private)
        /// <summary>
        /// Update the analysis settings data entity in the Setup component.
        /// </summary>
        /// <param name="context">Reference to the calling context.</param>
        /// <param name="fileHandler">The file handler object.</param>
        [SuppressMessage(
            "StyleCop.CSharp.DocumentationRules",
            "SA1650:ElementDocumentationMustBeSpelledCorrectly",
            Justification = "The member is receiving an XML document.")]
        private void UpdateAnalysisSettings(IFullContext context, FilesHandler fileHandler)
        {
            // connected solution data container is present in user project, used to removed any dependency from upstream connected container.
            DataContainerReference currentSetup = CommandUtilities.GetOtherCouplingContainer(Container.ContainerReference, "Setup");

            // Shutdown codes 1 and 2 are treated as a failed update when restart points are
            // populated; -1, the reset value, and any other code count as not failed.
            bool updateFailed = ShutdownCode == 1 || ShutdownCode == 2;
            InternalUtilities.PopulateRestartPoints(context, fileHandler, currentSetup, updateFailed);
        }

        /// <summary>
        /// Gets the restart file if it is provided.
        /// </summary>
        /// <param name="context">Reference to the calling context.</param>
        /// <returns>A string containing the path to the restart file.</returns>
        private string GetRestartFile(IFullContext context)
        {
            string restartStepFileName = string.Empty;
            DataContainerReference setup = CommandUtilities.GetOtherCouplingContainer(Container.ContainerReference, "Setup");
            DataObjectContainer setupContainer = context.Project.GetContainerObject(setup, SCConstants.MagicKey) as DataObjectContainer;
            if (setupContainer != null)
            {
                AnalysisSettingsEntity analysisSetting = setupContainer.GetDataObjectsByType<AnalysisSettingsEntity>().TryFirst();
                if (analysisSetting != null)
                {
                    using (context.ContainerReadLock(setup))
                    {
                        Tuple<int, string> restartStep = InternalUtilities.GetRestartStep(analysisSetting);
                        restartStepFileName = restartStep.Item2;
                    }
                }
            }

            if (!string.IsNullOrEmpty(restartStepFileName))
            {
                CouplingSolutionComponent solutionComponent = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(Container.ContainerReference);
                // The restart file name is resolved against the component directory; an empty name
                // stays empty and means no restart.
                restartStepFileName = Path.Combine(solutionComponent.FilesHandler.AddinDirectory, restartStepFileName);
            }

            return restartStepFileName;
        }

        /// <summary>
        /// Sets the file used for the coupling run.
        /// </summary>
        /// <param name="filePath">The path to the file.</param>
        private void SetCouplingServiceInputFile(string filePath)
        {
            // First we need to delete any old file here since we don't use a fixed file path.
            this.UnregisterCouplingFile();

            // Let's register this as a file in WB,
            DataReference type = GetFileTypeQuery.InvokeAndWait(CurrentContext.AsWriteContext, "SCIFileType");
            this.couplingServiceInputFile = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, filePath, null, type);
            AssociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.couplingServiceInputFile, this.Container.ContainerReference);
        }

        /// <summary>
        /// Unregisters the coupling file used.
        /// </summary>
        private void UnregisterCouplingFile()
        {
            // When the field is empty, for example after a reload, the first file associated with
            // this container is taken as the coupling file; with no associated files nothing is
            // unregistered.
            if (ReferenceEquals(this.couplingServiceInputFile, null))
            {
                // lets find a file associated with this container
                DataReferenceSet dataRefs = GetFilesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, this.Container.ContainerReference);
                if (dataRefs.Count > 0)
                {
                    // this is the coupling file
                    this.couplingServiceInputFile = dataRefs[0];
                }
            }

            if (!ReferenceEquals(this.couplingServiceInputFile, null))
            {
                long count = 0;
                using (CurrentContext.AsQueryContext.ContainerReadLock(this.couplingServiceInputFile.Container))
                {
                    // The file reference can be held more than once, so it is unregistered once
                    // per counted reference; the count is read under a read lock before
                    // disassociating, because disassociation may itself change the count.
                    count = (long)this.couplingServiceInputFile.GetReferenceCount(CurrentContext.AsQueryContext.Project);
                }

                DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.couplingServiceInputFile, this.Container.ContainerReference);
                // With a count of zero the loop body never runs, and the reference is still
                // cleared below.
                for (int i = 0; i < count; ++i)
                {
                    UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.couplingServiceInputFile, false, false);
                }

                this.couplingServiceInputFile = null;
            }
        }

        /// <summary>
        /// Removes all currently connected upstream containers from this component.
        /// System Coupling does not allow more than one input and in the case where
        /// a user adds a connection to an existing system they need a way to remove
        /// all old connections with one easily accessible click.
        /// </summary>
        private void RemoveAllCouplingConnections()
        {
            if (!ReferenceEquals(this.InputConnections, null))
            {
                ContainerInputConnections inputConnections = CurrentContext.AsWriteContext.Project.Bind<ContainerInputConnections>(this.InputConnections);
                foreach (ContainerInputConnection connection in inputConnections.BuildConnectionSet())
                {
                    ParticipantConnectionsDataObject participantConnections = CommandUtilities.GetParticipantConnectionsDataObject(connection);
                    foreach (DataContainerReference upstreamClient in participantConnections.GetCoupledClientUpstreamContainerReferences())
                    {
                        this.RemoveCouplingConnection(Container.ContainerReference, upstreamClient, false);
                    }
                }
            }
        }

        /// <summary>
        /// Resets plots and logs to a fresh state before a run.
        /// The default chart will also be updated and all variables
        /// set by the user will be removed and reset accordingly.
        /// </summary>
        /// <param name="context">The current context.</param>
        private void ResetPlotsAndLogs(IFullContext context)
        {
            CouplingSolutionComponent solutionComponent = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(Container.ContainerReference);
            FilesHandler filesHandler = solutionComponent.FilesHandler;

            // We need to make sure that we avoid associating the solution
            // information file to any participant before it has been reset.
            SolutionInformationEntity newDefaultInformation = null;
            // Every entity is reset under one write lock before the default is picked, so no
            // participant is tied to a stale information file.
            IEnumerable<SolutionInformationEntity> solutionEntities = this.Container.GetDataObjectsByType<SolutionInformationEntity>();
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                bool resetInformationModel = true;
                SolutionInformationModel solutionInformationModel = SolutionInformationModel.GetInstance(this.Container.ContainerReference);
                foreach (SolutionInformationEntity dataEntity in solutionEntities)
                {
                    dataEntity.Reset();

                    // Only entities with a live participant lose their path here; default and
                    // orphaned entities keep theirs for RefreshAllLogFiles.
                    if (dataEntity.Participant?.IsAlive == true)
                    {
                        dataEntity.FilePath = string.Empty;
                    }

                    // If the model already points at one of these entities, it keeps that entity;
                    // otherwise it is repointed at the default entity.
                    if (ReferenceEquals(dataEntity, solutionInformationModel.SolutionInformation))
                    {
                        resetInformationModel = false;
                    }

                    if (dataEntity.IsDefault)
                    {
                        newDefaultInformation = dataEntity;
                    }
                }

                // A default entity is created when none exists.
                if (newDefaultInformation == null)
                {
                    // For cases where there were no Coupling-created log files created at the time of the SC csv file OR
                    // an upstream coupling participant creation date is newer than the default log files.
                    newDefaultInformation = new SolutionInformationEntity(SCConstants.DefaultSolutionInformationEntityName, this.Container);
                    newDefaultInformation.IsDefault = true;
                    newDefaultInformation.DisplayText = Message.Format("System Coupling");
                }

                filesHandler.InformationFile = newDefaultInformation;

                // protect against the case where the solution information in the model, if any,
                // is no longer among the entities attached to the component
                if (resetInformationModel)
                {
                    solutionInformationModel.SolutionInformation = filesHandler.InformationFile;
                }
            }

            // Since we do not use default paths for the various csv files we refresh the entities with paths that we just created.
            filesHandler.ResultFile.Path = filesHandler.ScratchSCRFilePath;
            filesHandler.InformationFile.FilePath = filesHandler.ScratchSCLFilePath;

            // connected solution data container is present in user project, used to removed any dependency from upstream connected container.
            DataContainerReference currentSetup = CommandUtilities.GetOtherCouplingContainer(Container.ContainerReference, "Setup");

            this.UpdateDefaultLogEntities(context, currentSetup);

            // Only create and update charts if we have to. Otherwise skip it.
            if (Addin.ShowCharts(this.Container.ContainerReference))
            {
                // The default chart is updated and the variables are reset under separate write
                // locks, which are released before the event is published.
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.UpdateDefaultChart(context);
                }
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    foreach (ChartVariableEntity variableEntity in Container.GetDataObjectsByType<ChartVariableEntity>())
                    {
                        variableEntity.Reset(context);
                    }
                }

                StandardEvent solutionResetEvent = new StandardEvent("EventNameMakeChartModelDirty", "EventTopicResetPlotsAndLogs", "EventSourceMultiphysicsCoupling");
                solutionResetEvent.AddData("Container", Container.ContainerReference);
                context.EventManager.PublishAndWait(solutionResetEvent);
            }
        }

        /// <summary>
        /// Updates the default chart.
        /// </summary>
        /// <param name="context">The current context.</param>
        private void UpdateDefaultChart(IFullContext context)
        {
            // Get the default chart if it exists
            ConvergenceChartEntity chart = this.GetDefaultChart();

            // If it does not exist we create it.
            if (chart == null)
            {
                // Suspend the container lock to avoid nested container locks in scripted cases
                DataReference convergenceChartRef;
                // Chart creation runs with the container lock suspended, to avoid nested container
                // locks in scripted runs.
                using (context.SuspendContainerLock(Container.ContainerReference))
                {
                    string uniqueName = ConvergenceChartUtils.BuildUniqueDisplayName(context, this.Container.ContainerReference, "Chart");
                    convergenceChartRef = CreateConvergenceChart.InvokeAndWait(context, this.Container.ContainerReference, uniqueName);
                }

                chart = context.Project.TryBind<ConvergenceChartEntity>(convergenceChartRef);

                // In SC, we can always set the x axis to the eq iteration. For transient cases, this will be the default. But the user can always choose to use physical timesteps for the x-axis instead.
                chart.SetXAxisQuantityName("Coupling Iteration");
                ChartGenerator.UpdateXLabel(context, chart.GetDataReference(), chart.GetXAxisQuantityName());

                // we need to make that chart as default
                chart.IsDefault = true;

                // Now send an event out to add it to the UI chart, and the ChartGenerator adds it to the Server chart object
                StandardEvent attachCharts = new StandardEvent("EventNameAttachDefaultChart", "EventTopicUpdateDefaultChart", "EventSourceMultiphysicsCoupling");
                attachCharts.AddData("Container", this.Container.ContainerReference);
                attachCharts.AddData("Context", context);
                context.EventManager.PublishAndWait(attachCharts);

                // Since we have now added the chart display the mag max error on the log scale.
                // The reason for not doing the set scale operation before publishing the event above is that the model is no the same in ui and server for charts.
                // As part of attach command the chart is added on both server and UI model, hence all operation towards invalidating the charts happens at the same time.
                // Operations attempted before publishing the events would have invalidated the charts until the models are matched.
                ChartCommandUtilities.SetYAxisScale(context, chart, Scale.CommonLog);
            }

            // A chart the user has edited is left alone; otherwise its variables are brought in
            // line with the unsuppressed transfers.
            if (!chart.IsUserTouched)
            {
                // check to see different in keys for transfers and variables
                DataContainerReference setup = CommandUtilities.GetOtherCouplingContainer(Container.ContainerReference, "Setup");
                IEnumerable<DataReference> dataTransfers;
                using (context.ContainerReadLock(setup))
                {
                    dataTransfers = DataTransferUtilities.GetAllDataTransfers(setup);
                }

                Dictionary<string, string> transferDisplayNameMap = new Dictionary<string, string>();
                Set<string> currentTransferKeys = new Set<string>();

                foreach (DataReference dataTransferRef in dataTransfers)
                {
                    DataTransferEntity dataTransfer = context.Project.TryBind<DataTransferEntity>(dataTransferRef);

                    if (!dataTransfer.IsSuppressed)
                    {
                        string participantInternalName = string.Empty;
                        string participantDisplayName = string.Empty;

                        SystemCouplingParticipant targetParticipant = context.Project.TryBind<SystemCouplingParticipant>(dataTransfer.TargetParticipant);
                        if (targetParticipant != null)
                        {
                            using (context.ContainerReadLock(setup))
                            {
                                participantInternalName = targetParticipant.InternalName;
                                participantDisplayName = targetParticipant.DisplayText;
                            }
                        }

                        // the key for all transfers
                        string nameKey = participantInternalName + ':' + dataTransfer.Name + ':' + "Change" + ':' + "RMS";
                        string displayNameKey = participantDisplayName + ':' + dataTransfer.DisplayText + ':' + "Change" + ':' + "RMS";

                        // the key for transfer for which we create chart variable.
                        currentTransferKeys.Add(nameKey);

                        if (!transferDisplayNameMap.ContainsKey(nameKey))
                        {
                            transferDisplayNameMap.Add(nameKey, displayNameKey);
                        }
                    }
                }

                // map the key of added variables in chart
                Set<string> addedVariables = new Set<string>();

                // Refers to the chart variables, whose data transfers no longer exist
                List<DataReference> modifiedVariables = new List<DataReference>();

                // Variables whose qualified name matches a current transfer are kept; every other
                // variable in the chart is deleted.
                foreach (DataReference variableRef in chart.Variables)
                {
                    ChartVariableEntity variable = context.Project.TryBind<ChartVariableEntity>(variableRef);
                    if (currentTransferKeys.Contains(variable.QualifiedName))
                    {
                        addedVariables.Add(variable.QualifiedName);
                    }
                    else
                    {
                        modifiedVariables.Add(variableRef);
                    }
                }

                // First we remove all the variables that no longer exist.
                foreach (DataReference dataRef in modifiedVariables)
                {
                    using (context.SuspendContainerLock(Container.ContainerReference))
                    {
                        DeleteChartVariable.InvokeAndWait(context, dataRef);
                    }
                }

                // Create the missing variables or overwrite variables set by user.
                currentTransferKeys = currentTransferKeys.Difference(addedVariables);
                foreach (string variableKey in currentTransferKeys)
                {
                    // key of the transfer name and display text
                    string transferDisplayName = transferDisplayNameMap[variableKey];

                    // variable display name
                    string variableDisplayName = chart.BuildUniqueVariableDisplayName(context, transferDisplayName);

                    // This should replace :RMS with the variable display. Only works if the :RMS is the suffix.
                    string replaceCharacters = variableDisplayName.Replace(transferDisplayName, variableKey);
                    DataReference variableRef;
                    using (context.SuspendContainerLock(Container.ContainerReference))
                    {
                        variableRef = CreateChartVariable.InvokeAndWait(context, chart.GetDataReference(), replaceCharacters, variableDisplayName, null);
                    }

                    ChartVariableEntity variable = context.Project.TryBind<ChartVariableEntity>(variableRef);

                    // default chart variables without chart quantity to default to
                    // x axis unit, which may change, best do here rather than by
                    // refresh in Graphics converter
                    variable.RefinementLevel = chart.GetXAxisQuantityName();
                }

                // Automatic edits clear the user-touched flag, so the next update syncs the chart
                // again.
                chart.IsUserTouched = false;
            }
        }

        /// <summary>
        /// Gets the convergence chart.
        /// </summary>
        /// <returns>The convergence chart entity.</returns>
        private ConvergenceChartEntity GetDefaultChart()
        {
            ReadOnlyCollection<ConvergenceChartEntity> charts = this.Container.GetDataObjectsByType<ConvergenceChartEntity>();

            // There is only one chart which is the default chart
            foreach (ConvergenceChartEntity chart in charts)
            {
                // Only the first default chart is returned; any later ones are ignored.
                if (chart.IsDefault)
                {
                    return chart;
                }
            }

            return null;
        }

        /// <summary>
        /// Refreshes all charts after updates are done.
        /// </summary>
        /// <param name="context">The current context.</param>
        private void RefreshCharts(IFullContext context)
        {
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                foreach (ConvergenceChartEntity chart in this.Container.GetDataObjectsByType<ConvergenceChartEntity>())
                {
                    try
                    {
                        chart.Update(context);
                        SCRulesManager.GetInstance().Validate(chart.GetDataReference());
                    }
                    catch (IOException)
                    {
                        // We are unable to open SCL result files. This may happen if the update was an error.
                        // We should be able to correct the situation from the UI. Don't throw an exception and exit update.
                    }
                }
            }
        }

        /// <summary>
        /// Writes the System Coupling input file (.sci) to disk.
        /// </summary>
        private void WriteSCIFile()
        {
            //// save setup data in component folder
            string noUI = Environment.GetEnvironmentVariable("WB_SYSTEMCOUPLING_NO_UI", EnvironmentVariableTarget.User);
            // When this user-level variable parses to 1, no input file is written or registered
            // here; Refresh takes the transfer file from the setup provider instead. A value that
            // is not an integer throws FormatException.
            if (!string.IsNullOrEmpty(noUI) && int.Parse(noUI, CultureInfo.InvariantCulture) == 1)
            {
                return;
            }

            XmlDocument doc;
            CouplingSetupProvider setupProvider;
            using (CurrentContext.AsQueryContext.ContainerReadLock(this.SetupProvider.Container))
            {
                setupProvider = CurrentContext.AsQueryContext.Project.Bind<CouplingSetupProvider>(this.SetupProvider);
                SCIWriter fileWriter = setupProvider.SCIFileWriter;
                doc = fileWriter.WriteSystemCouplingInputFile();
            }

            CouplingSolutionComponent solutionComponent = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(Container.ContainerReference);
            doc.Save(solutionComponent.FilesHandler.SCIFilePath);

            // Set the system coupling input file to use.
            this.SetCouplingServiceInputFile(solutionComponent.FilesHandler.SCIFilePath);
        }

        /// <summary>
        /// Runs the solution handler solution.
        /// </summary>
        /// <param name="context">Reference to the calling context.</param>
        /// <param name="coupledClientContainers">A container of coupled clients.</param>
        /// <param name="resultFile">Path to the result file.</param>
        /// <param name="progressHandler">Handler that keeps track of progress while update is happening.</param>
        /// <param name="updateOptions">The update option.</param>
        private void RunsolutionAndWait(IFullContext context, IEnumerable<DataContainerReference> coupledClientContainers, string resultFile, ProgressHandler progressHandler, UpdateOptions updateOptions)
        {
            using (var launcher = new MultiphysicsCouplingServiceLauncher())
            {
                // Get launcher arguments
                bool isRestart = false;
                string loadScreenFilePath = CurrentContext.AsQueryContext.GetProperty<string>(this.CouplingServiceInputFile, "Location");
                string launcherArguments = string.Empty;

                // Get restart file if it exists
                if (!string.IsNullOrEmpty(resultFile) && File.Exists(resultFile))
                {
                    // The path is quoted so that directories with spaces stay a single argument.
                    launcherArguments += " -resultFile \"" + resultFile + "\"";
                    isRestart = true;
                }

                SolutionComponentProperties properties = Container.GetDataObjectsByType<SolutionComponentProperties>().TryFirst();
                if (properties != null)
                {
                    // User command-line options are appended after the restart argument, separated
                    // by a space; an empty option string leaves a trailing space only.
                    launcherArguments += " " + properties.CommandLineOptions;
                }

                this.ShutdownCode = -1;

                // Now launch SC with the arguments.
                context.ProgressMonitor.TaskDetails = "Launching Coupling Service";

                CouplingSolutionComponent component = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(Container.ContainerReference);
                string ownerDirectory = component.FilesHandler.AddinDirectory;

                IMultiphysicsCouplingService service = launcher.StartCouplingService(ownerDirectory, loadScreenFilePath, launcherArguments);

                try
                {
                    // The shutdown code is reset again just before the runner starts, so a stale
                    // code cannot be read by the runner or by UpdateAnalysisSettings.
                    this.ShutdownCode = -1;
                    CouplingUpdateRunner updateRunner = new CouplingUpdateRunner(coupledClientContainers, launcher, updateOptions)
                    {
                        Restart = isRestart
                    };
                    updateRunner.BeginUpdate(context);
                    updateRunner.WaitForUpdateToComplete(progressHandler, this, service);
                }
                finally
                {
                    // The service is polled every 100 ms until it stops, even if the update threw,
                    // so the launcher is never disposed while the service is still running.
                    while (service.IsRunning())
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the log paths from any upstream participant as well
        /// as the default log files stored within this component.
        /// </summary>
        /// <param name="context">The current context.</param>
        private void RefreshAllLogFiles(IFullContext context)
        {
            this.UpdateSolutionLogPaths(context);

            IEnumerable<SolutionInformationEntity> solutionInformationEntities;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                solutionInformationEntities = this.Container.GetDataObjectsByType<SolutionInformationEntity>();

                foreach (SolutionInformationEntity solutionInformation in solutionInformationEntities)
                {
                    // Each entity is locked while it refreshes, because readers outside the
                    // container lock may use it.
                    lock (solutionInformation)
                    {
                        solutionInformation.Refresh(true);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the solution log paths to keep up with changes in the
        /// owning participant.
        /// </summary>
        /// <param name="context">The context to use.</param>
        private void UpdateSolutionLogPaths(IFullContext context)
        {
            DataContainerReference dataTransferContainer = CommandUtilities.GetOtherCouplingContainer(Container.ContainerReference, "Setup");
            DataObjectContainer setupContainer = (DataObjectContainer)context.Project.GetContainerObject(dataTransferContainer, SCConstants.MagicKey);
            // First throws when the setup has no participant connections object.
            ParticipantConnectionsDataObject dataTransferConnections = setupContainer.GetDataObjectsByType<ParticipantConnectionsDataObject>().First();

            // Create a cache of old to new locations so we do not have to query the entity for every instance
            // where a file path for a log file requires fixing.  This next section may result in paths that no
            // longer match the actual paths if the user is dealing with some old components as could previously
            // be used for a System Coupling solution.
            Dictionary<string, string> logFileDirectoryCache = new Dictionary<string, string>();
            foreach (SolutionInformationEntity solutionInformationEntity in this.Container.GetDataObjectsByType<SolutionInformationEntity>())
            {
                if ((solutionInformationEntity.Participant != null) && solutionInformationEntity.Participant.IsAlive)
                {
                    DataContainerReference upstreamContainerReference = null;

                    foreach (KeyValuePair<DataContainerReference, DataReference> entry in dataTransferConnections.UpstreamMpcParticipantData)
                    {
                        // The entity is matched to its upstream container by participant
                        // reference.
                        if (entry.Value == solutionInformationEntity.Participant)
                        {
                            upstreamContainerReference = entry.Key;
                            break;
                        }
                    }

                    if (upstreamContainerReference != null)
                    {
                        string newPath = string.Empty;

                        try
                        {
                            // Late bound communication to avoid a dependency from a Workbench SC component
                            // to SC Add-in. A newer Workbench SC component could be used with an older
                            // SC Add-in and this would cause a No member method exception to be raised.
                            var logOutputLocation = new Output<string>();
                            var resultsArguments = new ArgumentDictionary { { "Setup", upstreamContainerReference }, { "File", logOutputLocation } };
                            context.InvokeMethodAndWait(upstreamContainerReference, "GetSolutionInformationFile", resultsArguments);
                            newPath = logOutputLocation.Get();
                        }
                        catch (MissingMethodException)
                        {
                            // Older versions of the Participant don't have this method.
                        }

                        string oldPath = solutionInformationEntity.FilePath;
                        if (!string.IsNullOrEmpty(oldPath))
                        {
                            oldPath = Path.GetFullPath(oldPath);
                        }

                        // The old path is made absolute first, so a relative path equal to the new
                        // one is not treated as a change.
                        if (oldPath != newPath)
                        {
                            solutionInformationEntity.FilePath = newPath;

                            using (context.ContainerWriteLock(solutionInformationEntity.Container.ContainerReference))
                            {
                                solutionInformationEntity.SignalPropertyChanges("FilePath");
                            }
                        }

                        string oldDirectory = string.IsNullOrEmpty(oldPath) ? null : Path.GetDirectoryName(oldPath);
                        string newDirectory = string.IsNullOrEmpty(newPath) ? null : Path.GetDirectoryName(newPath);

                        // Each old directory maps to the new one, and each new directory maps to
                        // itself, so files already in place still resolve; the first mapping for a
                        // directory wins.
                        if (!string.IsNullOrEmpty(oldDirectory) && !string.IsNullOrEmpty(newDirectory))
                        {
                            if (!logFileDirectoryCache.ContainsKey(oldDirectory))
                            {
                                logFileDirectoryCache.Add(oldDirectory, newDirectory);
                            }

                            if (!logFileDirectoryCache.ContainsKey(newDirectory))
                            {
                                logFileDirectoryCache.Add(newDirectory, newDirectory);
                            }
                        }
                    }
                }
            }

            // Update the locations of any other log files in use
            // (in particular the default log files for a default convergence chart or a file previously copied to this component)
            // that may be located in a previously used directory.
            CouplingSolutionComponent solutionComponent = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(Container.ContainerReference);
            string componentDirectory = solutionComponent.FilesHandler.AddinDirectory;
            foreach (SolutionInformationEntity solutionInformationEntity in this.Container.GetDataObjectsByType<SolutionInformationEntity>())
            {
                // This pass handles only non-default entities with no participant, such as copied
                // log files.
                if (!solutionInformationEntity.IsDefault && (solutionInformationEntity.Participant == null))
                {
                    string oldFilePath = solutionInformationEntity.FilePath;
                    if (!string.IsNullOrEmpty(oldFilePath))
                    {
                        oldFilePath = Path.GetFullPath(oldFilePath);
                    }

                    if (!string.IsNullOrEmpty(oldFilePath))
                    {
                        string sourceDirectory = Path.GetDirectoryName(oldFilePath);
                        string fileName = Path.GetFileName(oldFilePath);

                        if (!string.IsNullOrEmpty(sourceDirectory) && !string.IsNullOrEmpty(fileName))
                        {
                            string newFilePath = string.Empty;

                            string targetDirectory;
                            if (logFileDirectoryCache.TryGetValue(sourceDirectory, out targetDirectory))
                            {
                                newFilePath = Path.Combine(targetDirectory, fileName);
                            }

                            // When no mapped copy exists, the file falls back to the component
                            // directory under the entity's name: it is copied from the old path if
                            // that exists, or written from the cached text. With neither, no file
                            // is created but the path is still repointed.
                            if (!File.Exists(newFilePath))
                            {
                                // the file was either not copied (by user for example) or not found at an expected upstream/downstream location, copy to scratch
                                newFilePath = Path.Combine(componentDirectory, solutionInformationEntity.Name);
                                if (File.Exists(oldFilePath))
                                {
                                    if (File.Exists(newFilePath))
                                    {
                                        File.Delete(newFilePath);
                                    }

                                    File.Copy(oldFilePath, newFilePath);
                                }
                                else if (!string.IsNullOrEmpty(solutionInformationEntity.Text))
                                {
                                    // Create overwrites any file of the same name left in the
                                    // component directory.
                                    using (var writer = new StreamWriter(new FileStream(newFilePath, FileMode.Create)))
                                    {
                                        writer.Write(solutionInformationEntity.Text);
                                    }
                                }
                            }

                            // Only a real path change is saved and signalled, under the owning
                            // container's write lock.
                            if (oldFilePath != newFilePath)
                            {
                                solutionInformationEntity.FilePath = newFilePath;

                                using (context.ContainerWriteLock(solutionInformationEntity.Container.ContainerReference))
                                {
                                    solutionInformationEntity.SignalPropertyChanges("FilePath");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Executes the supplied command on all the
        /// clients.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="command">The command to execute.</param>
        private void ExecuteClientContainerCommand(IFullContext context, string command)
        {
            ReadOnlyCollection<DataContainerReference> coupledClientContainers = GetCoupledClientContainersQuery.InvokeAndWait(context, this.Container.ContainerReference);

            foreach (DataContainerReference container in coupledClientContainers)
            {
                ArgumentDictionary arguments = new ArgumentDictionary() { { "Container", container } };
                // The command is invoked by name on each client in turn; the first failure stops
                // the remaining clients.
                context.InvokeMethodAndWait(container, command, arguments);
            }
        }
        #endregion
    }
}
