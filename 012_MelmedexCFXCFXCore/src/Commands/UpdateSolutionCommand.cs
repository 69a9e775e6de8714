/*
 * Finds the solution source object in a project data container, runs its update, and hands back
 * the resulting update state. Execute does the work, and CallWithCouplingService is a second entry
 * point. It first stores coupling-service and licensing host, port and id values in private
 * fields, then calls Execute, which passes those fields to the update. Called directly, Execute
 * passes the fields' default values of null and zero.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.ProjectSchematic.Update;
using Melmedex.ProjectSchematic;

namespace Melmedex.CFX.CFXCore.Commands
{
    [Command("UpdateSolution", Namespace = "CFX", Exposure = ExposureLevel.Interface)]
    public class UpdateSolutionCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// When omitted, UpdateOptions stays null and is passed through unchanged to the update
        /// call.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public UpdateOptions UpdateOptions = null;

        /// <summary>
        /// Receives the update state through Output.SetIfNotNull at the end of Execute.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<UpdateState> UpdateState;

        /// <summary>
        /// These coupling fields are assigned only by CallWithCouplingService; otherwise they stay
        /// null or zero.
        /// </summary>
        private string CouplingServiceHost;
        private int CouplingServicePort;
        private string CouplingLicensingId;
        private string CouplingLicensingHost;
        private int CouplingLicensingPort;
        private bool WithCoupling = false;
        private bool SytemCouplingInterrupted = false;
        public void Execute(IFullContext context)
        {
            // Lets the user interrupt or abort, and opens a progress task sized at 100 units.
            context.ProgressMonitor.CanInterrupt = true;
            context.ProgressMonitor.CanAbort = true;
            context.ProgressMonitor.BeginTask(Message.Format("Update Solution"), 100);
            DataObjectContainer dataContainer = (DataObjectContainer)context.Project.GetContainerObject(
                           Container, FoundationAddin.ContainerKey);
            CFXSolutionSource cfxSolutionSource = null;
            // Takes the first object of this type that is a CFXSolutionSource and ignores the
            // rest; if none matches, the next check throws.
            foreach (DataObject dataObject in dataContainer.GetDataObjectsByType("CFXSolutionProperties"))
            {

                if (dataObject is CFXSolutionSource)
                {
                    cfxSolutionSource = (CFXSolutionSource)dataObject;
                    break;
                }
            }

            if (cfxSolutionSource == null)
            {
                throw new ApplicationException("Cannot update Solution: could not locate Solution Entity in Container");
            }
            
            UpdateState updateState = cfxSolutionSource.Update(context, UpdateOptions, CouplingServiceHost, CouplingServicePort,CouplingLicensingId ,CouplingLicensingHost ,CouplingLicensingPort);            
            // A null update result becomes a user-readable failure tagged with the container
            // reference.
            if (updateState == null)
            {
                var ce = new UserReadableFailureException(Message.Format("No UpdateState object returned from RunSolver."));
                ce.SetDataContainerReference(Container);
                throw ce;
            }
            
            Output.SetIfNotNull(UpdateState, updateState);
        }
        
        public void CallWithCouplingService(IFullContext context, string couplingServiceHost, int couplingServicePort,string couplingLicensingId,string couplingLicensingHost,int couplingLicensingPort)
        {
            this.CouplingServiceHost = couplingServiceHost;
            this.CouplingServicePort = couplingServicePort;
            // Gives Execute a fresh output holder, so the caller can read the result from
            // UpdateState afterwards.
            this.UpdateState = new Output<UpdateState>();
            this.WithCoupling = true;
            this.SytemCouplingInterrupted = false;
            this.CouplingLicensingId = couplingLicensingId;
            this.CouplingLicensingHost = couplingLicensingHost;
            this.CouplingLicensingPort = couplingLicensingPort;
            // Execute must run after every field above is assigned, because it reads them all.
            this.Execute(context);
        }
    }
}
