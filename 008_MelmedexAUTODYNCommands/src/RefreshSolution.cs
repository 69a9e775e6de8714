/*
 * Pulls fresh transfer data from each upstream connection whose container has changed and hands it
 * to the setup inside Container. Execute asks the schematic which upstream containers were
 * modified and resolves each one's connection to a transfer data reference. It stores the transfer
 * file on the setup's CAERepReference, then either sends the file over the open IPC channel or
 * marks the setup for a forced update. After the loop, the container is signalled as refreshed and
 * modified under a write lock.
 */
namespace Melmedex.AUTODYN.Commands
{
    using System;
    using System.Collections.Generic;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Addins.Infrastructure;
    using Melmedex.Core.DataModel.ProjectSystem;

    using Melmedex.Core.Locale;
    using Melmedex.Utilities.Collections;
    using Melmedex.Utilities;
    using Melmedex.Core.DataModel;
    using Melmedex.Addins.Infrastructure.DataTransfer;
    using Melmedex.AUTODYN.DataModel;
    using Melmedex.ProjectSchematic;
    using Melmedex.Addins.Infrastructure.StaticHelpers;

    /// <summary>
    /// When the AUTODYN system is connected to a Mesh system or an
    /// Explicit Dynamics system, asks that connected system for the files
    /// needed to update the AUTODYN model.
    ///
    /// The data is kept until the user updates the system component.
    /// </summary>
    [Command("RefreshSetup", Namespace = "Autodyn", Exposure = ExposureLevel.Private, DeprecatedAlias = "RefreshSolution")]
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "Refresh")]
    public class RefreshSolution : ICommand
    {
        /// <summary>
        /// Reference to the setup container being refreshed; every lookup, lock and signal in
        /// Execute is keyed on it.
        /// </summary>
        [Parameter(Exposure = ExposureLevel.Fixed)]
        public DataContainerReference Container;

        /// <summary>
        /// Both fields are rebuilt at the start of each Execute call, so nothing carries over from
        /// one run to the next.
        /// </summary>
        private UpstreamConnectionsObject       m_UpstreamConnections;
        private DataSourceHelper                m_SourceHelper;
        
        /// <summary>
        /// Performs a data retrieval from the connected upstream containers.
        /// </summary>
        /// <param name="context">Full command context.</param>
        public void Execute(IFullContext context)
        {   
            m_UpstreamConnections = Melmedex.AUTODYN.DataModel.Addin.GetUpstreamConnections(context, Container);
            m_SourceHelper = new DataSourceHelper(context);
            
            Output<SourceContainerDictionary> output = new Output<SourceContainerDictionary>();
            // Fills output with only the upstream containers that changed, keyed by transfer type
            // name; if none changed, the loop is skipped but the signals at the end are still
            // raised.
            ProjectSchematic.Queries.GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container, output);
            
            SourceContainerDictionary updated_up_containers = output.Get();

            foreach(KeyValuePair<string, List<DataContainerReference>> upstreamContainer in updated_up_containers)
            {
                // Stays null unless the type is MechanicalSetup or SimulationGeneratedMesh, so for
                // MechanicalModel or any other type the NREP message below carries a null
                // location.
                string fileLocation = null;

                Guid connectionID;
                DataReference transferDataRef;
                // The key chooses which connection is looked up, and both the connection ID and
                // the transfer data reference it yields are needed to fetch the data.
                m_UpstreamConnections.RetrieveConnection(context, upstreamContainer.Key, Container, out connectionID, out transferDataRef);

                DataReference retrievedTransData = TransferDataHelper.RetrieveData(context, transferDataRef, connectionID);
                // A null result stops the whole command, so later connections in the dictionary
                // are not processed and no refresh is signalled.
                if(retrievedTransData == null)
                {
                    throw new UserReadableFailureException(Message.Format("Failed to refresh upstream data. You may need to update upstream cells."));
                }

                DataReference aDataReference = null;
                using (context.ContainerReadLock(Container))
                {
                    // Takes the first AutodynSetup data object in the container; the read lock
                    // covers only this lookup, not the property writes below.
                    aDataReference = context.Project.GetDataReferencesByType(Container, "AutodynSetup").First();
                }

                switch( upstreamContainer.Key )
                {
                    case "MechanicalModel":
                        break;
                    // Both file-carrying types follow the same path: read the TransferFile
                    // reference, keep its Location for the IPC message, and point the setup's
                    // CAERepReference at that file.
                    case "MechanicalSetup":
                        DataReference transferFile = DataModelHelper.GetProperty<DataReference>(context, retrievedTransData, "TransferFile");
                        fileLocation = DataModelHelper.GetProperty<string>(context, transferFile, "Location");

                        DataModelHelper.SetProperty<DataReference>(context, aDataReference, "CAERepReference", transferFile);
                        break;
                    case "SimulationGeneratedMesh":
                        DataReference transferFile2 = DataModelHelper.GetProperty<DataReference>(context, retrievedTransData, "TransferFile");


                        fileLocation = DataModelHelper.GetProperty<string>(context, transferFile2, "Location");

                        DataModelHelper.SetProperty<DataReference>(context, aDataReference, "CAERepReference", transferFile2);

                        break;
                    default:
                        Console.WriteLine("FEModeler does not care about the '" + upstreamContainer.Key + "' Data Type");
                        break;
                }

                AUTODYNIPC ipc = Addin.GetIPCForReference(context, aDataReference);
                // With no open channel the new file cannot be pushed now, so bForceUpdate makes
                // the setup pick it up on its next update instead.
                if (ipc.IsIPCOpen() == false)
                {
                    DataModelHelper.SetProperty<bool>(context, aDataReference, "bForceUpdate", true);
                }
                else
                {
                    // Sends the file location under the NREP message and then clears bRefreshing
                    // on the channel object.
                    ipc.SendMessageToAd("NREP", fileLocation);
                    ipc.bRefreshing = false;
                }
            }

            // Runs once after all connections are handled, under a write lock because it changes
            // the container's state.
            using (context.ContainerWriteLock(Container))
            {
                // AES Partner Implicit Explicit companion requires SignalRefreshed() for certain jobs to work
                context.Project.SignalRefreshed(Container);
                context.Project.SignalModified(Container);
            }
        }
    }
}
