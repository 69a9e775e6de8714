/*
 * Refreshes the ICE solver setup container, resets the solver settings and writes the setting
 * files, and may regenerate the key grid. It ends by signalling, under a write lock, that the
 * container is refreshed and its outputs are generated. It walks from the setup container to its
 * master component and system, then to the system's ICE container. It reads the simulation type
 * from the ICE data and the key-grid options from the setup data. ICUtility holds the current
 * setup component and solver settings as shared state, so the container is registered before
 * settings are initialised. The finally block disposes the progress monitor on every exit,
 * including early returns.
 */
using System;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Threading;
using Melmedex.Core.Commands.Standard;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ICEngine.Data;


namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// Update ICE solver setup  command.
    /// </summary>
    [Command(Namespace = "ICEngine", Name = "UpdateICESetupComponent")]
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "Update")]
    public partial class UpdateICESetupComponentCommand : ICommand
    {
        /// <summary>The container for the ICE solver setup</summary>
        [Parameter]
        public Core.DataModel.ProjectSystem.DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            // Registers this container with ICUtility before the refresh runs; the same call is
            // made again after the key-grid check below.
            ICUtility.setICESetupComponent(Container);

            IProgressMonitor progressMonitor = context.ProgressMonitor;
            try
            {
                RefreshICESetupComponentCommand.InvokeAndWait(context, Container);

                DataReference masterComponentDataRef = GetMasterComponentForContainerQuery.InvokeAndWait(Container);

                DataReference systemComponentDataRef = GetSystemForComponentQuery.InvokeAndWait(masterComponentDataRef);

                DataContainerReference geometryContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(systemComponentDataRef, "Geometry");

                DataContainerReference meshContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(systemComponentDataRef, "Mesh");

                DataContainerReference ICEContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(systemComponentDataRef, "ICE");

                DataReference ICESetupDataRef;
                using (context.ContainerReadLock(Container))
                {
                    // Takes the first ICESetupData reference in the setup container; the read lock
                    // covers only this lookup.
                    ICESetupDataRef = context.Project.GetDataReferencesByType(Container, "ICESetupData")[0];
                }

                DataReference ICEDataRef;
                using (context.ContainerReadLock(ICEContainerRef))
                {
                    // Takes the first ICEData reference in the system's ICE container; its
                    // simulation type decides whether the key-grid branch applies.
                    ICEDataRef = context.Project.GetDataReferencesByType(ICEContainerRef, "ICEData")[0];
                }               


                enumICSimulationType simulationType = (enumICSimulationType)GetEntityPropertyQuery.InvokeAndWait(ICEDataRef, "ICSimulationType");

                enumYN IsKeyGridOption = (enumYN)GetEntityPropertyQuery.InvokeAndWait(ICESetupDataRef, "ICKeyGridOption");                

                // Reads both values through the context overload; the system type is then compared
                // against the two-valve and four-valve key-grid kinds.
                int systemType = (int)GetEntityPropertyQuery.InvokeAndWait(context, ICESetupDataRef, "KeyGridSytemType");

                bool isDuplicateSystem = (bool)GetEntityPropertyQuery.InvokeAndWait(context, ICESetupDataRef, "IsDuplicateSystem");

                // For a two-valve or four-valve system, a key-grid update already in progress ends
                // the command here, before the settings are reset or the container is signalled.
                if (systemType == (int)enumICEKeyGridSytemType.eICETwoValve || systemType == (int)enumICEKeyGridSytemType.eICEFourValve)
                {
                    if (KeyGridUpdater._isUpdteActive == true)
                        return;
                }

                ICUtility.setICESetupComponent(Container);
                // Resets the solver settings to their defaults before either branch writes the
                // setting files.
                ICUtility.InitializedefaultsSolverSetting();

                //to handle Forte related  variables
                if(ICUtility.getsolverType()== (int)enumSolverSelection.eForte_Combustion)
                {
                    // Forte combustion path: the Forte variables are initialised before the
                    // setting files are written. The container is then signalled, and the method
                    // returns without any key-grid work.
                    ForteSetup.InitializeForteVariables(Container,context);

                    ICUtility.updateSettingFiles();

                    using (context.ContainerWriteLock(Container))
                    {
                        Core.DataModel.DataObjects.DataObjectContainer container = context.Project.GetContainerObject(Container, Addin.key) as Core.DataModel.DataObjects.DataObjectContainer;

                        container.SignalRefreshed();

                        container.SignalOutputsGenerated();
                    }
                    return;
                }





                ICUtility.updateSettingFiles();


                // The key grid is regenerated only for 1D or combustion simulations, only when the
                // key-grid option is No, and only when no updater is active.
                if (simulationType == enumICSimulationType.eICSimulation1D || simulationType == enumICSimulationType.eICSimulationCombustion)
                {
                    if(IsKeyGridOption == enumYN.eN && KeyGridUpdater._isUpdteActive == false)
                    {
                        ICUtility.InitilizeValuesKeyGrid();

                        if (isDuplicateSystem == false)
                        {

                            // Single system: a KeyGridUpdater for this system recomputes the crank
                            // angles inline, and its registration is then cleared by id.
                            DataReference systemRef = Addin.GetSystemReferenceFromContainerReference(CurrentContext.AsCommandContext, Container);

                            KeyGridUpdater keyGridUpdator = new KeyGridUpdater(systemRef, systemRef, CurrentContext.AsCommandContext);

                            keyGridUpdator.UpdateCrankAngle(false);

                            KeyGridUpdater.clearUpdaters(keyGridUpdator.GetUpdaterId());

                        }
                        else
                        {

                            KeyGridUpdater keyGridUpdator;

                            // Duplicated system: an updater is created, and its id is passed to an
                            // ICEUpdateKeyGrid command that is queued asynchronously.
                            KeyGridUpdater.CreateUpdaterAsync(Container, context, out keyGridUpdator, true);

                            ICEUpdateKeyGrid iceBuildCommand = new ICEUpdateKeyGrid();
                            iceBuildCommand.Container = Container;
                            iceBuildCommand.UpdaterId = keyGridUpdator.GetUpdaterId();
                            context.InvokeAsync(iceBuildCommand);

                            // Blocks this thread for 5000 ms after queueing, before the container
                            // signals below are sent.
                            Thread.Sleep(5000);
                        }
                       

                    }
                }

                using (context.ContainerWriteLock(Container))
                {
                    // Signals refreshed before outputs generated, in the same order as the Forte
                    // branch.
                    Core.DataModel.DataObjects.DataObjectContainer container = context.Project.GetContainerObject(Container, Addin.key) as Core.DataModel.DataObjects.DataObjectContainer;

                    container.SignalRefreshed();

                    container.SignalOutputsGenerated();
                }

            }
            finally
            {
                if (progressMonitor != null)
                    ((IDisposable)progressMonitor).Dispose();
            }
        }
    }
}
