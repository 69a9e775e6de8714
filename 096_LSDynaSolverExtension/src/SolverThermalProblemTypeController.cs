using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
namespace LSDynaSolverExtension
{
	/// <summary>
	/// Dropdown for the thermal problem type.
	/// </summary>
	public class SolverThermalProblemTypeController : SolverPropertySimpleControllerObjBase
	{
		public SolverThermalProblemTypeController( IMechanicalExtAPI api,
																							 IUserSolver solver,
																							 ISimProperty property )
			: base( api, solver, property )
		{ }

		public override void onactivate( IUserObject entity, ISimProperty prop )
		{
			SetThermalProblemType( entity as IUserSolver, prop );
		}
		/// <summary>
		/// Program Controlled is listed first; the remaining three set linear or nonlinear
		/// temperature handling.
		/// </summary>
		private static void SetThermalProblemType( IUserSolver solver, ISimProperty property )
		{
			property.ClearOptions();
			property.AddOption( Constants.ID_ProgramControlled );
			property.AddOption( Constants.ID_LinearProblem );
			property.AddOption( Constants.IDNonlinearProblemGaussPointTemperature );
			property.AddOption( Constants.ID_NonlinearProblemElementAverageTemperature );
		}
	}
}
