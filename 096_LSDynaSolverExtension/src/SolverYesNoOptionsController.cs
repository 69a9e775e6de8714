/*
 * Gives a solver property the shared yes/no choices from WBLSDynaModel when it is activated. There
 * is no validation hook, so choosing a value changes no other property.
 */
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
namespace LSDynaSolverExtension
{
	public class SolverYesNoOptionsController : SolverPropertySimpleControllerObjBase
	{
		public SolverYesNoOptionsController( IMechanicalExtAPI api,
																				 IUserSolver solver,
																				 ISimProperty property )
			: base( api, solver, property )
		{ }

		public override void onactivate( IUserObject entity, ISimProperty prop )
		{
			WBLSDynaModel.SetYesNoOptions( entity as IUserSolver, prop );
		}
	}
}
