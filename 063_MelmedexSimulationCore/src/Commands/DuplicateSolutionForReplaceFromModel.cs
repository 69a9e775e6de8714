/*
 * Handles the replace-from-model case. Cleanup runs the base transfer-link cleanup and also
 * removes invalid outgoing connections. CopySolution uses the setup-route lookups of connection
 * and environment id without creating containers. The data update runs inside a
 * CacheCellStateEventsHelper scope tied to the connection container's MechanicalModel entity.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.Commands;
using static Melmedex.Simulation.Core.Commands.SimulationEventHandlers;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Logic to duplicate solution when replace was from model 
	/// </summary>
	public class DuplicateSolutionForReplaceFromModel : DuplicateSolutionBase
	{
		/// <summary>
		/// DuplicateSolutionForReplaceFromModel
		/// </summary>
		/// <param name="duplicateSolution"></param>
		/// <param name="context"></param>
		public DuplicateSolutionForReplaceFromModel(DuplicateSolution duplicateSolution, IFullContext context) : base(duplicateSolution,context)
		{ }

		/// <summary>
		/// CleanupTransferLinks
		/// </summary>
		protected override void CleanupTransferLinks()
		{
			// The base cleanup runs before the outgoing-connection cleanup on the
			// DuplicateSolution.
			base.CleanupTransferLinks();
			_DuplicateSolution.CleanupInvalidOutgoingConnections(_Context);
		}
		/// <summary>
		/// CopySolution
		/// </summary>
		protected override void CopySolution()
		{			
			DataReference solutionReference = GetSourceSolutionReference();
			if (solutionReference == null)
			{
				return;
			}
						
			// As in the duplicate paths, a ResultId of -1 on the source ends the copy before any
			// connection lookup.
			int resultId = DataModelHelper.GetProperty<int>(_Context, solutionReference, "ResultId");
			if (resultId == -1)
			{
				return;
			}

			bool createContainer = false;
			// Although this is a replace from the model, the connection is looked up through the
			// setup route, with container creation turned off for both lookups.
			SimulationConnection simulationConnection = Addin.GetConnectionObjectFromSetup(_Context, _DuplicateSolution.UpstreamContainerMap, createContainer);

			createContainer = false;
			int environmentId = Addin.GetEnvironmentId(_Context, _DuplicateSolution.UpstreamContainerMap, createContainer);
			
			if (simulationConnection != null && environmentId != -1)
			{
				// A new helper is built from the current context on each call to find the
				// MechanicalModel entity under the connection's container.
				DataSourceHelper helper = new DataSourceHelper(_Context);
				// Retrieve Simulation node
				DataReference simContainer = helper.GetEntity(simulationConnection.Container.ContainerReference, "MechanicalModel", null);
				// Disable events on downstream containers
				using (new CacheCellStateEventsHelper(_Context, simContainer))
				{
					// The using block ends the helper's scope right after UpdateData, also when
					// UpdateData throws.
					UpdateData(environmentId, simulationConnection);
				}
			}

		}
	}
}
