using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
namespace LSDynaSolverExtension
{
	/// <summary>
	/// Fills the advection method dropdown with the two half index shift schemes.
	/// </summary>
	public class SolverAdvectionMethodController : SolverPropertySimpleControllerObjBase
	{
		public SolverAdvectionMethodController( IMechanicalExtAPI api,
																						IUserSolver solver,
																						ISimProperty property )
			: base( api, solver, property )
		{ }
		
		public override void onactivate( IUserObject entity, ISimProperty prop )
		{
			SetAdvectionMethod( entity as IUserSolver, prop );
		}

		/// <summary>
		/// Clearing first keeps repeated activation from duplicating choices.
		/// </summary>
		private static void SetAdvectionMethod( IUserSolver solver, ISimProperty property )
		{
			property.ClearOptions();
			property.AddOption( Constants.ID_DonorCellHalfIndexShift );
			property.AddOption( Constants.ID_VanLeerHalfIndexShift );
		}
	}
}
