using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.AUTODYN.DataModel;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Closes the AUTODYN editor.
    /// 
    /// If there is any unsaved data in the editor it will
    /// be saved.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "Exit")]
    [Command("Exit", Namespace = "Autodyn", Exposure = default(ExposureLevel), DeprecatedAlias = "CloseSetup")]
    public class CloseSetup : ICommand
    {
        [Parameter]
        public DataContainerReference SolutionDataContainer;

        /// <summary>
        /// Executes when command is invoked
        /// </summary>
        /// <param name="context"> command context with clearance to manipulate the model</param>
        public void Execute(IFullContext context)
        {
            // The container reference must resolve to a setup solution object; everything below
            // depends on it.
            AUTODYNSolutionDataObject solutionDataObject = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, this.SolutionDataContainer);

            //Assert the solver (ie Autodyn) is not currently running a solver run
            if (solutionDataObject.bIsRunning)
            {
                // Closing mid-run would cut the solver off, so the command refuses instead of
                // queuing the exit.
                throw new ApplicationBusyException();
            }

            //Get AUTODYNIPC object - this will handle talking to AUTODYN
            AUTODYNIPC ipc = Addin.GetIPCForReference(context, solutionDataObject.GetDataReference());

            //Close the Setup GUI.
            if (ipc.IsIPCOpen())
            {
                // The exit request goes out before the channel is stopped, since nothing can be
                // sent once it is closed.
                ipc.SendMessageToAd("AD:", "Exit");
                ipc.StopIPC();

                //Stop monitoring the logfile output
                if (ipc._directoryMonitor != null)
                {
                    // The watcher only exists when log monitoring was started, so it may be null
                    // here.
                    ipc._directoryMonitor.KillWatcher();
                }
            }

            //Rationale: Avoid memory leak. Release the ipc so it can be collected
            Addin.RemoveIPCForReference(context, solutionDataObject.GetDataReference());
        }

    }
}
