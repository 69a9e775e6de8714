/*
 * Offers six unit system abbreviations as the choices of a solver property. The list is cleared
 * first, so every activation rebuilds it in the same fixed order. The strings are stored exactly
 * as written, including the micro sign in the second entry, so any comparison against them must
 * match character for character.
 */
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Automation.Mechanical;

using Melmedex.ACT.Interfaces.Mechanical;

using Melmedex.ACT.Interfaces.UserObject;


namespace LSDynaSolverExtension
{
	public class SolverUnitSystemController : PropertyControllerObjBase
	{
		public SolverUnitSystemController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
			: base(api, solver, property)
		{
		}

		public override void onactivate(IUserObject entity, ISimProperty prop)
		{
			SetUnitSystemsChoices(entity as IUserSolver, prop);
		}

		public override void onvalidate(IUserObject entity, ISimProperty prop)
		{
			SetUnitSystem(entity as IUserSolver, prop);
		}


		private static void SetUnitSystemsChoices(IUserSolver solver, ISimProperty property)
		{
			property.ClearOptions();
			property.AddOption("nmm");
			property.AddOption("µmks");
			property.AddOption("Bft");
			property.AddOption("Bin");
			property.AddOption("mks");
			property.AddOption("cgs");
		}

		private static void SetUnitSystem(IUserSolver solver, ISimProperty property)
		{
		}

    }
}
