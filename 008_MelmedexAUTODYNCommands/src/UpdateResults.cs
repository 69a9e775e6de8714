using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel.DataObjects;
using System.Collections.ObjectModel;
using Melmedex.AUTODYN.Commands.Solution;
using System.Threading;
using Melmedex.Core.ProgressMonitoring;
using System;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Opens the AUTODYN editor and loads any associated input file.
    /// 
    /// If the system is linked to either the Mesh system or the
    /// Explicit Dynamics (MELMEDEX) system, the data from those systems
    /// will be brought through to the AUTODYN editor for Pre-Processing, Solving
    /// and Post-Processing. The data brought through from other systems will 
    /// overwrite any data in the model before the update.
    /// 
    /// Once any updates are completed the model will be solved and results generated.
    /// </summary>
    [Command("UpdateAnalysis", Namespace = "Autodyn", Exposure = ExposureLevel.Undocumented, DeprecatedAlias = "UpdateResults")]
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results", "Update")]
    public class UpdateResults: CommandHelper
    {
        /// <summary>
        /// Shared with the cancel handler. It is assigned in ExecuteCommand before that handler is
        /// subscribed, so the handler always sees the connection for the current run.
        /// </summary>
        AUTODYNIPC ipc;

        /// <summary>
        /// The reference to the AUTODYN_Results container to associate the command with.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Method that contains the actual code to run the command.
        /// </summary>
        /// <param name="context">The context in which the command is being invoked.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            bool bHasFailed = false;

            DataContainerReference adSolutionContainerRef = null;
            DataObjectContainer caeDC = context.Project.GetContainerObject(Container, "AUTODYN internal string constant") as DataObjectContainer;
            Melmedex.AUTODYN.DataModel.AUTODYNResultsDataObject resDO = Utilities.GetResultsDataObjectFromContainerRef(context.Project, Container);

            // Without a matching solution cell there is nowhere to run. The command returns before
            // any state is set or any signal is raised.
            adSolutionContainerRef = Utilities.GetMatchingSolutionCell(context, Container);
            if (adSolutionContainerRef == null)
                return; //We have no solutionContainerRef and at this point we have no idea where to invoke this command

            AUTODYNSolutionDataObject solnDO = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, adSolutionContainerRef);


            /////////////////////////////////////////////////////////////////////
            ipc = Addin.GetIPCForReference(context, solnDO.GetDataReference());
            // Ties this results container to the IPC so that later messages refer to it.
            ipc.SetResultsDCR(Container);

            // Inputs are only rebuilt and the editor only opened when no IPC session exists. With
            // a session already open, the command goes straight to solving the current model.
            if (!ipc.IsIPCOpen())
            {
                if (ConnectedToSimulation(context)) //Attached to extended mesh ?
                {
                    // Only a linked Mechanical or mesh source makes the upstream check relevant.
                    // Unlinked systems keep their own input file.
                    ReadOnlyCollection<DataContainerReference> updatedSourceContainers = Melmedex.ProjectSchematic.Queries.GetModifiedUpstreamContainersQuery.InvokeAndWait(context, adSolutionContainerRef, null);
                    if (updatedSourceContainers.Count > 0)
                    {
                        // Any modified upstream container forces the input data to be regenerated,
                        // replacing what the model held before.
                        RegenerateCAERepInvoker.InvokeAndWait(context, adSolutionContainerRef, true);
                    }
                    //No file
                    else if (solnDO.CAERepReference == null && solnDO.FileName == "")
                    {
                        ////Create the AUTODYN editor and send the .cae file - aligning the direct tieding with the Finite Element mesh
                        RegenerateCAERepInvoker.InvokeAndWait(context, adSolutionContainerRef, true);
                    }
                }
                
                //AUTODYN Editor
                EditInvoker.InvokeAndWait(context, adSolutionContainerRef);
            }

            // at this point in the function if the IPC is not open either we have failed to open it!
            // OR we do not have any data to solve! so we shouldn't have reached this step!
            // must hit failure check by the edit command.

            

            if (ipc.IsIPCOpen())
            {
                // Setup run status and progress
                string _SOLVING_AUTODYN_TEXT_ = Message.Format("Solving AUTODYN");
                string _AUTODYN_SOLVER_TEXT_ = Message.Format("AUTODYN Solver");
                string _ZERO_PERCENTAGE_COMPLETE_TEXT_ = Message.Format("0.00% Complete");
                string _ONE_THOUND_PERCENTAGE_COMPLETE_TEXT_ = Message.Format("100% Complete");
                solnDO.bIsRunning = true;
                // Reset before each run so a value from a previous run does not carry over.
                ipc.dLastDip = 0;
                ipc._bRunFailed = false;
                ipc._progMon = context.ProgressMonitor;
                ipc._progMon.CanInterrupt = false;
                // A total of 100 units, so the work done can follow the percentage shown in
                // TaskDetails, from 0.00% to 100%.
                ipc._progMon.BeginTask(_AUTODYN_SOLVER_TEXT_, 100, null);
                ipc._progMon.TaskStatus = _SOLVING_AUTODYN_TEXT_;
                ipc._progMon.TaskDetails = _ZERO_PERCENTAGE_COMPLETE_TEXT_;
                // Subscribed before the run request is sent, so a cancel during the solve reaches
                // the handler.
                ipc._progMon.ProgressCancelled += _progMon_ProgressCancelled;

                //Tell AutoDyn to do its calculation
                string strRequestHeaderUpdate = "PROJ";
                // The solver is asked to run from the start rather than continue an earlier run.
                string strActionUpdate = "RUNFROMZERO";

                // A fresh event for this run, so a signal left over from an earlier run is not
                // reused. It is made before the run request is sent, so a solver that completes
                // at once signals this event.
                ipc._mreRunComplete = new ManualResetEvent(false);

                ipc.SendMessageToAd(strRequestHeaderUpdate, strActionUpdate);


                // The MonitorRunCompleteEvent will be signaled when WriteCollectionThread function determines 
                // that the data collection has completed
                ipc.MonitorRunCompleteEvent.WaitOne(-1, false);
                // Read only after the wait returns, so it reflects either the solver's outcome or
                // a cancellation.
                bHasFailed = ipc.HasRunFailed;
            }

            // If the IPC never opened, the solve block is skipped and bHasFailed stays false, so
            // both cells are marked UpToDate.
            if (bHasFailed)
            {
                    Addin.SetSolutionState(context,
                                    SolutionStateType.eResultsState,
                                    ProjectSchematic.State.Error, caeDC.ContainerReference);
            }
            else
            {
                Addin.SetSolutionState(context,
                                SolutionStateType.eResultsState,
                                ProjectSchematic.State.UpToDate, caeDC.ContainerReference);
            }
            // The three signals are raised in this order: updated, then outputs generated, then
            // refreshed. They are raised under the container's read lock.
            using (context.ContainerReadLock(caeDC.ContainerReference))
            {
                caeDC.SignalUpdated();
                caeDC.SignalOutputsGenerated();
                caeDC.SignalRefreshed();
            }

            // The solution cell gets the same state and signals as the results cell, so the two
            // cells always report the same outcome.
            DataObjectContainer adSolutionDC = context.Project.GetContainerObject(adSolutionContainerRef, "AUTODYN internal string constant") as DataObjectContainer;
            if (bHasFailed)
            {
                Addin.SetSolutionState(context,
                                    SolutionStateType.eSolutionState,
                                    ProjectSchematic.State.Error, adSolutionDC.ContainerReference);
            }
            else
            {
                Addin.SetSolutionState(context,
                                SolutionStateType.eSolutionState,
                                ProjectSchematic.State.UpToDate, adSolutionDC.ContainerReference);
            }
            using (context.ContainerReadLock(adSolutionDC.ContainerReference))
            {
                adSolutionDC.SignalUpdated();
                adSolutionDC.SignalOutputsGenerated();
                adSolutionDC.SignalRefreshed();
            }
        }

        /// <summary>
        /// Event handler for the progress monitor "progress cancelled" event
        /// see <see cref="ProgressCancelledHandler"/>
        /// </summary>
        /// <param name="progressMonitor">The progress monitor.</param>
        public void _progMon_ProgressCancelled(IProgressMonitor progressMonitor)
        {
            //Inform AUTODYN that we want to STOP calculation
            String strRequestHeader = "PROJ";
            String strAction = "STOP";
            ipc.SendMessageToAd(strRequestHeader, strAction);
            
            // The failure flag is set before the event is signalled, so the waiting thread reads
            // HasRunFailed as true and a cancelled run is reported as Error.
            ipc._bRunFailed = true;
            ipc._progMon.EndTask(null);
            // Releases the WaitOne in ExecuteCommand, which otherwise waits without a timeout.
            ipc.MonitorRunCompleteEvent.Set();
        }

        /// <summary>
        /// True only when the solution cell has a "MechanicalSetup" or "SimulationGeneratedMesh"
        /// source. Returns false when no matching solution cell exists.
        /// </summary>
        private bool ConnectedToSimulation(IFullContext context)
        {
            DataContainerReference adSolutionDCR = null;

            //Get the attached solution container and then get its sources
            DataObjectContainer adDO = context.Project.GetContainerObject(Container, "AUTODYN internal string constant") as DataObjectContainer;
            Melmedex.AUTODYN.DataModel.AUTODYNResultsDataObject resDO = Utilities.GetResultsDataObjectFromContainerRef(context.Project, Container);

            adSolutionDCR = Utilities.GetMatchingSolutionCell(context, Container);
            if (adSolutionDCR == null)
                return false; //We have no solutionContainerRef and at this point there is no point invoking this command

            SourceContainerDictionary _solutionSources = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, adSolutionDCR);

            //See if we have a mechanical container attached = link to simulation mode
            if (_solutionSources.ContainsKey("MechanicalSetup") || _solutionSources.ContainsKey("SimulationGeneratedMesh"))
                return true;

            return false;
        }

        /// <summary>
        /// Checks that a container reference passed in to be executed on, is of the matching type.
        /// </summary>
        /// <param name="context">the context of execution</param>
        public override void ValidateArguments(IFullContext context)
        {
            // Rejects any container that is not an AUTODYN_Results container before ExecuteCommand
            // runs. The message gives both the expected type and the type received.
            if (context.Project.GetContainerType(Container) != "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results")
            {
                throw new System.ArgumentException(Message.Format("Update Results command expected container of type {0} and got {1}",
                    "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results", context.Project.GetContainerType(Container)));
            }
        }
    }
}
