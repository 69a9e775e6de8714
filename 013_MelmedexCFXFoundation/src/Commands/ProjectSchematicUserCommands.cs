/*
 * Two commands rebuild a data container's state. ResetContainerCommand collects the container's
 * source object and external path objects under a read lock. If there is a source, it releases any
 * open editor and saves its InitCCL. It then resets the source, deletes it and builds a new object
 * of the same type, which takes over the retained data, the provider links and the saved InitCCL.
 * ReinitializeContainerCommand first runs that reset through ResetContainerInvoker and waits for
 * it, then marks the container's first data reference for refresh with UseInitCCL enabled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.Foundation.Commands
{
    [Command(Exposure=Core.DataSpecs.ExposureLevel.Private, Namespace="CFX")]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "Reset")]
    public class ResetContainerCommand : ICommand
    {
        /// <summary>
        /// Every lock, lookup and modification signal in Execute targets this container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        
        public void Execute(IFullContext context)
        {
            string initCCL = null;
            SourceDataObject oldSource = null;
            List<ExternalPathDataObject> externalPaths = new List<ExternalPathDataObject>();
            
            // The read lock only covers enumeration. If the container holds more than one
            // SourceDataObject, the last one found becomes oldSource.
            using (((IReadLockContainer) context).ContainerReadLock(this.Container)) {
                foreach (DataReference dRef in context.Project.GetAllDataReferences(this.Container)) {
                    if (context.Project.Implements<SourceDataObject>(dRef)) {
                        oldSource = context.Project.Bind<SourceDataObject>(dRef);
                    }
                    else if (context.Project.Implements<ExternalPathDataObject>(dRef)) {
                        externalPaths.Add(context.Project.Bind<ExternalPathDataObject>(dRef));
                    }
                }
            }
            // With no source object, the reset work is skipped entirely and only the modified
            // signal at the end is raised.
            if (oldSource != null) {
			   //CFX-9737: The DataObject does not close any Editors via Project API
			   //force it here to close all the open editors
                if (oldSource.EditorOpen() && oldSource is IAcquirable) {
		    		((IAcquirable) oldSource).ForceProxyRelease();
                }

			   // extract InitCCL from before reset
                if (oldSource is CUESourceDataObject) {
                    CUESourceDataObject cueSource = oldSource as CUESourceDataObject;
                    if (cueSource.InitCCL != null) {
                        initCCL = cueSource.InitCCL;
                    }
                }

                oldSource.RemoveOutputs(context);
                oldSource.ResetData(context);
                // The container is captured from the old source here because it is needed later to
                // delete the old source, construct its replacement and remove the external paths.
                DataObjectContainer dataObjectContainer = oldSource.Container;

                oldSource.ShutdownSourceDataObject();
                SourceDataObject source;
                using(((IWriteLockContainer) context).ContainerWriteLock(this.Container)) {
                    // Coupling setup providers in the same container are reset under the write
                    // lock before the old source is removed.
                    foreach (Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider.SystemCouplingSetupDataTransferProvider provider in
                        dataObjectContainer.GetDataObjectsByType<Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider.SystemCouplingSetupDataTransferProvider>()) {
                        provider.Reset();
                    }
                    dataObjectContainer.DeleteDataObject(oldSource);
                    // The replacement is built from the old object's own TypeSpec with its name
                    // and container. It therefore has the same concrete type, so a CUE source
                    // stays a CUE source and can accept InitCCL again.
                    object[] constructorParameters = new object[] { oldSource.Name, dataObjectContainer };
                    source = (SourceDataObject) oldSource.TypeSpec.CreateObject(constructorParameters);
                    
                    source.ForceRefresh = true;
                }
                // This runs outside any lock and reads from the old object, which has already been
                // deleted from the container.
                source.CopyRetainedData(context, oldSource);
                using (((IWriteLockContainer) context).ContainerWriteLock(this.Container)) {
                    IEnumerable<DataReference> oldDataReference = context.Project.GetAllDataReferences(this.Container);

                    // Every ProviderDataObject still points at the deleted source, so each one is
                    // repointed to the new source's reference.
                    foreach (DataReference dataRef in oldDataReference) {
                        if (context.Project.Implements<ProviderDataObject>(dataRef)) {
                            ProviderDataObject providerDataObject = context.Project.Bind<ProviderDataObject>(dataRef);
                            providerDataObject.DataSourceRef = source.GetDataReference();
                        }
                    }

                    foreach (DataObject dataObject in externalPaths) {
                        dataObjectContainer.DeleteDataObject(dataObject);
                    }

                    // A null InitCCL, or one from a non-CUE source, leaves the new object's
                    // default in place.
                    if (initCCL != null) {
                        source.SetProperty("InitCCL", initCCL);
                    }
                }
                // ResetFinished is called only after the write lock is released.
                source.ResetFinished(context);
            }
            // The modified signal is raised even when no source was found.
            using (((IWriteLockContainer) context).ContainerWriteLock(this.Container)) {
                context.Project.SignalModified(this.Container);
            }
        }
    }

    [Command("ReinitializeContainerCommand", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public, Namespace="CFX")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh", "ReinitializeContainer")]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "ReinitializeContainer")]
    public class ReinitializeContainerCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            // Issue a reset first
            ResetContainerInvoker.InvokeAndWait(context, Container);

            Melmedex.Core.DataModel.DataReference sourceRef;
            using (((IWriteLockContainer)context).ContainerWriteLock(this.Container))
            {
                // The property updates below go to whichever reference comes first in the reset
                // container.
                sourceRef = context.Project.GetAllDataReferences(Container)[0];
                context.Project.SetProperty(sourceRef, "UseInitCCL", true);
                // Enabling UseInitCCL together with the Refresh state asks the next update to
                // start from the InitCCL that the reset restored.
                context.Project.SetProperty(sourceRef, "State", State.Refresh);
                context.Project.SignalModified(Container);
                context.Project.SignalOutputsReset(Container);
            }
        }
    }
}
