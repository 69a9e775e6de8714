using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;

namespace LSDynaSolverExtension
{
	/// <summary>
	/// Offers the two thermal time integration schemes as dropdown choices.
	/// </summary>
	public class SolverThermalTimeIntegrationParameterController : SolverPropertySimpleControllerObjBase
	{
		public SolverThermalTimeIntegrationParameterController( IMechanicalExtAPI api,
																														IUserSolver solver,
																														ISimProperty property )
			: base( api, solver, property )
		{ }

		public override void onactivate( IUserObject entity, ISimProperty prop )
		{
			SetTimeIntegrationParameter( entity as IUserSolver, prop );
		}

		/// <summary>
		/// Options are cleared before adding so each activation rebuilds the same two choices.
		/// </summary>
		private static void SetTimeIntegrationParameter( IUserSolver solver, ISimProperty property )
		{
			property.ClearOptions();
			property.AddOption( Constants.ID_CrankNicholsonScheme );
			property.AddOption( Constants.ID_FullyImplicit );
		}
	}
}
