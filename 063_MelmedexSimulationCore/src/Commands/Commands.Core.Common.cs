#pragma warning disable 618

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;


namespace Melmedex.Simulation.Core.Commands
{
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.Simulation.Core.Addin:SimulationSetup", "Refresh")]
    [Melmedex.Core.Commands.CommandAttribute("RefreshSetup", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.External)]
    public class RefreshSetup : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Gets or sets the Container parameter for the Refresh command.
        /// </summary>
        [ParameterAttribute()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        /// <summary>
        /// Gets or sets the UpstreamContainersToRefresh parameter for the Refresh command.
        /// </summary>
        [ParameterAttribute(Default=null,IsOptional=true)]
        public System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh;
        /// <summary>
        /// Gets or sets the IsBatchMode parameter for the Refresh command.
        /// </summary>
        [ParameterAttribute(Default=true,IsOptional=true)]
        public bool IsBatchMode;
        /// <summary>
        /// Gets or sets the RemainingContainers parameter for the Refresh command.
        /// </summary>
        [ParameterAttribute(Default=null,IsOptional=true)]
        public System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers;
        /// <summary>
        /// Gets or sets the UpdateOptions parameter for the Refresh command.
        /// </summary>
        [ParameterAttribute(Default=null,IsOptional=true)]
        public Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions;
        /// <summary>
        /// ExecuteCommand method which holds the command's execution code
        /// for the user's authored command.
        /// </summary>
        /// <param name="context">The context that this command is being executed within.</param>
        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            try
            {
                Melmedex.Simulation.Core.Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, this.Container);

                Melmedex.ProjectSchematic.SourceContainerDictionary modifiedUpstreamContainers = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetModifiedUpstreamContainers(context, this.Container);
                Melmedex.Simulation.Core.RefreshHelper.VerifyUpstreamContainerStatesValidForRefresh(context, modifiedUpstreamContainers, this.UpstreamContainersToRefresh);

                System.Collections.Generic.IEnumerable<Melmedex.Core.DataModel.DataReference> connectionsReferences = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, this.Container, "ContainerConnections");
                if (connectionsReferences != null)
                {
                    foreach (Melmedex.Core.DataModel.DataReference connectionRef in connectionsReferences)
                    {
                        Melmedex.Simulation.Core.DataModel.ContainerConnections containerConnections = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.TryBind<Melmedex.Simulation.Core.DataModel.ContainerConnections>(context, connectionRef);
                        System.Collections.Generic.List<Melmedex.Simulation.Core.DataModel.Connection> connectionSet = new System.Collections.Generic.List<Melmedex.Simulation.Core.DataModel.Connection>(containerConnections.BuildConnectionSet());

                        // For each connection:
                        foreach (Melmedex.Simulation.Core.DataModel.Connection c in connectionSet)
                        {
                            if (Melmedex.Simulation.Core.RefreshHelper.ContainerInModifiedList(c, modifiedUpstreamContainers) &&
                                Melmedex.Simulation.Core.RefreshHelper.ContainerRefreshRequested(c, this.UpstreamContainersToRefresh) &&
                                c.upstreamEntity.Type != "SimulationSolutionDataInternal")
                            {
                                // Obtain data
                                Melmedex.Core.DataModel.DataReference upstreamData = Melmedex.Addins.Infrastructure.DataTransfer.TransferDataHelper.RetrieveData(context, c.upstreamEntity, c.connectionGuid);

                                if (upstreamData != null)
                                {
                                    SetupContainerInputDataHelper inputDataHelper = RefreshSetup.CreateSetupContainerInputDataHelper(context, c, this.Container);

                                    if (inputDataHelper != null)
                                    {
                                        // Get the data to transfer
                                        inputDataHelper.ValidateInputData(c.container);
                                        inputDataHelper.StartMechanicalEditor(this.IsBatchMode, this.UpdateOptions);
                                        inputDataHelper.PrepareForNewDataTransfer();

                                        string tempFileName = inputDataHelper.ObtainTransferDataFromUpstreamContainer(upstreamData);

                                        // we should never get this far without an existing file but if that happens
                                        // we should throw an exception.
                                        if (string.IsNullOrEmpty(tempFileName))
                                        {
                                            throw new Melmedex.Addins.Infrastructure.Exceptions.AddinUserException(
                                                Melmedex.Core.Locale.Message.Format("Cannot refresh {0}.  Does {1} need to be updated?",
                                                    Melmedex.Addins.Infrastructure.Utilities.FormatUtilities.FormatComponentDisplayName(this.Container),
                                                    Melmedex.Addins.Infrastructure.Utilities.FormatUtilities.FormatComponentDisplayName(c.container)));
                                        }

                                        string transferFile = inputDataHelper.TransferFile(tempFileName);

                                        // Remotely write the data
                                        inputDataHelper.FinalizeDataTransfer(upstreamData);

                                        inputDataHelper.RegisterTransferDataWithMechanical(tempFileName, transferFile, c.upstreamEntity, this.UpdateOptions);
                                    }
                                }
                            }
                        }
                    }
                }

                RemoveImportedLoad(context);

                if (Melmedex.Simulation.Core.StateHelper.ContainerHasPendingChangeDueToMechanicalBusy(context, this.Container))
                {
                    SynchronizeBranchesInMechanical(context, this.Container);
                    Melmedex.Simulation.Core.StateHelper.SetMechanicalBusyPendingChange(context, this.Container, false);
                }

                if (Melmedex.Simulation.Core.RefreshHelper.RefreshAllUpstreamContainers(this.UpstreamContainersToRefresh))
                {
                    ParameterHelper.PushChangedParameterValuesToMechanical(context, this.Container, this.IsBatchMode);
                }

                if (Melmedex.Simulation.Core.RefreshHelper.RefreshAllUpstreamContainers(this.UpstreamContainersToRefresh))
                {
                    Melmedex.Simulation.Core.StateSignaling.SignalRefreshed(context, this.Container);
                }
                else
                {
                    Melmedex.Simulation.Core.StateSignaling.SignalRefreshed(context, this.Container, this.UpstreamContainersToRefresh);
                }

                if (this.UpdateOptions != null && this.UpdateOptions.IsProjectOrDpUpdateViaRsm)
                {
                    // We don't want the Model to go Refreshed when RSM is updating since the cells dont actually update in the
                    // Target project - this will be initiated by the calling script in this case.  We do want to still do this
                    // push of parameter values to the Mechanical instance.
                    // Handle all post-refresh signaling
                    // RefreshSetup should generate custom post-refresh signaling to properly handle RSM-controlled updates
                    Melmedex.Simulation.Core.StateSignaling.SignalModified(context, this.Container, Melmedex.Core.DataSpecs.SpecUsage.Input);
                }

                if (Melmedex.Simulation.Core.Addin.CanShutdownBatchModeMechanicalEditor(context, this.Container, this.RemainingContainers))
                {
                    var dh = new DataSourceHelper(context);
                    var container = dh.GetSourceContainer(this.Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

                    Melmedex.Simulation.Core.ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, container);
                }
            }
            catch (System.Exception)
            {
                if (Melmedex.Simulation.Core.Addin.IsMechanicalEditorInTerminableBatchMode(context, this.Container, Melmedex.Simulation.Core.MechanicalTerminableBatchModeOptions.Default))
                {
                    var dh = new DataSourceHelper(context);
                    var container = dh.GetSourceContainer(this.Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

                    Melmedex.Simulation.Core.ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, container);
                }

                throw;
            }
        }

        internal static SetupContainerInputDataHelper CreateSetupContainerInputDataHelper(Melmedex.Core.Commands.IFullContext context, Melmedex.Simulation.Core.DataModel.Connection c, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference dataContainerReference)
        {
            SetupContainerInputDataHelper inputDataHelper = null;

            if (c.dataType.Equals("FluentSolution"))
            {
                inputDataHelper = new FluentInputDataHelper(context, dataContainerReference, c.container.Name, "CFX");
            }
            else if (c.dataType.Equals("IcePakResults"))
            {
                inputDataHelper = new IcePakInputDataHelper(context, dataContainerReference, c.container.Name, "Icepak");
            }
            else if (c.dataType.Equals("CFXSolution"))
            {
                inputDataHelper = new CFXInputDataHelper(context, dataContainerReference, c.container.Name, "CFX");
            }
            else if (c.dataType.Equals("CFXSolutionData"))
            {
                inputDataHelper = new CFXLegacyInputDataHelper(context, dataContainerReference, c.container.Name, "CFX");
            }
            else if (c.dataType.Equals("MechanicalSolution"))
            {
                TemplatePropertyRetriever retriever = new TemplatePropertyRetriever(context, c.container);
                inputDataHelper = new MechanicalInputDataHelper(context, dataContainerReference, c.container.Name, retriever.SolverType, retriever.PhysicsType);
            }
            else if (c.dataType.Equals("ExternalDataSetup"))
            {
                inputDataHelper = new ExternalLoadInputDataHelper(context, dataContainerReference, c.container.Name, "EXTERNAL_FILE");
            }
            else if (c.dataType.Equals("ExternalDataSetupForAqwa"))
            {
                inputDataHelper = new ExternalLoadForAqwaInputDataHelper(context, dataContainerReference, c.container.Name, "EXTERNAL_FILE");
            }
            else if (c.dataType.Equals("PrirezaHeatLossDataObject") || c.dataType.Equals("PrirezaForceDataObject") || c.dataType.Equals("PrirezaForceAndMomentDataObject"))
            {
                inputDataHelper = new PrirezaInputDataHelper(context, dataContainerReference, c.container.Name, "PRIREZA_WB2");
            }                   
            else
            {
                Melmedex.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishInfoMessage(Melmedex.Core.Locale.Message.Format("Unrecognized data transfer input type for Setup cell: {0}", c.dataType));
            }

            return inputDataHelper;
        }

        /// <summary>
        /// Force all branches in Mechanical to match connection selections, and re-establish datasource environments.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="container">DataContainerReference</param>
        private void SynchronizeBranchesInMechanical(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            // Get source container for the connection on each branch of this container
            Melmedex.ProjectSchematic.SourceContainerDictionary sourcesForContainerDict = null;

            sourcesForContainerDict = ProjectHierarchyHelpers.GetSourcesForContainer(context, container);

            if (sourcesForContainerDict != null && sourcesForContainerDict.Count != 0)
            {
                DataSourceHelper dataSourceHelper
                    = new DataSourceHelper(context);

                DataContainerReference project = dataSourceHelper.GetSourceContainer(
                    container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
                if (project == null) return;
                    
                ExternalProcessHandlers.StartAndInitializeSimulation(context, project, this.IsBatchMode, true, false, false, false);

                DataReference dataRef = dataSourceHelper.GetEntity(project, "SimulationConnection", null);
                if (dataRef != null)
                {
                    Melmedex.Simulation.Core.DataModel.SimulationConnection connectionObject = Melmedex.Simulation.Core.Addin.GetSimulationConnectionObject(context, dataRef);
                    BranchProcessor branchProcessor = new BranchProcessor(context);
                    branchProcessor.ProcessDataSources(container, connectionObject, sourcesForContainerDict);
                }
            }
        }

        /// <summary>
        /// ValidateArguments method which validates the arguments of this command.
        /// </summary>
        /// <param name="context">The context that this command is being executed within.</param>
        /// <exception cref="System.InvalidOperationException">Exception thrown when Container is not of the expected type.</exception>
        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
            string containerType = context.Project.GetContainerType(this.Container);
            if (!containerType.Equals(@"Melmedex.Simulation.Core.Addin:SimulationSetup"))
            {
                throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Calling form for this command.
        /// </summary>
        /// <param name="context">The context that this command is being called within.</param>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        public static void Call(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode)
        {
            new RefreshSetup() { Container = Container, UpstreamContainersToRefresh = UpstreamContainersToRefresh, IsBatchMode = IsBatchMode }.ExecuteCommand(context);
        }

        public void RemoveImportedLoad(Melmedex.Core.Commands.IFullContext context)
        {
            var refToCell = ProjectHierarchyHelpers.GetSetupObjectDataReference(context, this.Container);
            if (refToCell == null)
                return;

            var attributes = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<System.Collections.Generic.Dictionary<string, List<string>>>(context, refToCell, "Attributes");

            if (attributes != null && attributes.ContainsKey("DeleteImportedLoad"))
            {

                var loadList = attributes["DeleteImportedLoad"];
                var dh = new DataSourceHelper(context);

                var container = dh.GetSourceContainer(this.Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
                var connectionRef = dh.GetEntity(container, "SimulationConnection");
                var connection = Melmedex.Simulation.Core.Addin.GetSimulationConnectionObject(context, connectionRef);

                Melmedex.Simulation.Core.ExternalProcessHandlers.StartSimulationAndOpenDatabaseWithSettings(context, this.Container, this.IsBatchMode, true, this.UpdateOptions);

                string systemID = Melmedex.Simulation.Core.ProjectHierarchyHelpers.GetSystemIDForContainer(context, this.Container);
                context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, "MECH");

                foreach (var imported_load in loadList)
                {
                    var cs = new ContainerSourceHelper(context, this.Container);
                    var entityRef = cs.GetEntity(dh.GetSimulationSetupEntityType(this.Container));
                    int curEnvID = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<int>(context, entityRef, "EnvironmentId");

                    connection.MechanicalApplicationApi.DeleteImportedLoadsById(imported_load, curEnvID);
                    attributes.Remove("DeleteImportedLoad");
                }
                Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<System.Collections.Generic.Dictionary<string, List<string>>>(context, refToCell, "Attributes", attributes);
            }
        }
        public static void RemoveImportedLoad2(DataModel.SimulationConnection connectionObject, int envId, string strLoadToDelete)
        {
            connectionObject.MechanicalApplicationApi.DeleteImportedLoadsById(strLoadToDelete, envId);
        }
        /// <summary>
        /// Asynchronous calling form, without a progress monitor, for this command.
        /// This will invoke the command with a default <see cref="Commands.InvokeConfiguration"/>,
        /// returning the command invoke result as a <see cref="Commands.CommandAsyncResult"/> object.
        /// </summary>
        /// <param name="context">The context that this command is being executed within.</param>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        /// <param name="RemainingContainers">Parameter for the Refresh command.</param>
        /// <param name="UpdateOptions">Parameter for the Refresh command.</param>
        /// <returns>A <see cref="Commands.CommandAsyncResult"/> object.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Asynchronous calling form, without a progress monitor, for this command.
        /// This will invoke the command with a default <see cref="Commands.InvokeConfiguration"/>,
        /// waiting for the command invocation to complete, in which case
        /// the command results are accessible.
        /// </summary>
        /// <param name="context">The context that this command is being executed within.</param>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        /// <param name="RemainingContainers">Parameter for the Refresh command.</param>
        /// <param name="UpdateOptions">Parameter for the Refresh command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers = null, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions = null)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronous calling form, with a given <see cref="Melmedex.Core.ProgressMonitoring.IProgressMonitor"/>, for this command.
        /// This will invoke the command with a default <see cref="Commands.InvokeConfiguration"/>,
        /// returning the command invoke result as a <see cref="Commands.CommandAsyncResult"/> object.
        /// </summary>
        /// <param name="context">The context that this command is being executed within.</param>
        /// <param name="progressMonitor">The <see cref="Melmedex.Core.ProgressMonitoring.IProgressMonitor"/>.</param>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        /// <param name="RemainingContainers">Parameter for the Refresh command.</param>
        /// <param name="UpdateOptions">Parameter for the Refresh command.</param>
        /// <returns>A <see cref="Commands.CommandAsyncResult"/> object.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Asynchronous calling form, with a given <see cref="Melmedex.Core.ProgressMonitoring.IProgressMonitor"/>, for this command.
        /// This will invoke the command with a default <see cref="Commands.InvokeConfiguration"/>,
        /// waiting for the command invocation to complete, in which case
        /// the command results are accessible.
        /// </summary>
        /// <param name="context">The context that this command is being executed within.</param>
        /// <param name="progressMonitor">The <see cref="Melmedex.Core.ProgressMonitoring.IProgressMonitor"/>.</param>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        /// <param name="RemainingContainers">Parameter for the Refresh command.</param>
        /// <param name="UpdateOptions">Parameter for the Refresh command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronous calling form with a given <see cref="Commands.InvokeConfiguration"/>
        /// for this command, returning the command invoke result as a <see cref="Commands.CommandAsyncResult"/> object.
        /// </summary>
        /// <param name="context">The context that this command is being executed within.</param>
        /// <param name="invokeConfiguration">The <see cref="Commands.InvokeConfiguration"/> used.</param>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        /// <param name="RemainingContainers">Parameter for the Refresh command.</param>
        /// <param name="UpdateOptions">Parameter for the Refresh command.</param>
        /// <returns>A <see cref="Commands.CommandAsyncResult"/> object.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Asynchronous calling form with a given <see cref="Commands.InvokeConfiguration"/>
        /// for this command, waiting for the command invocation to complete,
        /// in which case the command results are accessible.
        /// </summary>
        /// <param name="context">The context that this command is being executed within.</param>
        /// <param name="invokeConfiguration">The <see cref="Commands.InvokeConfiguration"/> used.</param>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        /// <param name="RemainingContainers">Parameter for the Refresh command.</param>
        /// <param name="UpdateOptions">Parameter for the Refresh command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronous calling form, without a progress monitor or context, for this command.
        /// This will invoke the command with a default <see cref="Commands.InvokeConfiguration"/>,
        /// returning the command invoke result as a <see cref="Commands.CommandAsyncResult"/> object.
        /// </summary>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        /// <param name="RemainingContainers">Parameter for the Refresh command.</param>
        /// <param name="UpdateOptions">Parameter for the Refresh command.</param>
        /// <returns>A <see cref="Commands.CommandAsyncResult"/> object.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Asynchronous calling form, without a progress monitor or context, for this command.
        /// This will invoke the command with a default <see cref="Commands.InvokeConfiguration"/>,
        /// waiting for the command invocation to complete, in which case
        /// the command results are accessible.
        /// </summary>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        /// <param name="RemainingContainers">Parameter for the Refresh command.</param>
        /// <param name="UpdateOptions">Parameter for the Refresh command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronous calling form with a given <see cref="Commands.InvokeConfiguration"/> only.
        /// This invokes the command in the current thread context,
        /// returning the command invoke result as a <see cref="Commands.CommandAsyncResult"/> object.
        /// Invokes with no progress monitor or context.
        /// </summary>
        /// <param name="invokeConfiguration">The <see cref="Commands.InvokeConfiguration"/> used.</param>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        /// <param name="RemainingContainers">Parameter for the Refresh command.</param>
        /// <param name="UpdateOptions">Parameter for the Refresh command.</param>
        /// <returns>A <see cref="Commands.CommandAsyncResult"/> object.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Asynchronous calling form with a given <see cref="Commands.InvokeConfiguration"/> only.
        /// This invokes the command in the current thread context,
        /// waiting for the command invocation to complete, in which case the
        /// command results are accessible. Invokes with no progress monitor or context.
        /// </summary>
        /// <param name="invokeConfiguration">The <see cref="Commands.InvokeConfiguration"/> used.</param>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        /// <param name="RemainingContainers">Parameter for the Refresh command.</param>
        /// <param name="UpdateOptions">Parameter for the Refresh command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Create instance of the <see cref="RefreshSetup"/> command,
        /// for use in instance-based calls. See <see cref="BeginCommand"/>
        /// and corresponding <see cref="EndCommand"/> methods for usage.
        /// </summary>
        /// <returns>An instance of the <see cref="RefreshSetup"/> command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Simulation.Core.Commands.RefreshSetup Create()
        {
            return new Melmedex.Simulation.Core.Commands.RefreshSetup();
        }

        /// <summary>
        /// Create instance of the <see cref="RefreshSetup"/> command,
        /// for use in instance-based calls. See <see cref="BeginCommand"/>
        /// and corresponding <see cref="EndCommand"/> methods for usage.
        /// </summary>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <returns>An instance of the <see cref="RefreshSetup"/> command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Simulation.Core.Commands.RefreshSetup Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            return command;
        }

        /// <summary>
        /// Create instance of the <see cref="RefreshSetup"/> command,
        /// for use in instance-based calls. See <see cref="BeginCommand"/>
        /// and corresponding <see cref="EndCommand"/> methods for usage.
        /// </summary>
        /// <param name="Container">Parameter for the Refresh command.</param>
        /// <param name="UpstreamContainersToRefresh">Parameter for the Refresh command.</param>
        /// <param name="IsBatchMode">Parameter for the Refresh command.</param>
        /// <param name="RemainingContainers">Parameter for the Refresh command.</param>
        /// <param name="UpdateOptions">Parameter for the Refresh command.</param>
        /// <returns>An instance of the <see cref="RefreshSetup"/> command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Simulation.Core.Commands.RefreshSetup Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.Simulation.Core.Commands.RefreshSetup command = new Melmedex.Simulation.Core.Commands.RefreshSetup();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            return command;
        }

        /// <summary>
        /// Fluent setter for the Container parameter used for the Refresh command.
        /// Sets the value of the Container parameter and then returns
        /// the <see cref="RefreshSetup"/>, for use in fluent style and
        /// instance-based calls. See <see cref="BeginCommand"/>
        /// and corresponding <see cref="EndCommand"/> methods for usage.
        /// </summary>
        /// <returns>The <see cref="RefreshSetup"/> instance with the new Container value.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSetup SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Fluent setter for the UpstreamContainersToRefresh parameter used for the Refresh command.
        /// Sets the value of the UpstreamContainersToRefresh parameter and then returns
        /// the <see cref="RefreshSetup"/>, for use in fluent style and
        /// instance-based calls. See <see cref="BeginCommand"/>
        /// and corresponding <see cref="EndCommand"/> methods for usage.
        /// </summary>
        /// <returns>The <see cref="RefreshSetup"/> instance with the new UpstreamContainersToRefresh value.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSetup SetUpstreamContainersToRefresh(global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> new_UpstreamContainersToRefresh)
        {
            this.UpstreamContainersToRefresh = new_UpstreamContainersToRefresh;
            this._arguments_.Add("UpstreamContainersToRefresh");
            return this;
        }

        /// <summary>
        /// Fluent setter for the IsBatchMode parameter used for the Refresh command.
        /// Sets the value of the IsBatchMode parameter and then returns
        /// the <see cref="RefreshSetup"/>, for use in fluent style and
        /// instance-based calls. See <see cref="BeginCommand"/>
        /// and corresponding <see cref="EndCommand"/> methods for usage.
        /// </summary>
        /// <returns>The <see cref="RefreshSetup"/> instance with the new IsBatchMode value.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSetup SetIsBatchMode(bool new_IsBatchMode)
        {
            this.IsBatchMode = new_IsBatchMode;
            this._arguments_.Add("IsBatchMode");
            return this;
        }

        /// <summary>
        /// Fluent setter for the RemainingContainers parameter used for the Refresh command.
        /// Sets the value of the RemainingContainers parameter and then returns
        /// the <see cref="RefreshSetup"/>, for use in fluent style and
        /// instance-based calls. See <see cref="BeginCommand"/>
        /// and corresponding <see cref="EndCommand"/> methods for usage.
        /// </summary>
        /// <returns>The <see cref="RefreshSetup"/> instance with the new RemainingContainers value.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSetup SetRemainingContainers(global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> new_RemainingContainers)
        {
            this.RemainingContainers = new_RemainingContainers;
            this._arguments_.Add("RemainingContainers");
            return this;
        }

        /// <summary>
        /// Fluent setter for the UpdateOptions parameter used for the Refresh command.
        /// Sets the value of the UpdateOptions parameter and then returns
        /// the <see cref="RefreshSetup"/>, for use in fluent style and
        /// instance-based calls. See <see cref="BeginCommand"/>
        /// and corresponding <see cref="EndCommand"/> methods for usage.
        /// </summary>
        /// <returns>The <see cref="RefreshSetup"/> instance with the new UpdateOptions value.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSetup SetUpdateOptions(Melmedex.ProjectSchematic.Update.UpdateOptions new_UpdateOptions)
        {
            this.UpdateOptions = new_UpdateOptions;
            this._arguments_.Add("UpdateOptions");
            return this;
        }

        /// <summary>
        /// Instance-based method to invoke this command using the given
        /// <see cref="Commands.IProtectedContext"/> and wait for the command to return.
        /// </summary>
        /// <param name="context">The context used to invoke this command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Instance-based method to invoke this command using the given
        /// <see cref="Commands.IProtectedContext"/> and return the
        /// asynchronous command invocation result.
        /// </summary>
        /// <param name="context">The context used to invoke this command.</param>
        /// <returns>A <see cref="Commands.CommandAsyncResult"/> object.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Instance-based method to invoke this command with the given <see cref="Melmedex.Core.ProgressMonitoring.IProgressMonitor"/>,
        /// using the given <see cref="Commands.IProtectedContext"/> and wait for the command to return.
        /// </summary>
        /// <param name="progressMonitor">The <see cref="Melmedex.Core.ProgressMonitoring.IProgressMonitor"/>.</param>
        /// <param name="context">The context used to invoke this command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Instance-based method to invoke this command with the given <see cref="Melmedex.Core.ProgressMonitoring.IProgressMonitor"/>,
        /// using the given <see cref="Commands.IProtectedContext"/> and
        /// return the asynchronous command invocation result.
        /// </summary>
        /// <param name="progressMonitor">The <see cref="Melmedex.Core.ProgressMonitoring.IProgressMonitor"/>.</param>
        /// <param name="context">The context used to invoke this command.</param>
        /// <returns>A <see cref="Commands.CommandAsyncResult"/> object.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// Update this command with an <see cref="System.Collections.Generic.IEnumerable&lt;T&gt;"/> of
        /// <see cref="System.String"/> representing the arguments that
        /// have been set on the command after it was created via
        /// <see cref="CommandAttribute.BeginCommand"/> or one of its
        /// various Create methods.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new global::System.Collections.Generic.List<string>(value);
            }
        }

        /// <summary>
        /// Method to get documentation for the
        /// <see cref="RefreshSetup"/> command's parameters.
        /// </summary>
        /// <param name="paramName">The parameter name to return documentation for.</param>
        /// <returns>A <see cref="global::System.String"/> representing the documentation.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::System.String _GetDocumentation_(global::System.String paramName)
        {
            switch (paramName)
            {
                case "Container":
                    return null;
                case "UpstreamContainersToRefresh":
                    return null;
                case "IsBatchMode":
                    return null;
                case "RemainingContainers":
                    return null;
                case "UpdateOptions":
                    return null;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Indicates if any arguments have been processed for this command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
    }
}

#pragma warning restore 618
