using Melviren.Simulation.RemoteItf;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.ProjectSchematic;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core
{
	/// <summary>
	/// Filters out the analysis (static, modal, etc.) calculations based on the selected solver.
	/// </summary>
	public class FilterAnalysisEvent
	{
        /// <summary>
        /// Collects one filter argument set per running connection, so several setup containers
        /// sharing a connection add their filters into the same entry.
        /// </summary>
        private Dictionary<DataModel.SimulationConnection, AnalysisFilteringEventArgs> addinCollectionMgrAndFilterArgs;
        private DataReference connectionRef = null;

        /// <summary>
        /// Adds the analysis filter.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="SetupDataContainerRef">The setup container reference.</param>
        /// <param name="systemRef">The system reference.</param>
		private void AddAnalysisFilter(IProtectedContext context, DataContainerReference SetupDataContainerRef, DataReference systemRef)
		{
            // A null system reference is allowed by the constructor's loop, so only a missing
            // setup container ends here.
            if (SetupDataContainerRef == null)
            {
                return;
            }

            DataSourceHelper helper = new DataSourceHelper(context); //Mech Model container
            DataReference mechanicalModel = helper.GetEntity(SetupDataContainerRef, "MechanicalModel");
            if (mechanicalModel == null)
            {
                return;
            }
            // Kept in a field as well, so the last connection looked up is the one remembered
            // after construction.
            this.connectionRef = helper.GetEntity(mechanicalModel.Container, "SimulationConnection");
            DataModel.SimulationConnection connection = Addin.GetSimulationConnectionObject(context, connectionRef) as DataModel.SimulationConnection;
            if (connection == null)
            {
                return;
            }
			// When no system reference is given, a connection already seen is not processed again;
			// with one, further filters are appended to its entry.
			if (this.addinCollectionMgrAndFilterArgs.ContainsKey(connection) && systemRef == null)
			{
				return;
			}

            // Connections that are not running are skipped before any entry is created, so
            // FilterAnalysis never reaches them.
            if (!connection.IsRunning()) return;

			
            DataReference connectorsEntity = helper.GetEntity(SetupDataContainerRef, helper.GetSimulationSetupEntityType(SetupDataContainerRef));
            // Without a setup entity there is no environment id, so no entry is created for this
            // container.
            if (connectorsEntity == null)
                return;
			int environmentId = DataModelHelper.GetProperty<int>(context, connectorsEntity, "EnvironmentId");
			
			if (!addinCollectionMgrAndFilterArgs.ContainsKey(connection))
			{
				// The entry is created even when no filter is added below, giving the connection
				// an empty argument set.
				addinCollectionMgrAndFilterArgs.Add(connection, new AnalysisFilteringEventArgs());
			}
			
			if (systemRef != null)
			{
				TemplatePropertyRetriever retriever = new TemplatePropertyRetriever(context, SetupDataContainerRef);
				// The environment id is read as an int and cast to uint; a negative value would
				// wrap to a large unsigned number.
				addinCollectionMgrAndFilterArgs[connection].AddFilter((uint)environmentId, retriever.AnalysisType, retriever.PhysicsType, retriever.SolverType);
			}
        }

        /// <summary>
        /// Initializes a new instance of the FilterAnalysisEvent class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="systemRef">The system reference.</param>
		public FilterAnalysisEvent(IProtectedContext context, DataReference systemRef)
		{
			// With no context the dictionary stays null, and a later FilterAnalysis call would
			// throw.
			if (context == null)
				return;
			
			addinCollectionMgrAndFilterArgs = new Dictionary<SimulationConnection, AnalysisFilteringEventArgs>();

			//additional disambiguation, if we need via the app specifying a system reference
			if( systemRef == null )
			{
                foreach (DataContainerReference setupContainer in context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSetup"))
                {
                    // systemRef is null here, so AddAnalysisFilter creates entries without adding
                    // filters in this branch.
                    AddAnalysisFilter(context, setupContainer, systemRef);
                }
			}
			else
			{
				DataContainerReference setupContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSetup", context, systemRef);
				// Only the setup container of the given system is considered when a system
				// reference is supplied.
				if (setupContainer != null) //means we have MDB exported system
				{
					AddAnalysisFilter(context, setupContainer, systemRef);
				}
			}
		}
        /// <summary>
        /// Fiters the analysis.
        /// </summary>
        public void FilterAnalysis()
		{
			foreach (KeyValuePair<SimulationConnection, AnalysisFilteringEventArgs> item in addinCollectionMgrAndFilterArgs)
			{
                // A connection without an application link is skipped, and the loop goes on
                // with the remaining connections.
                if (item.Key.AddinToApplicationConnection == null) continue;

                // The static flag is raised only around the application call and is cleared
                // even if that call throws.
                Addin.StaticHelper._filteringUI = true;
                try
                {
                    item.Key.MechanicalApplicationApi.FilterAnalysis(item.Value);
                }
                finally
                {
                    Addin.StaticHelper._filteringUI = false;
                }

			}
		}

        /// <summary>
        /// Meshing variant: it has no running check and passes zero as the environment id, reading
        /// the types from the container's system properties.
        /// </summary>
        private void AddAnalysisFilterForMeshing(IProtectedContext context, DataContainerReference MeshDataContainerRef, DataReference systemRef)
        {
            if (context == null)
                return;
            
            DataSourceHelper helper = new DataSourceHelper(context); //Mech Mesh container         	

            // A missing mechanical model makes the Container access below throw rather than
            // return.
            DataReference mechanicalModel = helper.GetEntity(MeshDataContainerRef, "MechanicalModel");
            this.connectionRef = helper.GetEntity(mechanicalModel.Container, "SimulationConnection");

            DataModel.SimulationConnection connection = Addin.GetSimulationConnectionObject(context, connectionRef) as DataModel.SimulationConnection;
            if (connection == null)
            {
                return;
            }
            if (addinCollectionMgrAndFilterArgs.ContainsKey(connection) && systemRef == null)
            {
                return;
            }
            if (!addinCollectionMgrAndFilterArgs.ContainsKey(connection))
            {
                addinCollectionMgrAndFilterArgs.Add(connection, new AnalysisFilteringEventArgs());
            }
            if (systemRef != null)
            {
                SystemPropertyDictionary systemProperties = GetSystemPropertiesForContainerQuery.InvokeAndWait(context, MeshDataContainerRef, null);
                TemplatesLoader.SystemClass systemType = TemplatePropertyRetriever.GetSystemType(systemProperties);
                addinCollectionMgrAndFilterArgs[connection].AddFilter(0, systemType.Property("AnalysisType"), systemType.Property("PhysicsType"), systemType.Property("SolverType"));
            }
        }
	}

}
