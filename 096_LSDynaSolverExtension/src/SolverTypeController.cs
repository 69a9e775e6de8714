/*
 * Controls the solver type choice and, through it, whether three thermal properties on the solver
 * appear. onactivate offers three options: program controlled, structural only, and coupled
 * structural-thermal. onvalidate reads the choice and sets Thermal Step Controls, Thermal Solver
 * Controls and Thermal Nonlinear Controls visible or hidden together. The tree is redrawn after
 * each case.
 */
using System.Linq;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Core;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Analysis;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
	public class SolverTypeController : PropertyControllerObjBase
	{
		public SolverTypeController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
			: base(api, solver, property)
		{
		}

		public override void onactivate(IUserObject entity, ISimProperty prop)
		{
			SetSolverTypes(entity as IUserSolver, prop);
		}

		public override void onvalidate(IUserObject entity, ISimProperty prop)
		{
			ShowHideThermalSolverControls(entity as IMechanicalUserSolver, prop);
		}

		private static void SetSolverTypes(IUserSolver solver, ISimProperty property)
		{
			property.ClearOptions();
			property.AddOption(ID_ProgramControlled);
			property.AddOption(ID_StructuralAnalysisOnly);
			property.AddOption(ID_CoupledStructuralThermalAnalysis);
		}

		private static void ShowHideThermalSolverControls(IMechanicalUserSolver solver, ISimProperty property)
		{
            // Unlike the other controllers, this looks up the thermal properties on the solver
            // object itself, not on the property's parent group. Structural only hides all three.
            // Any value that is neither structural only nor program controlled, the coupled entry
            // included, shows all three.
            if (property.ValueString == ID_StructuralAnalysisOnly)
            {
                ((IUserObject)solver).Properties.GetByName("Thermal Step Controls").Visible = false;
                ((IUserObject)solver).Properties.GetByName("Thermal Solver Controls").Visible = false;
                ((IUserObject)solver).Properties.GetByName("Thermal Nonlinear Controls").Visible = false;
                WBLSDynaModel.RedrawTree(solver);
            }
            else if (property.ValueString == ID_ProgramControlled )
			{
                // Program controlled defers to the loads in the analysis. If any thermal load
                // exists the three thermal properties are shown, otherwise they are hidden.
                if (AnalysisIsThermalModel(((IMechanicalUserObject)solver).Analysis))
                {
                    ((IUserObject)solver).Properties.GetByName("Thermal Step Controls").Visible = true;
                    ((IUserObject)solver).Properties.GetByName("Thermal Solver Controls").Visible = true;
                    ((IUserObject)solver).Properties.GetByName("Thermal Nonlinear Controls").Visible = true;
                    WBLSDynaModel.RedrawTree(solver);
                }
                else
                {
                    ((IUserObject)solver).Properties.GetByName("Thermal Step Controls").Visible = false;
                    ((IUserObject)solver).Properties.GetByName("Thermal Solver Controls").Visible = false;
                    ((IUserObject)solver).Properties.GetByName("Thermal Nonlinear Controls").Visible = false;
                    WBLSDynaModel.RedrawTree(solver);
                }
            }
			else
			{
                ((IUserObject)solver).Properties.GetByName("Thermal Step Controls").Visible = true;
                ((IUserObject)solver).Properties.GetByName("Thermal Solver Controls").Visible = true;
                ((IUserObject)solver).Properties.GetByName("Thermal Nonlinear Controls").Visible = true;
                WBLSDynaModel.RedrawTree(solver);
            }

        }

        private static bool AnalysisIsThermalModel(IAnalysis analysis)
        {
            // A load counts as thermal only if its Name exactly equals Temperature, Convection,
            // Heat Flux or Radiation. A name that differs even in case does not count, and an
            // analysis with no loads yields false.
            var thermalLoads =  analysis.LoadObjects.Where(load => load.Name == "Temperature" || load.Name == "Convection" || load.Name == "Heat Flux" || load.Name == "Radiation");
            if (thermalLoads.Any())
            {
                return true; 
            }
            return false;
        }
	}
}
