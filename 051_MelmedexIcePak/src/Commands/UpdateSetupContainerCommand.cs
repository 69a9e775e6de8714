/*
 * Sends a solve request to the Icepak session linked to a setup container, and reports that the
 * container is updating. The command refreshes the setup and reads the session's connection GUID
 * from the setup data object. If no session is running for that GUID, it relaunches one through
 * the edit command. It then checks the component state, builds a SOLVE message, and picks a
 * payload from the connection point, the parent event manager or the solve settings. A
 * cancellation handler, subscribed first, sends STOP_ICEPAK to the same session.
 */
namespace Melmedex.IcePak.Commands
{
    using System;
    using System.Text;
    using Melmedex.Addins.Infrastructure;
    using Melmedex.Addins.Infrastructure.Solving;
    using Melmedex.Addins.Infrastructure.Solving.Queries;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.IcePak.Core;
    using Melmedex.IcePak.DataModel;
    using Melmedex.IceUtils;
    using Melmedex.JobManager;
    using Melmedex.JobManager.Data;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Utilities;

    /// <summary>
    /// Sends the solve request for the setup container to the running Icepak session.
    /// </summary>
    [Command("UpdateSetupContainer", Exposure = ExposureLevel.Internal)]
    public class UpdateSetupContainerCommand : ICommand
    {
        /// <summary>
        /// The setup container to update.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The resulting update state.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<UpdateState> UpdateState;

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="context">Context for script listener</param>
        public void Execute(IFullContext context)
        {
            // Subscribing before any other step means a cancel that arrives during any later step
            // reaches the handler below.
            context.CommandCancellationStatusChanged += this.context_CommandCancellationStatusChanged;
            // The refresh runs and completes before the setup data object is read.
            RefreshSetup.InvokeAndWait(context, this.Container);
            Guid connectionGuid;
            var setupContainer = context.Project.GetContainerObject(this.Container, Addin.IcepakContainerKey) as DataObjectContainer;
            SetupDataObject objSetup = null;
            // The GUID is copied out under the read lock, and every later IceLauncher call uses it
            // to address the session.
            using (context.ContainerReadLock(this.Container))
            {
                objSetup = setupContainer.GetDataObject<SetupDataObject>("SetupDataObject");
                connectionGuid = objSetup.ConnectionGuid;
            }

            // If no session matches the GUID, the launcher is closed and the edit command runs to
            // completion; the same GUID is still used afterwards.
            if (!IceLauncher.IsIcepakRunning(connectionGuid))
            {
                IceLauncher.Close();
                EditCommand.InvokeAndWait(this.Container);
            }

            // Throw error if design is locked i.e. busy reattaching to iformation from another session.
            Melmedex.IcePak.Core.Utilities.ApplicationBusyException(context, this.Container);

            // Determine the updating state
            var compNames =
                GetComponentsForContainerQuery.InvokeAndWait(context, this.Container);
            // Only the first component name is used; an empty list stops the command with an
            // exception before any message is sent.
            if (compNames.Count == 0)
            {
                throw new System.InvalidOperationException("Cannot find component for container.");
            }

            ComponentState cState = GetComponentStateQuery.InvokeAndWait(context, compNames[0]);
            // An Unknown state ends the command without sending a message or setting UpdateState.
            if (cState.State == State.Unknown)
            {
                return;
            }

            IceState stateObj = IceLauncher.GetState(connectionGuid);
            // cState3 holds the command text. For example, a state argument "x" gives "SOLVE,x".
            // An empty argument keeps "SOLVE" and records an UpdateRequired-to-Updating transition
            // in the launcher state.
            string cState3 = "SOLVE";
            if (!string.IsNullOrEmpty(stateObj.Argument))
            {
                cState3 = string.Format("{0},{1}", cState3, stateObj.Argument);
            }
            else
            {
                IceLauncher.SetState(connectionGuid, cState3, null, State.UpdateRequired, State.Updating);
            }

            string connectionPoint = RetrieveParameterCommand.InvokeAndWait(
                                                             context, 
                                                             this.Container, 
                                                             string.Empty, 
                                                             RetrieveParameterCommand.Choice.ConnectionPoint);
            // A non-empty connection point selects a payload built from the working directory, the
            // point and the active design point.
            if (!string.IsNullOrEmpty(connectionPoint))
            {
                var msgDataChain = new StringBuilder();
                msgDataChain.Append(Melmedex.IceUtils.Utilities.GetSystemWorkingDirectory(
                                                  context, 
                                                  objSetup.GetDataReference().Container, 
                                                  Addin.ContainerInfo.SystemName));
                // The backslash replacement runs before the comma is appended, so it changes only
                // the directory text.
                msgDataChain.Replace("\\", "/");
                msgDataChain.Append(",");
                var msgDataDesign = new StringBuilder();
                msgDataDesign.Append(",");
                msgDataDesign.Append(GetActiveDesignPointQuery.InvokeAndWait().BaseName);
                // The payload is "directory,point,design". For example, directory C:\w\sys, point
                // P and design DP0 give "C:/w/sys,P,DP0". UpdateState is not set on this path.
                IceLauncher.SendMessage(context, objSetup.GetDataReference(), cState3, msgDataChain + connectionPoint + msgDataDesign);
            }
            else
            {
                // When the parent context's event manager has this name, the payload is "iter" and
                // UpdateState is not set.
                if (context.ParentContext.EventManager.Name == "Prireza.FeedbackIterator.ContainerUpdate")
                {
                    IceLauncher.SendMessage(context, objSetup.GetDataReference(), cState3, "iter");
                }
                else
                {
                    var objSol = new DataObjectContainer();
                    System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference> solContainers = 
                        context.Project.GetContainersByType("Melmedex.IcePak.Core.Addin:SolutionContainer");
                    // Each solution container is read under its own lock and assigned to objSol,
                    // so the settings come from the last one in the collection. If there are none,
                    // the new empty container is passed.
                    foreach (var container in solContainers)
                    {
                        using (context.ContainerReadLock(container))
                        {
                            objSol = (DataObjectContainer)context.Project.GetContainerObject(
                                                    container, 
                                                    Addin.IcepakContainerKey);
                        }
                    }

                    ComponentSolveSettingsEntity stettings = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(context, objSol);

                    string jobArgument = string.Empty;
                    // Portal job mode throws a warning-typed user-readable failure, so no message
                    // is sent and no state is reported.
                    if (stettings.UpdateOption == JobRunMode.SubmitPortalJob)
                    {
                        var cancelException = new UserReadableFailureException(
                                                      Message.Format("Portal Job submission for Icepak is not supported.")).
                                                   SetMessageType(MessageType.Warning);
                        cancelException.OverrideVisibility(MessageType.Warning);
                        throw cancelException;
                    }
                    else if (stettings.UpdateOption != JobRunMode.InteractiveSolve)
                    {
                        var configurationProvider = ApplicationConfiguration.DefaultConfiguration;
                        string varName = configurationProvider.AwpRootEnvironmentVariableName;
                        Environment.GetEnvironmentVariable(varName);
                        string localAwpRoot = "%" + varName + "%";
                        string jobSettingValue = string.Format(localAwpRoot, "Win64");
                        new JobSettingValue(jobSettingValue, JobCommandPlatform.Windows);
                        // Modes other than interactive and portal send "DO_NOT_START," followed by
                        // the environment variable name; interactive solve sends an empty payload.
                        jobArgument = "DO_NOT_START," + varName;
                    }

                    IceLauncher.SendMessage(context, objSetup.GetDataReference(), cState3, jobArgument);

                    // SetStatus of updating
                    var objSetupCompStatus = new UpdateState();
                    // The reported state is Updating. The setup data reference becomes the
                    // background task, and the connection GUID is stored as text under the key
                    // ConnectionGuid.
                    objSetupCompStatus.State = Melmedex.ProjectSchematic.UpdateState.StateCode.Updating;
                    objSetupCompStatus.BackgroundTask = objSetup.GetDataReference();
                    objSetupCompStatus.AddinBackgroundTaskInfo = new System.Collections.Generic.Dictionary<string, string>();
                    objSetupCompStatus.AddinBackgroundTaskInfo.Add("ConnectionGuid", connectionGuid.ToString());           

                    // UpdateState is an optional output, so it is written through SetIfNotNull.
                    this.UpdateState.SetIfNotNull(objSetupCompStatus);
                }
            }
        }

        /// <summary>
        /// Listens for cancel of command.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">arguments</param>
        private void context_CommandCancellationStatusChanged(
            object sender, 
            CommandCancellationStatusChangedEventArgs e)
        {
            // Any status other than Uncanceled triggers the stop message.
            if (e.Status != CommandCancellationStatus.Uncanceled)
            {
                // The handler uses the context carried by the event arguments. It re-reads the
                // setup data object under a read lock, then sends STOP_ICEPAK with an empty
                // payload to that object's session.
                IFullContext con = e.Context;
                var setupContainer = con.Project.GetContainerObject(this.Container, Addin.IcepakContainerKey) as DataObjectContainer;
                SetupDataObject objSetup = null;
                using (con.ContainerReadLock(this.Container))
                {
                    objSetup = setupContainer.GetDataObject<SetupDataObject>("SetupDataObject");
                }

                IceLauncher.SendMessage(
                    con, 
                    objSetup.GetDataReference(), 
                    "STOP_ICEPAK", 
                    string.Empty);
            }
        }
    }
}
