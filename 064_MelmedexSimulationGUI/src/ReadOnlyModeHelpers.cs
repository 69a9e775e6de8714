/*
 * Decides whether the GUI may edit each kind of selected simulation container (result, solution,
 * setup, enhanced model, model), and whether it may do so in read-only or normal mode. Each
 * internal helper resolves the container from the view's selection, returns false when none is
 * found, and then defers to one of two private checks. Both private checks go from the container
 * to its system's SimulationModel container and look up the MechanicalModel and
 * SimulationConnection entities. They then inspect any running session. The read-only check
 * accepts a session that is not running, or one that runs with a UI and was started read-only. The
 * normal check rejects exactly that read-only case.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.UI;

namespace Melmedex.Simulation.GUI
{
	public class ReadOnlyModeHelpers
	{
		/// <summary>
		/// Returns true only when every condition holds. The cell is neither Error nor Blocked. A
		/// SimulationModel container can be found. The MechanicalModel entity, the
		/// SimulationConnection entity and the connection object all exist. Either no session is
		/// running, or the running one has a UI and was started read-only. Any missing link yields
		/// false.
		/// </summary>
		private static bool AllowEditInReadOnlyModeForContainer(IQueryContext context, DataContainerReference containerReference)
		{
            State state = StateHelper.GetCellState(context, containerReference);
            // An Error or Blocked cell state rules out read-only editing before any entity lookup
            // happens.
            if (state == State.Error || state == State.Blocked)
            {
                return false;
            }
            
            // A container that is already a SimulationModel is used directly. Any other type is
            // mapped through its owning system to that system's SimulationModel container. If
            // there is no system or no such container, the result is false.
            DataContainerReference modelContainer = null;
            if (context.Project.GetContainerType(containerReference) != "Melmedex.Simulation.Core.Addin:SimulationModel")
			{
				DataReference system = ProjectHierarchyHelpers.GetSystemForContainer(context, containerReference);
				if (system != null)
				{
					modelContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", context, system);
				}

				if (modelContainer == null)
				{
					return false;
				}
			}
			else
			{
				modelContainer = containerReference;
			}
			
			// Entity lookups use the ambient command context, not the query context passed in.
			DataSourceHelper dataSourceHelper = new DataSourceHelper(CurrentContext.AsCommandContext);
            DataReference mechanicalModelEntity = dataSourceHelper.GetEntity(modelContainer, "MechanicalModel");
			if (mechanicalModelEntity == null)
			{
				return false;
			}
			// The SimulationConnection entity is searched in the container of the MechanicalModel
			// entity, not in modelContainer directly.
			DataReference simulationConnectionEntity = dataSourceHelper.GetEntity(mechanicalModelEntity.Container, "SimulationConnection");
			if (simulationConnectionEntity == null)
			{
				return false;
			}
            
			// The connection object is fetched from the core addin; a null result gives false.
			SimulationConnection simulationConnection = Simulation.Core.Addin.GetSimulationConnectionObject(context, simulationConnectionEntity);
			if (simulationConnection == null)
			{
				return false;
			}
			// A connection that is not running skips these checks and allows the read-only edit.
			// Running without a UI gives false. Running with a UI but not started read-only gives
			// false. Running with a UI and started read-only gives true.
			if (simulationConnection.IsRunning())
			{
				if (!simulationConnection.IsRunningUI())
				{
					return false;
				}

				SimulationProcessConnection associatedProcessConnection = simulationConnection.ProcessConnection;
				// Read-only status is derived from three values of the process connection taken
				// together: its start mode, its start-as-read-only flag and its hidden flag.
				bool readOnly = Simulation.Core.Addin.IsReadOnlyMode(associatedProcessConnection.SimulationStartMode, associatedProcessConnection.StartAsReadOnly, associatedProcessConnection.IsHidden);
				if (!readOnly)
				{
					return false;
				}
			}

			return true;
		}

        /// <summary>
        /// Returns true unless a normal edit would clash with a running read-only session. Only a
        /// missing system or SimulationModel container gives false outright. A missing
        /// MechanicalModel entity, SimulationConnection entity or connection object falls through
        /// to true. For example, a running session with a UI that was started read-only gives
        /// false. A running session without a UI, or one not started read-only, gives true. Cell
        /// state is not consulted here.
        /// </summary>
        private static bool AllowEditInNormalModeForContainer(IQueryContext context, DataContainerReference containerReference)
        {
            DataContainerReference modelContainer = null;
            // Unlike the read-only check, this one always resolves the container through its
            // system, even when the container is itself a SimulationModel.
            DataReference system = ProjectHierarchyHelpers.GetSystemForContainer(context, containerReference);
            if (system != null)
            {
                modelContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", context, system);
            }

            if (modelContainer == null)
            {
                return false;
            }

            DataSourceHelper dataSourceHelper = new DataSourceHelper(CurrentContext.AsCommandContext);
            DataReference mechanicalModelEntity = dataSourceHelper.GetEntity(modelContainer, "MechanicalModel");
            
            if (mechanicalModelEntity != null)
            {
                DataReference simulationConnectionEntity = dataSourceHelper.GetEntity(mechanicalModelEntity.Container, "SimulationConnection");
                if (simulationConnectionEntity != null)
                {
                    SimulationConnection simulationConnection = Simulation.Core.Addin.GetSimulationConnectionObject(context, simulationConnectionEntity);
                    if (simulationConnection != null)
                    {
                        if (simulationConnection.IsRunning() && simulationConnection.IsRunningUI())
                        {
                            SimulationProcessConnection associatedProcessConnection = simulationConnection.ProcessConnection;
                            bool readOnly = Simulation.Core.Addin.IsReadOnlyMode(associatedProcessConnection.SimulationStartMode, associatedProcessConnection.StartAsReadOnly, associatedProcessConnection.IsHidden);
                            if (readOnly)
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

		#region Result

		/// <summary>
		/// Asks Addin whether the view's selection is a simulation results container in the current
		/// project.
		/// </summary>
		internal static bool IsResultContainerSelected(GuiInformationContext guiInformation)
		{
			return Addin.IsSimulationResultsContainerSelected(guiInformation.View, guiInformation.QueryContext.Project);
		}

		/// <summary>
		/// Refuses editing when no result container can be resolved from the view, or when a design
		/// point update is running for it; otherwise returns true.
		/// </summary>
		internal static bool IsEditingAllowedForResult(GuiInformationContext guiInformation)
		{
			IQueryContext context = guiInformation.QueryContext;
			DataContainerReference containerReference = Addin.GetResultDataContainer(guiInformation.View, context.Project);
			if (containerReference == null)
			{
				return false;
			}

			bool isUpdatingDesignPoint = Simulation.Core.Addin.IsRunningDesignPointUpdate(context, containerReference);
			if (isUpdatingDesignPoint)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Resolves the result container and applies the shared read-only rules; if there is no
		/// container, returns false.
		/// </summary>
		internal static bool AllowEditInReadOnlyForResult(GuiInformationContext guiInformation)
		{
			IQueryContext context = guiInformation.QueryContext;
			DataContainerReference containerReference = Addin.GetResultDataContainer(guiInformation.View, context.Project);
			if (containerReference == null)
			{
				return false;
			}
			return AllowEditInReadOnlyModeForContainer(context, containerReference);
		}

        /// <summary>
        /// Resolves the result container in the same way, then applies the normal-mode rules; if
        /// there is no container, returns false.
        /// </summary>
        internal static bool AllowEditInNormalModeForResult(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetResultDataContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
            return AllowEditInNormalModeForContainer(context, containerReference);
        }		

		#endregion

		#region Solution
		
		/// <summary>
		/// Solution counterpart of IsResultContainerSelected. EditSolutionInReadOnlyMode calls it
		/// first to decide visibility.
		/// </summary>
		internal static bool IsSolutionContainerSelected(GuiInformationContext guiInformation)
        {
            return Addin.IsSimulationSolutionContainerSelected(guiInformation.View, guiInformation.QueryContext.Project);
        }

        /// <summary>
        /// Applies the same rule as IsEditingAllowedForResult to the container returned by
        /// GetSolutionDataContainer.
        /// </summary>
        internal static bool IsEditingAllowedForSolution(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetSolutionDataContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
    
            bool isUpdatingDesignPoint = Simulation.Core.Addin.IsRunningDesignPointUpdate(context, containerReference);
            if (isUpdatingDesignPoint)
            {
                return false;
            }

            return true;
        }
		
        /// <summary>
        /// EditSolutionInReadOnlyMode uses this as its last gate, after IsEditingAllowedForSolution
        /// has passed.
        /// </summary>
        internal static bool AllowEditInReadOnlyForSolution(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetSolutionDataContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
            return AllowEditInReadOnlyModeForContainer(context, containerReference);
        }

        /// <summary>
        /// Resolves the solution container and applies the normal-mode rules. A null container
        /// gives false before any session lookup.
        /// </summary>
        internal static bool AllowEditInNormalModeForSoluttion(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetSolutionDataContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
            return AllowEditInNormalModeForContainer(context, containerReference);
        }

		#endregion

		#region Setup

		/// <summary>
		/// The setup variants mirror the solution ones but resolve the container through
		/// GetSetupDataContainer.
		/// </summary>
		internal static bool IsSetupContainerSelected(GuiInformationContext guiInformation)
        {
            return Addin.IsSimulationSetupContainerSelected(guiInformation.View, guiInformation.QueryContext.Project);
        }

        /// <summary>
        /// Refuses editing when no setup container exists or when a design point update is running
        /// on it.
        /// </summary>
        internal static bool IsEditingAllowedForSetup(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetSetupDataContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
    
            bool isUpdatingDesignPoint = Simulation.Core.Addin.IsRunningDesignPointUpdate(context, containerReference);
            if (isUpdatingDesignPoint)
            {
                return false;
            }

            return true;
        }
		
        internal static bool AllowEditInReadOnlyForSetup(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetSetupDataContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
            return AllowEditInReadOnlyModeForContainer(context, containerReference);
        }

        internal static bool AllowEditInNormalModeForSetup(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetSetupDataContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
            return AllowEditInNormalModeForContainer(context, containerReference);
        }

        #endregion

        #region EnhancedModel
        /// <summary>
        /// The enhanced model and model variants add a shared-component check to IsEditingAllowed.
        /// Their read-only and normal checks match those of the other container kinds.
        /// </summary>
        internal static bool IsEnhancedModelContainerSelected(GuiInformationContext guiInformation)
        {
            return Addin.IsSimulationEnhancedModelContainerSelected(guiInformation.View, guiInformation.QueryContext.Project);
        }

        internal static bool IsEditingAllowedForEnhancedModel(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetEnhancedModelContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }

            bool isUpdatingDesignPoint = Simulation.Core.Addin.IsRunningDesignPointUpdate(context, containerReference);
            if (isUpdatingDesignPoint)
            {
                return false;
            }
            
            // Disallow editing for shared models.
            DataReference entity = guiInformation.View.GetSingleUISelection<DataReference>();
            // If the view yields no single DataReference selection, the shared check is skipped.
            // Otherwise only a query result equal to true refuses editing. This check runs only
            // after the container and design point checks have passed.
            if (entity != null && IsComponentSharedQuery.InvokeAndWait(context, entity) == true)
            {
                return false;
            }
            
            return true;
        }

        internal static bool AllowEditInReadOnlyForEnhancedModel(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetEnhancedModelContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
            return AllowEditInReadOnlyModeForContainer(context, containerReference);
        }

        internal static bool AllowEditInNormalModeForEnhancedModel(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetEnhancedModelContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
            return AllowEditInNormalModeForContainer(context, containerReference);
        }
        #endregion

        #region Model
        internal static bool IsModelContainerSelected(GuiInformationContext guiInformation)
        {
            return Addin.IsSimulationModelContainerSelected(guiInformation.View, guiInformation.QueryContext.Project);
        }

        /// <summary>
        /// Follows the same sequence as the enhanced model version: resolve the container, check
        /// for a design point update, then run the shared-component query on the single selection.
        /// </summary>
        internal static bool IsEditingAllowedForModel(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetModelDataContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
            
            bool isUpdatingDesignPoint = Simulation.Core.Addin.IsRunningDesignPointUpdate(context, containerReference);
            if (isUpdatingDesignPoint)
            {
                return false;
            }
            
            // Disallow editing for shared models.
            DataReference entity = guiInformation.View.GetSingleUISelection<DataReference>();
            if (entity != null && IsComponentSharedQuery.InvokeAndWait(context, entity) == true)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// If the resolved container's type is SimulationModel, the read-only check uses it
        /// directly instead of going through its system.
        /// </summary>
        internal static bool AllowEditInReadOnlyForModel(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetModelDataContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
            return AllowEditInReadOnlyModeForContainer(context, containerReference);
        }

        /// <summary>
        /// Normal-mode check for the model container; it still resolves the SimulationModel
        /// container through the system.
        /// </summary>
        internal static bool AllowEditInNormalModeForModel(GuiInformationContext guiInformation)
        {
            IQueryContext context = guiInformation.QueryContext;
            DataContainerReference containerReference = Addin.GetModelDataContainer(guiInformation.View, context.Project);
            if (containerReference == null)
            {
                return false;
            }
            return AllowEditInNormalModeForContainer(context, containerReference);
        }
        #endregion
    }
}
