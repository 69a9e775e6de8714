/*
 * Fills a solver property with exactly two choices, program controlled then manual, each time
 * onactivate runs. Because the options are cleared first, repeated activations do not stack
 * duplicate entries. No validation callback is defined in this class.
 */
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Automation.Mechanical;

using Melmedex.ACT.Interfaces.Mechanical;

using Melmedex.ACT.Interfaces.UserObject;


namespace LSDynaSolverExtension
{
	public class Memory2AllocationController : SolverPropertySimpleControllerObjBase
	{
		public Memory2AllocationController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
			: base(api, solver, property)
		{
		}

		public override void onactivate(IUserObject entity, ISimProperty prop)
		{
			SetMemoryChoices(entity as IUserSolver, prop);
		}

		private static void SetMemoryChoices(IUserSolver solver, ISimProperty loadProperty)
		{
			loadProperty.ClearOptions();
			loadProperty.AddOption(LSDynaSolverExtension.ID_ProgramControlled);
			loadProperty.AddOption(LSDynaSolverExtension.ID_Manual);
		}
	}
}
