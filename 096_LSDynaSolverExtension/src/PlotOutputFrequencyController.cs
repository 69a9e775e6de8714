/*
 * Manages a solver property that picks how often plot results are written. onactivate rebuilds its
 * three choices in order: program controlled, equally spaced points and a time entry. onvalidate
 * then makes at most one of the siblings "--- Value" and "Time" visible, based on the selection,
 * and redraws the solver's tree.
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
	public class PlotOutputFrequencyController : PropertyControllerObjBase
	{
        public PlotOutputFrequencyController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
                                    : base(api, solver, property)
        {
        }

        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            SetResultFrequency(entity as IUserSolver, prop);
        }

        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
            ShowResultFrequency(entity as IUserSolver, prop);
        }

        private static void SetResultFrequency(IUserSolver solver, ISimProperty property)
        {
            property.ClearOptions();

            property.AddOption(ID_ProgramControlled);
            property.AddOption( IDEquallySpacedPoints);
            property.AddOption( ID_TimeString);
        }

        private static void ShowResultFrequency(IUserSolver solver, ISimProperty property)
        {
            // Example: the equally spaced entry shows "--- Value" and hides "Time", the time entry
            // does the reverse, and program controlled hides both. A value matching none of the
            // three changes no visibility.
            if (property.ValueString == ID_ProgramControlled)
            {
                property.ParentPropertyGroup.Properties.GetByName("--- Value").Visible = false;
                property.ParentPropertyGroup.Properties.GetByName("Time").Visible = false;
            }
            else if (property.ValueString == IDEquallySpacedPoints)
            {
                property.ParentPropertyGroup.Properties.GetByName("--- Value").Visible = true;
                property.ParentPropertyGroup.Properties.GetByName("Time").Visible = false;
            }
            else if (property.ValueString == ID_TimeString)
            {
                property.ParentPropertyGroup.Properties.GetByName("Time").Visible = true;
                property.ParentPropertyGroup.Properties.GetByName("--- Value").Visible = false;
            }
            // The redraw is unconditional and also runs when no branch matched.
            WBLSDynaModel.RedrawTree(solver);
        }
    }
}
