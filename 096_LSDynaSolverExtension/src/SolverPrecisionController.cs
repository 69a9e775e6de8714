/*
 * Gives a solver precision property three choices in a fixed order: program controlled, single,
 * then double. The list is emptied and rebuilt on every onactivate. Because the class derives from
 * the simple base, it defines no reaction to the selected value.
 */
using Melmedex.ACT.Interfaces.Mechanical;

using Melmedex.ACT.Interfaces.UserObject;


namespace LSDynaSolverExtension
{
	public class SolverPrecisionController : SolverPropertySimpleControllerObjBase
	{
        public SolverPrecisionController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
                                    : base(api, solver, property)
        {
        }

        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            SetSolverPrecision(entity as IUserSolver, prop);
        }

        private static void SetSolverPrecision(IUserSolver solver, ISimProperty property)
        {
            property.ClearOptions();

            property.AddOption(LSDynaSolverExtension.ID_ProgramControlled);
            property.AddOption(LSDynaSolverExtension.ID_SolverPrecision_Single);
            property.AddOption(LSDynaSolverExtension.ID_SolverPrecision_Double);
        }
    }
}
