/*
 * Ties the Automatic Mass Scaling property to the visibility of its Time Step Size sibling.
 * onactivate loads the options from WBLSDynaModel.SetYesNoOptions, and onvalidate applies the
 * show/hide rule. That rule is internal so that another controller can reuse it.
 */
using Melmedex.ACT.Interfaces.Mechanical;

using Melmedex.ACT.Interfaces.UserObject;


namespace LSDynaSolverExtension
{
    public class SolverAutomaticMassScalingController : PropertyControllerObjBase
    {
        public SolverAutomaticMassScalingController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
                                    : base(api, solver, property)
        {
        }

        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            WBLSDynaModel.SetYesNoOptions(entity as IUserSolver,prop);
        }

        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
            ShowHideMassScaling(entity as IUserSolver, prop);
        }

        /// <summary>
        /// The rule reads Automatic Mass Scaling by name instead of the passed property, so it
        /// works whichever property in the group calls it. The no-value identifier hides Time Step
        /// Size, any other value shows it, and the tree is redrawn in both cases.
        /// </summary>
        internal static void ShowHideMassScaling(IUserSolver solver, ISimProperty loadProperty)
        {
            if (loadProperty.ParentPropertyGroup.Properties.GetByName("Automatic Mass Scaling").ValueString == LSDynaSolverExtension.ID_NoPropertyValue)
            {
                loadProperty.ParentPropertyGroup.Properties.GetByName("Time Step Size").Visible = false;
                WBLSDynaModel.RedrawTree(solver);
            }
            else
            {
                loadProperty.ParentPropertyGroup.Properties.GetByName("Time Step Size").Visible = true;
                WBLSDynaModel.RedrawTree(solver);
            }
        }
    }
}
