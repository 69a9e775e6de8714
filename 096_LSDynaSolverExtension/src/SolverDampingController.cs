/*
 * Controls a global damping choice on the solver. onactivate loads the options from
 * WBLSDynaModel.SetYesNoOptions. onvalidate makes the sibling Magnitude property either visible
 * and editable or hidden and read-only.
 */
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Automation.Mechanical;

using Melmedex.ACT.Interfaces.Mechanical;

using Melmedex.ACT.Interfaces.UserObject;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;


namespace LSDynaSolverExtension
{
	public class SolverDampingController : PropertyControllerObjBase
	{
        public SolverDampingController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
                                    : base(api, solver, property)
        {
        }

        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            WBLSDynaModel.SetYesNoOptions(entity as IUserSolver, prop);
        }

        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
            ShowHideGlobalDamping(entity as IUserSolver, prop);
        }

        private static void ShowHideGlobalDamping(IUserSolver solver, ISimProperty loadProperty)
        {
            // Visibility and ReadOnly are always set together. The no-value identifier hides
            // Magnitude and locks it, while any other value shows and unlocks it, not only a yes
            // entry. The tree is redrawn on either path.
            if (loadProperty.ValueString == ID_NoPropertyValue)
            {
                loadProperty.ParentPropertyGroup.Properties.GetByName("Magnitude").Visible = false;
                loadProperty.ParentPropertyGroup.Properties.GetByName("Magnitude").ReadOnly = true;
                WBLSDynaModel.RedrawTree(solver);
            }
            else
            {
                loadProperty.ParentPropertyGroup.Properties.GetByName("Magnitude").Visible = true;
                loadProperty.ParentPropertyGroup.Properties.GetByName("Magnitude").ReadOnly = false;
                WBLSDynaModel.RedrawTree(solver);
            }
        }
    }
}
