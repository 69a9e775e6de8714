/*
 * Controls a memory allocation choice on the solver. onactivate resets its options to program
 * controlled and manual. onvalidate then shows or hides the sibling "--- Value" property so it
 * matches the chosen value.
 */
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Core;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Automation.Mechanical;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
	public class MemoryAllocationController : PropertyControllerObjBase
	{
		public MemoryAllocationController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
			: base(api, solver, property)
		{
		}

		public override void onactivate(IUserObject entity,  ISimProperty prop)
		{
			SetMemoryChoices(entity as IUserSolver, prop);
		}

		public override void onvalidate(IUserObject entity, ISimProperty prop)
		{
			ShowHideMemoryChoice(entity as IUserSolver, prop);
		}


        private static void SetMemoryChoices(IUserSolver solver, ISimProperty loadProperty)
		{
			loadProperty.ClearOptions();
			loadProperty.AddOption(ID_ProgramControlled);
			loadProperty.AddOption(ID_Manual);
		}

		private static void ShowHideMemoryChoice(IUserSolver solver, ISimProperty property) {
			// Program controlled hides "--- Value" and manual shows it. Any other string leaves
			// visibility as it was. Unlike the output-frequency controllers, no tree redraw
			// follows here.
			if ( property.ValueString == ID_ProgramControlled)
			{
				property.ParentPropertyGroup.Properties.GetByName("--- Value").Visible = false;
			}
			else if (property.ValueString == ID_Manual)
			{
				property.ParentPropertyGroup.Properties.GetByName("--- Value").Visible = true;
			}
		}
    }
}
