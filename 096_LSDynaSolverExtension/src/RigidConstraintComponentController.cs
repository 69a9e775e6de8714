/*
 * Sets a rigid constraint component property to a fixed/free choice each time it is activated,
 * replacing any options it had before.
 */
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACTLSDYNA.Interfaces;


namespace LSDynaSolverExtension
{
	/*
	RigidConstraint Component Behaviour
	*/
	public class RigidConstraintComponentController : LoadPropertySimpleControllerObjBase
	{
		public RigidConstraintComponentController(IMechanicalExtAPI api, IUserLoad load, ISimProperty property) : base(api, load, property)
		{
		}

		public override void onactivate(IUserObject entity, ISimProperty prop)
		{
			SetFreeFixed(entity as IUserLoad, prop);
		}

		private static void SetFreeFixed(IUserLoad load, ISimProperty property)
		{
			// Clearing first keeps repeated activations from adding the two options again, so the
			// list stays at exactly two entries.
			property.ClearOptions();
			property.AddOption(LSDynaSolverExtension.ID_Fixed);
			property.AddOption(LSDynaSolverExtension.ID_Free);
		}
	}
}
