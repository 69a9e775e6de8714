/*
 * Saves a mesh file from the key-grid editor for the system that owns the given container. It
 * walks from the container to its master component and then its system, and finds the sibling "ICE
 * Solver Setup" and "ICE" containers by name. It reads one entity from each under a read lock,
 * then reads its simulation-type and key-grid properties. It returns early for port-flow
 * simulations, when the key-grid option is off, or while a key-grid update is already active.
 * Otherwise it creates an updater, saves the file through it and clears it by its id.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using SysEx = System.Exception;

using Melmedex.ICEngine.Data;

namespace Melmedex.ICEngine.Commands
{
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "ICESaveMSHFile")]
    [Command("ICESaveMSHFile", Namespace = "ICEngine", Exposure = ExposureLevel.Internal)]
    public class ICESaveMSHFile : ICommand
    {

        /// <summary>
        /// This command will read profile file
        /// </summary>
        /// 
        [Parameter]
        public DataContainerReference contRef;
        public void Execute(IFullContext context)
        {

            DataReference compReference = Melmedex.ProjectSchematic.Queries.GetMasterComponentForContainerQuery.InvokeAndWait(contRef);
            DataReference systemRef = Melmedex.ProjectSchematic.Queries.GetSystemForComponentQuery.InvokeAndWait(compReference);

            DataContainerReference setupref = Melmedex.ProjectSchematic.Queries.GetContainerForSystemComponentQuery.InvokeAndWait(systemRef, "ICE Solver Setup");
            DataContainerReference geomref = Melmedex.ProjectSchematic.Queries.GetContainerForSystemComponentQuery.InvokeAndWait(systemRef, "ICE");

            DataReference setupEnity;
            DataReference gemoEntity;
            using (context.ContainerReadLock(setupref))
            {
                // Takes the first ICESetupData entity, so the setup container must hold at least
                // one or the indexing throws; the lock is released as soon as the reference is
                // taken.
                setupEnity = context.Project.GetDataReferencesByType(setupref, "ICESetupData")[0];
            }
            using (context.ContainerReadLock(geomref))
            {
                // The same first-entity rule applies to the ICEData entity in the geometry
                // container.
                gemoEntity = context.Project.GetDataReferencesByType(geomref, "ICEData")[0];
            }
            var simType = (enumICSimulationType)GetEntityPropertyQuery.InvokeAndWait(gemoEntity, "ICSimulationType");
            var keygridVal = (enumYN)GetEntityPropertyQuery.InvokeAndWait(setupEnity, "ICKeyGridOption");
            var kgst = (int)GetEntityPropertyQuery.InvokeAndWait(context, setupEnity, "KeyGridSytemType");
            if (simType == enumICSimulationType.eICSimulationPortFLow)
                return;
            if (keygridVal == enumYN.eICNo)
                return;
            // A static flag shared across updaters stops a second updater from being created while
            // another update is running.
            if (KeyGridUpdater._isUpdteActive) return;

            KeyGridUpdater updater;
            // The updater arrives through the out parameter and is used directly on the next line.
            KeyGridUpdater.CreateUpdaterAsync(contRef, context,out updater);
            // Simple case, just create the file and exit. No processing
            // has to take place
            updater.SaveMSHfileFromEditor();
            // Releases the updater by the id it reports, after the save has finished.
            KeyGridUpdater.clearUpdaters(updater.GetUpdaterId());

        }
    }
}
