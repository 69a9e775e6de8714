using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
namespace LSDynaSolverExtension
{
	/// <summary>
	/// Offers steady state or transient as the thermal analysis type.
	/// </summary>
	public class SolverThermalAnalysisTypeController : SolverPropertySimpleControllerObjBase
	{
		public SolverThermalAnalysisTypeController( IMechanicalExtAPI api,
																								IUserSolver solver,
																								ISimProperty property )
			: base( api, solver, property )
		{ }

		public override void onactivate( IUserObject entity, ISimProperty prop )
		{
			SetThermalAnalysisType( entity as IUserSolver, prop );
		}

		/// <summary>
		/// Rebuilds the list on each activation so choices never accumulate.
		/// </summary>
		private static void SetThermalAnalysisType( IUserSolver solver, ISimProperty property )
		{
			property.ClearOptions();
			property.AddOption( Constants.ID_SteadyStateAnalysis );
			property.AddOption( Constants.ID_TransientAnalysis );
		}
	}
}
