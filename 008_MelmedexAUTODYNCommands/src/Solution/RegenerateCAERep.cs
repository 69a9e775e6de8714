/*
 * Re-reads transfer data from every upstream source of the setup container and points the setup's
 * CAERepReference at each transfer file it finds. It then sets the solution's bForceUpdate flag
 * from bSetForced. Unlike RefreshSolution, it walks all sources rather than only modified ones. It
 * also sends nothing over IPC and raises no refreshed or modified signal.
 */
namespace Melmedex.AUTODYN.Commands.Solution
{
    using System;
    using System.Collections.Generic;

    using Melmedex.Core.Commands;
    using Melmedex.AUTODYN.DataModel;
    using Melmedex.Addins.Infrastructure;
    using Melmedex.Core.DataModel.ProjectSystem;

    using Melmedex.Core.Locale;
    using Melmedex.Utilities.Collections;
    using Melmedex.Utilities;
    using Melmedex.Core.DataModel;
    using Melmedex.Addins.Infrastructure.DataTransfer;
    using Melmedex.ProjectSchematic;
    using Melmedex.Addins.Infrastructure.StaticHelpers;

    /// <summary>
    /// Asks the mechanical system to generate a new CAERep and
    /// the files that go with it.
    /// </summary>
    [Command("RegenerateCAERep", Namespace = "Autodyn")]
    public class RegenerateCAERep : ICommand
    {
        /// <summary>
        /// The Workbench reference for the setup container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Defines wether the solution.bForceUpdate flag should be set.
        /// </summary>
        [Parameter]
        public bool bSetForced;

        /// <summary>
        /// Rebuilt at the start of each Execute call from the current context and Container.
        /// </summary>
        private UpstreamConnectionsObject       m_UpstreamConnections;
        private DataSourceHelper                m_SourceHelper;
        
        /// <summary>
        /// Performs a data retrieval from the connected upstream containers.
        /// </summary>
        /// <param name="context">Full command context.</param>
        public void Execute(IFullContext context)
        {
            // Fetched once before the loop; its bForceUpdate field is the only solution state this
            // command writes directly rather than through DataModelHelper.
            AUTODYNSolutionDataObject sol = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, Container);

            m_UpstreamConnections = Melmedex.AUTODYN.DataModel.Addin.GetUpstreamConnections(context, Container);
            m_SourceHelper = new DataSourceHelper(context);
            
            // Returns all source containers keyed by transfer type, whether or not they changed;
            // with no sources the loop is skipped and bForceUpdate keeps its earlier value.
            SourceContainerDictionary up_containers = ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, Container);
            
            foreach(KeyValuePair<string, List<DataContainerReference>> upstreamContainer in up_containers)
            {
                
                Guid connectionID;
                DataReference transferDataRef;
                m_UpstreamConnections.RetrieveConnection(context, upstreamContainer.Key, Container, out connectionID, out transferDataRef);

                DataReference retrievedTransData = TransferDataHelper.RetrieveData(context, transferDataRef, connectionID);
                // Any connection without retrievable data aborts the command, while
                // CAERepReference changes made in earlier iterations stay in place.
                if(retrievedTransData == null)
                {
                    throw new UserReadableFailureException(Message.Format("Failed to refresh upstream data. You may need to update upstream cells."));
                }

                DataReference aDataReference = null;

                using (context.ContainerReadLock(Container))
                {
                    // Uses the first AutodynSetup object; the read lock is released before
                    // CAERepReference is written.
                    aDataReference = context.Project.GetDataReferencesByType(Container, "AutodynSetup").First();
                }
                switch( upstreamContainer.Key )
                {
                    // MechanicalModel brings no transfer file here, so the setup's CAERepReference
                    // is left as it was.
                    case "MechanicalModel":
                        break;
                    // For the file-carrying types, the TransferFile reference from the retrieved
                    // data becomes the setup's CAERepReference, and a later source overwrites an
                    // earlier one.
                    case "MechanicalSetup":
                        DataReference transferFile        = DataModelHelper.GetProperty<DataReference>(context, retrievedTransData, "TransferFile");
                        string        fileLocation        = DataModelHelper.GetProperty<string>(context, transferFile, "Location");
                        
                        DataModelHelper.SetProperty<DataReference>(context, aDataReference, "CAERepReference", transferFile);
                        break;
                    case "SimulationGeneratedMesh":
                        DataReference transferFile2       = DataModelHelper.GetProperty<DataReference>(context, retrievedTransData, "TransferFile");
                        string        fileLocation2       = DataModelHelper.GetProperty<string>(context, transferFile2, "Location");

                        DataModelHelper.SetProperty<DataReference>(context, aDataReference, "CAERepReference", transferFile2);
                        
                        break;
                    default:
                        Console.WriteLine("FEModeler does not care about the '" + upstreamContainer.Key + "' Data Type");
                        break;
                }
                // The same value is written on every iteration, so the final flag equals
                // bSetForced whenever at least one source exists.
                if(bSetForced)
                {
                    sol.bForceUpdate = true;
                }
                else
                {
                    sol.bForceUpdate = false;
                }
            }
        }
    }
}
