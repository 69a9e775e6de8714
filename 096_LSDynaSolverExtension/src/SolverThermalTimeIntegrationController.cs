using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
namespace LSDynaSolverExtension
{
	/// <summary>
	/// Dropdown for switching thermal time integration on or off.
	/// </summary>
	public class SolverThermalTimeIntegrationController : SolverPropertySimpleControllerObjBase
	{
		public SolverThermalTimeIntegrationController( IMechanicalExtAPI api,
																									 IUserSolver solver,
																									 ISimProperty property )
			: base( api, solver, property )
		{ }

		public override void onactivate( IUserObject entity, ISimProperty prop )
		{
			SetThermalTimeIntegration( entity as IUserSolver, prop );
		}
		private static void SetThermalTimeIntegration( IUserSolver solver, ISimProperty property )
		{
			property.ClearOptions();
			// "On" is a literal while Off comes from a constant, so a matching check elsewhere
			// must use the same text.
			property.AddOption( "On" );
			property.AddOption( Constants.ID_OffPropertyValue );
		}
	}
}
