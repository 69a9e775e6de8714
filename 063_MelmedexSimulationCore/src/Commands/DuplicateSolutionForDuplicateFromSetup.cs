/*
 * Copies solution data during a duplicate from setup. Once the source solution has a ResultId
 * other than -1, it gets a connection, asking for container creation, and an environment id. It
 * then passes both to the inherited UpdateData.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Logic to duplicate solution when duplicate was from setup
	/// </summary>
	public class DuplicateSolutionForDuplicateFromSetup : DuplicateSolutionBase
	{
		/// <summary>
		/// DuplicateSolutionForDuplicateFromSetup
		/// </summary>
		/// <param name="duplicateSolution"></param>
		/// <param name="context"></param>
		public DuplicateSolutionForDuplicateFromSetup(DuplicateSolution duplicateSolution, IFullContext context) : base(duplicateSolution,context)
		{ }
		/// <summary>
		/// CopySolution
		/// </summary>
		protected override void CopySolution()
		{
			DataReference container = GetSourceSolutionReference();
			if (container == null)
			{
				return;
			}

			int resultId = DataModelHelper.GetProperty<int>(_Context, container, "ResultId");
			if (resultId == -1)
			{
				return;
			}

			// The connection lookup is asked to create the container, but the environment lookup
			// below is not. The same variable carries both flags, so it is reset in between.
			bool createContainer = true;
			SimulationConnection simulationConnection = Addin.GetConnectionObjectFromSetup(_Context, _DuplicateSolution.UpstreamContainerMap, createContainer);
			
			createContainer = false;
			int environmentId = Addin.GetEnvironmentId(_Context, _DuplicateSolution.UpstreamContainerMap, createContainer);
			
			// A null connection or an environment id of -1 skips UpdateData without error. The
			// method ends there either way.
			if (simulationConnection != null && environmentId != -1)
			{
				UpdateData(environmentId, simulationConnection);
			}

		}
	}
}
