/*
 * Opens an AQWA editing session for the selected Setup container or, when that container holds no
 * Model entity, for an AqwaSolution container found among its upstream sources. Before any session
 * is started, every downstream AQWA container that references the same Model is checked, and the
 * command publishes an error message and stops if one lacks upstream transfer data or uses a
 * different Model, either itself or through its upstream transfer container. Only after all checks
 * pass does it connect to AQWA, open the model file, queue an orphan clean-up, run
 * SetSaveDirectory on the Model container and bring the client window to the front.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.UI.Toolkit;
using RemotingEvent = Melmedex.Addins.Infrastructure.Remoting.FrameworkEventHandler;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Remoting;
using ANSUI = Melmedex.UI.Toolkit;
using Melmedex.Core.Messaging;
using Melmedex.Core.Events;

namespace Melmedex.AQWA.Commands
{
    [Command("SmartEditorStart", Exposure = ExposureLevel.Public, Namespace = "AQWA")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSetup", "SmartEditorStart")]
    public partial class SmartEditorStart : ICommand
    {
        [Parameter]
        public DataContainerReference Container = null;

        /* 
         * @require - context not null
         * @require - context.Project not null
         * @require - Container not null
         * @require - MatchingDataContainerTypeQuery.InvokeAndWait(context, Container, "Melmedex.AQWA.CoreAddin:AqwaSetup")
         * * A Setup container must be selected as the Input parameter
         * 1. Handles Setup or Hydrodynamic Restraint containers
         * 2. Start AQWA session, open the model file and bring the editor to the front
         */
        public void Execute(IFullContext context)
        {
            // setupContainer starts as the selected container and is replaced only when the Model
            // has to be found upstream, so the system lookup further down uses whichever container
            // actually supplied the Model.
            DataContainerReference setupContainer = this.Container;
            DataSourceHelper dsh = new DataSourceHelper(context);
            DataReference drModel = dsh.GetEntity(Container, "AqwaModel");
            //This means our selected container is a HDS Restraint
            if(drModel == null)
            {
                // Each upstream AqwaSolution source overwrites both drModel and setupContainer, so
                // with several such sources the last one visited wins, even when its Model lookup
                // returned null.
                SourceContainerDictionary upstreamConnections = GetSourcesForContainerQuery.InvokeAndWait(context, Container);
                foreach (KeyValuePair<string, List<DataContainerReference>> containerReferencePair in upstreamConnections)
                {
                    foreach (DataContainerReference dcr in containerReferencePair.Value)
                    {
                        if(context.Project.GetContainerType(dcr) == "Melmedex.AQWA.CoreAddin:AqwaSolution")
                        {
                            drModel = dsh.GetEntity(dcr, "AqwaModel");
                            setupContainer = dcr;
                        }
                    }
                }
                // Reaching here with no Model means neither the selected container nor any
                // upstream Solution supplied one; the command reports this and returns before any
                // AQWA connection is made.
                if (drModel == null)
                {
                    string message = "Cannot edit system with no Model data!";
                    var msgEvent = new StandardMessageEvent(MessageType.Error, "onMessage", "AQWA", "AQWA " + message, "AQWA");
                    EventManager.FrameworkInstance.PublishAndWait(msgEvent);
                    return;
                }
            }
            // The system is resolved from setupContainer, and its own Setup and Solution
            // containers are fetched; drAQWASetup scopes the downstream search and names the
            // transfer data in the error texts, while drAQWASolution scopes the upstream transfer
            // lookup below.
            DataReference drSystem = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, setupContainer);
            DataContainerReference drAQWASetup = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, drSystem);
            dsh.GetEntity(drAQWASetup, "AqwaSetup");
            DataContainerReference drAQWASolution = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, drSystem);
            dsh.GetEntity(drAQWASolution, "AqwaSolution");

            // drModel was found either directly or upstream at this point.
            List<DataContainerReference> downstreamContainers = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, drModel.Container, drAQWASetup);
            //Need to check ALL HDR containers that use this DB, to verify that none are intermodel connections
            foreach (DataContainerReference dcr in downstreamContainers)
            {
                // A downstream container whose upstream transfer object is not connected has no
                // input data, so editing is refused for the whole system rather than skipping that
                // container.
                if (!CoreAddin.IsUpstreamHDTransferObjectConnected(context, dcr))
                {
                    Console.WriteLine("Connected Hydrodynamic Response with no Input data!");
                    string message = "Cannot edit connected systems with undefined " + drAQWASetup.Name + " Transfer data!";
                    MessageType msgType = MessageType.Empty;
                    msgType = MessageType.Error;
                    var msgEvent = new StandardMessageEvent(msgType, "onMessage", "AQWA", "AQWA " + message, "AQWA");
                    EventManager.FrameworkInstance.PublishAndWait(msgEvent);
                    return;
                }
                DataReference drDownstreamModel = dsh.GetEntity(dcr, "AqwaModel");
                // A missing Model counts as a mismatch, so a downstream container must reference
                // exactly the same Model entity as drModel to pass.
                if ((drDownstreamModel == null) || !(drDownstreamModel.Equals(drModel)))
                {
                    Console.WriteLine("Connected Hydrodynamic Response with no shared Model!");
                    string message = "Cannot edit system using " + drAQWASetup.Name + " transfer data not also sharing Model data!";
                    MessageType msgType = MessageType.Empty;
                    msgType = MessageType.Error;
                    var msgEvent = new StandardMessageEvent(msgType, "onMessage", "AQWA", "AQWA " + message, "AQWA");
                    EventManager.FrameworkInstance.PublishAndWait(msgEvent);
                    return;
                }
                // The same shared Model rule is applied one step further upstream, through the
                // transfer container that feeds this downstream container relative to the system's
                // Solution; a null result simply skips this check.
                DataContainerReference upstreamTransferContainerReference = ContainerHelper.GetUpstreamTransferContainer(context, dcr, drAQWASolution);
                //This can and often will be null!
                if (upstreamTransferContainerReference != null)
                {
                    DataReference upstreamTransferModel = dsh.GetEntity(upstreamTransferContainerReference, "AqwaModel");
                    if ((upstreamTransferModel == null) || !(upstreamTransferModel.Equals(drModel)))
                    {
                        Console.WriteLine("Connected Hydrodynamic Response with no shared Model!");
                        string message = "Cannot edit system using " + drAQWASetup.Name + " transfer data not also sharing Model data!";
                        MessageType msgType = MessageType.Empty;
                        msgType = MessageType.Error;
                        var msgEvent = new StandardMessageEvent(msgType, "onMessage", "AQWA", "AQWA " + message, "AQWA");
                        EventManager.FrameworkInstance.PublishAndWait(msgEvent);
                        return;
                    }
                }
            }

            // Every failed check has already returned, so a session is only started once all
            // downstream containers share drModel.
            CoreAddin.AddinConnectionManager addinConMgr = CoreAddin.StartAndConnectToAQWA(context, drModel.Container);
            {
                Melmedex.Core.Commands.Output<bool> returnVal = new Melmedex.Core.Commands.Output<bool>();
                // OpenFile is waited on, so the model file is open in the client before the
                // clean-up is queued and the save directory is set.
                OpenFile.InvokeAndWait(context, drModel.Container, returnVal);

                // The orphan removal is posted as an asynchronous framework event and not awaited,
                // so it may run before or after SetSaveDirectory below.
                RemotingEventHelper.FrameworkAsynchronousEvent(new RemotingEvent(delegate
                {
                    addinConMgr._melvirenHelper.WB2RemoveOrphans();
                }));
                // SetSaveDirectory pushes the model directory, project name and model file name to
                // the client only when the connection for this Model hash reports the client
                // running and connected; otherwise it does nothing.
                SetSaveDirectoryInvoker.InvokeAndWait(context, drModel.Container);
                {
                    // The client process of the connection just started is activated so the editor
                    // comes to the front.
                    System.Diagnostics.Process process = addinConMgr._AQWAConnection.ClientProcess;
                    Melmedex.UI.Application.ActivateWindow(process);
                }
            }
            return;
        }
    }
}
