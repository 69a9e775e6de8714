using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Melmedex.AUTODYN.DataModel;
using Melmedex.AUTODYN.Commands.Solution;

namespace Melmedex.AUTODYN.Commands
{
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "UpdateSolution")]
    [Command("UpdateSolution", Namespace = "Autodyn", Exposure = Core.DataSpecs.ExposureLevel.Internal)]

    /// <summary>
    /// <para>
    /// Opens the AUTODYN editor and loads any associated input file.
    /// If no file is associated the editor will open and create a new project.
    /// </para>
    /// <para>
    /// If the system is linked to either the Mesh system or the
    /// Explicit Dynamics (MELMEDEX) system, the data from those systems
    /// will be brought through to the AUTODYN editor for Pre-Processing, Solving
    /// and Post-Processing.
    /// </para>
    /// <para>
    /// The data brought through from other systems will overwrite any data in the
    /// model before the update.
    /// </para>
    /// </summary>
    public class UpdateSolution : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            try
            {
                // CAE data was imported to AUTODYN using the ANF file format before the DM2.x release
                // and stored in the FileName object.
                // In DM2.x release the file format was changed to CAE and added to the CAERepresentation object.
                // For backwards compatibility we need to determine what the data is to get the refresh
                // of results state correct.

                DataObjectContainer simDCO = context.Project.GetContainerObject(Container, "AUTODYN internal string constant") as DataObjectContainer;
                // References to the CAE representation and FileName are added to this object
                AUTODYNSolutionDataObject solutionDataObj = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, Container);
                AUTODYNIPC ipc = Addin.GetIPCForReference(context, solutionDataObj.GetDataReference());
                if (ipc.MonitorNewCAERepEvent == null)
                {
                    ipc.MonitorNewCAERepEvent = new System.Threading.ManualResetEvent(false);
                }
                else
                {
                    ipc.MonitorNewCAERepEvent.Reset();
                }

                if (ConnectedToSimulation(context))
                {
                    var upstreamModifiedContainers = Melmedex.ProjectSchematic.Queries.GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container, null);

                    // refresh upstream data if it is modified
                    if (upstreamModifiedContainers.Count > 0)
                    {
                        RegenerateCAERepInvoker.InvokeAndWait(context, Container, true);
                        
                        EditInvoker.InvokeAndWait(context, Container);
                    }
                    else
                    {
                        if (solutionDataObj.CAERepReference == null && solutionDataObj.FileName == "")
                        {
                            RegenerateCAERepInvoker.InvokeAndWait(context, Container, true);
                        }
                        else
                        {
                            ipc.MonitorNewCAERepEvent.Set();
                        }
                        EditInvoker.InvokeAndWait(context, Container);
                    }
                }
                else
                {
                    EditInvoker.InvokeAndWait(context, Container);
                    ipc.MonitorNewCAERepEvent.Set();
                }

                ipc.MonitorNewCAERepEvent.WaitOne();
                var monitorEvent = ipc.MonitorNewCAERepEvent;
                ipc.MonitorNewCAERepEvent = null;
                monitorEvent.Dispose();

                // Clear the solution state
                var solutionState = Melmedex.ProjectSchematic.State.FullyDefined;
                using (context.ContainerReadLock(solutionDataObj.GetDataReference().Container))
                {
                    solutionState = solutionDataObj._solutionState.State;
                }
                if (solutionState != Melmedex.ProjectSchematic.State.UpToDate)
                {
                    Addin.SetSolutionState(context, SolutionStateType.eSolutionState, Melmedex.ProjectSchematic.State.NeedsUpdate, Container);

                    solutionDataObj._solutionState.State = Melmedex.ProjectSchematic.State.NeedsUpdate;
                    Utilities.SetStatesUpdated(context, Container);
                    if (simDCO != null)
                    {
                        using (context.ContainerWriteLock(simDCO.ContainerReference))
                        {
                            simDCO.SignalUpdated();
                            simDCO.SignalOutputsGenerated();
                            simDCO.SignalRefreshed();
                        }
                    }
                }

                // Set the Results state to dirty
                Addin.SetSolutionState(context, SolutionStateType.eResultsState, Melmedex.ProjectSchematic.State.Obsolete, Utilities.GetMatchingResultsCell(context, Container));
                
                Utilities.SetStatesUpdated(context, Utilities.GetMatchingResultsCell(context, Container));
            }
            catch (CommandFailedException ex)
            {
                if (ex.InnerException != null && ex.InnerException is UserReadableFailureException)
                {
                    throw ex;
                }
                else
                {
                    // The update failed: passed on so the cell does not show as updated.
                    throw;
                }
            }
            catch (Exception)
            {
                // The update failed: passed on so the cell does not show as updated.
                throw;
            }
        }


        private bool ConnectedToSimulation(IFullContext context)
        {
            // This is confusingly titled as it relates to 'Mechanical Setup' but in this case
            // the source means that this is connected to the Simulation system so we are
            // now going to ignore the mesh source in this scenario. For now this makes things 
            // simplier in Autodyn.
            var sourceDict = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, Container);
            if (sourceDict.ContainsKey("MechanicalSetup") ||
                sourceDict.ContainsKey("SimulationGeneratedMesh"))
            {
                return true;
            }
            return false;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateSolution Create()
        {
            return new UpdateSolution();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateSolution Create(DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateSolution SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        /// <summary>
        /// Provides the correct documentation on any parameter.
        /// \param paramName The name of the parameter.
        /// \return The documentation.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
          if (paramName.Length == 0)
          {
            return @"<summary>
 <para>
 Opens the AUTODYN editor and loads any associated input file.
 If no file is associated the editor will open and create a new project.
 </para>
 <para>
 If the system is linked to either the Mesh system or the
 Explicit Dynamics (MELMEDEX) system, the data from those systems
 will be brought through to the AUTODYN editor for Pre-Processing, Solving
 and Post-Processing.
 </para>
 <para>
 The data brought through from other systems will overwrite any data in the
 model before the update.
 </para>
 </summary>";
          }
          if (paramName == "Container")
          {
            return @"";
          }
          return null;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
