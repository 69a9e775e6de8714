using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
namespace LSDynaSolverExtension
{
	/// <summary>
	/// Fills the continuum treatment dropdown with default or alternate advection logic.
	/// </summary>
	public class SolverContinuumTreatmentController : SolverPropertySimpleControllerObjBase
	{
		public SolverContinuumTreatmentController( IMechanicalExtAPI api,
																							 IUserSolver solver,
																							 ISimProperty property )
			: base( api, solver, property )
		{ }

		public override void onactivate( IUserObject entity, ISimProperty prop )
		{
			SetContinuumTreatment( entity as IUserSolver, prop );
		}
		/// <summary>
		/// Clears the list first so reactivation does not append duplicate choices.
		/// </summary>
		private static void SetContinuumTreatment( IUserSolver solver, ISimProperty property )
		{
			property.ClearOptions();
			property.AddOption( Constants.ID_Default_Advection_Logic );
			property.AddOption( Constants.ID_Alternate_Advection_Logic );
		}
	}
}
