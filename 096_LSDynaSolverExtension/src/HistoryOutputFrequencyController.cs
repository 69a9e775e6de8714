/*
 * Drives a solver property that chooses how time-history results are output. onactivate refills
 * the property's choice list with two entries: the no-value identifier, then the equally spaced
 * points identifier. onvalidate reads the chosen value, shows or hides sibling properties in the
 * same property group to match it, and then redraws the solver's tree.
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
	public class HistoryOutputFrequencyController : PropertyControllerObjBase
	{
        public HistoryOutputFrequencyController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
                                    : base(api, solver, property)
        {
        }

        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            SetTimeHistoryResultFrequency(entity as IUserSolver, prop);
        }

        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
            ShowTimeHistoryOutput(entity as IUserSolver, prop);
        }

        private static void SetTimeHistoryResultFrequency(IUserSolver solver, ISimProperty property)
        {
            property.ClearOptions();

            property.AddOption(ID_NoPropertyValue);
            property.AddOption(IDEquallySpacedPoints);
        }

        private static void ShowTimeHistoryOutput(IUserSolver solver, ISimProperty property)
        {
            // Matching is by exact string. The no-value entry hides "--- Value" and all five
            // Output rows, while the equally spaced entry shows only "--- Value" and Output1. Any
            // other value leaves visibility unchanged but still reaches the redraw.
            if (property.ValueString == ID_NoPropertyValue)
            {
                property.ParentPropertyGroup.Properties.GetByName("--- Value").Visible = false;
                property.ParentPropertyGroup.Properties.GetByName("Output1").Visible = false;
                property.ParentPropertyGroup.Properties.GetByName("Output2").Visible = false;
                property.ParentPropertyGroup.Properties.GetByName("Output3").Visible = false;
                property.ParentPropertyGroup.Properties.GetByName("Output4").Visible = false;
                property.ParentPropertyGroup.Properties.GetByName("Output5").Visible = false;
            }
            else if (property.ValueString == IDEquallySpacedPoints)
            {
                property.ParentPropertyGroup.Properties.GetByName("--- Value").Visible = true;
                property.ParentPropertyGroup.Properties.GetByName("Output1").Visible = true;
            }
            // The redraw runs after either branch, so the tree picks up the new visibility.
            WBLSDynaModel.RedrawTree(solver);
        }
    }
}
