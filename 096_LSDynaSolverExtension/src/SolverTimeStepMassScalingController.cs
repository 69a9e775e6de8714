/*
 * Reuses the mass scaling rule on activation. The shared method reads the Automatic Mass Scaling
 * sibling by name, so calling it from this property shows or hides Time Step Size the same way.
 */
using Melmedex.ACT.Interfaces.Mechanical;

using Melmedex.ACT.Interfaces.UserObject;


namespace LSDynaSolverExtension
{
    public class SolverTimeStepMassScalingController : SolverPropertySimpleControllerObjBase
    {
        public SolverTimeStepMassScalingController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
                                    : base(api, solver, property)
        {
        }

        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            SolverAutomaticMassScalingController.ShowHideMassScaling(entity as IUserSolver, prop);
        }
    }
}
