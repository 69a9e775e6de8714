/*
 * Gets the Analysis for a newly created setup into an open AQWA editor. It first finds the setup's
 * AqwaModel and Geometry entities, the owning system, and that system's setup, solution and
 * results containers. It reads the model's ModelHash to look up the editor connection in
 * CoreAddin._addinConMgrDic, and continues only when that editor client is running and connected.
 * Every downstream container is then checked, and the first failed check publishes an error and
 * stops the command. Only after all checks pass does it create the analysis, send a state request
 * and bring the editor window back to the front.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands.HelperClasses;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
	/// NewSetup is called when a new system is created. This then adds a new or consumes an existing orphaned Analysis node if the editor is currently open.
	/// </summary>
	[Command("NewSetup", Namespace = "AQWA", Exposure = ExposureLevel.Internal)]
	[DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSetup", "ProcessNewSetup")]
	public class NewSetup : ICommand
    {
        /// <summary>
        /// The container to identify the new Setup container just created.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
         /// <o:internal type="code" />
        public bool _IsArgListProcessed_;
        /// <o:internal type="code" />
        private List<string> _argumentsList_;

        /// <o:internal type="code" />
        public void Execute(IFullContext context)
        {
            // setupcr and this.Container hold the same reference, so the lookups below that use
            // either one start from the new setup container.
            DataContainerReference setupcr = this.Container;

            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataReference aqwaModelReference = dataSourceHelper.GetEntity(this.Container, "AqwaModel");
            // A setup with no model or no geometry returns here without any message, so nothing is
            // sent to the editor.
            if (aqwaModelReference is null)
                return;
            DataReference geometryReference = dataSourceHelper.GetEntity(setupcr, "Geometry");
            if (geometryReference is null)
                return;

            // A null system reference skips all remaining work, again with no message.
            DataReference systemReference = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, setupcr);

            if (systemReference != null)
            {
                // modelcr is the system's AqwaSetup container, and its Name is put into the error
                // messages below.
                DataContainerReference modelcr = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, systemReference);
                DataReference modelReference = dataSourceHelper.GetEntity(modelcr, "AqwaSetup");

                DataContainerReference solutioncr = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, systemReference);

                DataContainerReference resultscr = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaResults", context, systemReference);

                // ModelHash is the key under which the editor connection for this model is stored.
                string hashCodeStr = DataModelHelper.GetProperty<string>(context, aqwaModelReference, "ModelHash");

                CoreAddin.AddinConnectionManager addinConMgr;
                // When the hash has no entry, addinConMgr is left null, and the connected test
                // below handles that case.
                CoreAddin._addinConMgrDic.TryGetValue(hashCodeStr, out addinConMgr);

                // The checks are ordered so that a missing manager or a missing connection stops
                // the test before the client is queried.
                bool connected = addinConMgr != null && addinConMgr._AQWAConnection != null && addinConMgr._AQWAConnection.IsClientRunningAndConnected();

                // When no editor is open and connected, the command ends here and the setup is not
                // sent to the editor.
                if (connected)
                {
                    // dependents are the AQWA containers downstream of the model's container,
                    // found relative to the setup container.
                    List<DataContainerReference> dependents = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, aqwaModelReference.Container, modelcr);
                    foreach (DataContainerReference dependent in dependents)
                    {
                        // Each dependent must have a connected upstream hydrodynamic transfer
                        // object; otherwise the command stops before any analysis is created.
                        if (!CoreAddin.IsUpstreamHDTransferObjectConnected(context, dependent))
                        {
                            System.Console.WriteLine("Connected Hydrodynamic Response with no Input data!");
                            string Message = "Cannot edit connected systems with undefined " + modelcr.Name + " Transfer data!";
                            MessageType t = MessageType.Info;
                            t = MessageType.Error;
                            StandardMessageEvent msg = new StandardMessageEvent(t, "onMessage", "AQWA", "AQWA " + Message, "AQWA");
                            EventManager.FrameworkInstance.PublishAndWait(msg);
                            return;
                        }

                        DataReference dependentModelReference = dataSourceHelper.GetEntity(dependent, "AqwaModel");
                        // The dependent must reference the very same AqwaModel entity as the new
                        // setup, and a dependent with no model also fails.
                        if (dependentModelReference is null || (!dependentModelReference.Equals(aqwaModelReference)))
                        {
                            System.Console.WriteLine("Connected Hydrodynamic Response with no shared Model!");
                            string Message = "Cannot edit system using " + modelcr.Name + " transfer data not also sharing Model data!";
                            MessageType t = MessageType.Info;
                            t = MessageType.Error;
                            StandardMessageEvent msg = new StandardMessageEvent(t, "onMessage", "AQWA", "AQWA " + Message, "AQWA");
                            EventManager.FrameworkInstance.PublishAndWait(msg);
                            return;
                        }

                        //we also need to check that the upstream transfer system also uses this model!
                        DataContainerReference upstreamTransferContainerReference = ContainerHelper.GetUpstreamTransferContainer(context, dependent, solutioncr);
                        // When a dependent has no upstream transfer container, there is nothing
                        // further to compare for it.
                        if (upstreamTransferContainerReference != null)
                        {
                            DataReference upstreamModelReference = dataSourceHelper.GetEntity(upstreamTransferContainerReference, "AqwaModel");
                            if (upstreamModelReference is null || (!upstreamModelReference.Equals(aqwaModelReference)))
                            {
                                System.Console.WriteLine("Connected Hydrodynamic Response with no shared Model!");
                                string Message = "Cannot edit system using " + modelcr.Name + " transfer data not also sharing Model data!";
                                MessageType t = MessageType.Info;
                                t = MessageType.Error;
                                StandardMessageEvent msg = new StandardMessageEvent(t, "onMessage", "AQWA", "AQWA " + Message, "AQWA");
                                EventManager.FrameworkInstance.PublishAndWait(msg);
                                return;
                            }
                        }
                    }
                    // then we need to send the request to connect the new AQWA object
                    List<DataContainerReference> downstreamChildren = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, aqwaModelReference.Container, modelcr);
                    // The new setup also appears in this list, and only the entry equal to it gets
                    // CreateNewAnalysis. For example, if three downstream containers are found and
                    // one of them is setupcr, exactly one analysis is created.
                    foreach (DataContainerReference updatedCR in downstreamChildren)
                    {

                       if (setupcr.Equals(updatedCR))
                        {
                            CreateAnalysisHelper.CreateNewAnalysis(context, addinConMgr, updatedCR, solutioncr, resultscr);
                        }
                    }

                    //invoke call to send a state request in the case there are any orphans to connect to this analysis
					SendStateRequest.InvokeAndWait(context, aqwaModelReference.Container);

                    // activate our window again to have focus!
                    System.Diagnostics.Process process = addinConMgr._AQWAConnection.ClientProcess;
                    // The editor client's process window is activated so that focus returns to the
                    // editor after the new analysis is sent.
                    Melmedex.UI.Application.ActivateWindow(process);
                }
            }
        }
    }
}
