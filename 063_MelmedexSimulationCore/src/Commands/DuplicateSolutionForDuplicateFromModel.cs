/*
 * Copies the link to a solution's results during a duplicate from the model. The copy goes ahead
 * only when the source solution's ResultId is not -1, an existing connection is found and the new
 * solution exists. The new solution then gets the cached duplicate ResultId and is registered with
 * the connection as a connection simulation cell.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Logic to duplicate solution when duplicate was from model 
	/// </summary>
	public class DuplicateSolutionForDuplicateFromModel : DuplicateSolutionBase
	{
		/// <summary>
		/// DuplicateSolutionForDuplicateFromModel
		/// </summary>
		/// <param name="duplicateSolution"></param>
		/// <param name="context"></param>
		public DuplicateSolutionForDuplicateFromModel(DuplicateSolution duplicateSolution, IFullContext context) : base(duplicateSolution,context)
		{ }
		/// <summary>
		/// CopySolution
		/// </summary>
		protected override void CopySolution()
		{			
			// Each early return below leaves the duplicate without a ResultId and without a cell
			// registration. Every step needs the previous one to succeed.
			DataReference solutionReference = GetSourceSolutionReference();
			if (solutionReference == null)
			{
				return;
			}

			int resultId = DataModelHelper.GetProperty<int>(_Context, solutionReference, "ResultId"); 
			// A ResultId of -1 stops the copy. The source value is only checked here and is not
			// reused later.
			if (resultId == -1)
			{
				return;
			}

			// Passed as false, so the lookup is not asked to create a container. A null connection
			// ends the copy.
			bool createContainer = false;
			SimulationConnection simulationConnection = Addin.GetConnectionObjectFromModel(_Context, _DuplicateSolution.UpstreamContainerMap, createContainer);
			if (simulationConnection == null)
			{
				return;
			}

			DataReference createdSolutionReference = GetCreatedSolutionReference();
			if (createdSolutionReference == null)
			{
				return;
			}
			// The new id comes from the cached duplicate data, not from the resultId read above,
			// so that cache must already hold the value when this runs.
			int newResultId = Addin.StaticHelper._cachedDuplicateData.ResultId;
			DataModelHelper.SetProperty<int>(_Context, createdSolutionReference, "ResultId", newResultId);
			// Registration comes after SetProperty, so the created solution already carries
			// newResultId when it is registered under that same id.
			simulationConnection.CellRegisterDSId(newResultId, Melviren.Simulation.RemoteItf.WB2CellType.CONNECTION_SIM_CELL, createdSolutionReference);
		}

	}
}
