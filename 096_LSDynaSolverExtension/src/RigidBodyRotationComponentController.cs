/*
 * Fills a rigid-body rotation component property with the AngularComponents choices when it is
 * activated. Unit checking is inherited from RigidLoadController.
 */
namespace LSDynaSolverExtension
{
	using Melmedex.ACT.Interfaces.Mechanical;
	using Melmedex.ACT.Interfaces.UserObject;
	using Melmedex.ACT.Interfaces.Analysis;
	using Melmedex.ACTLSDYNA.Interfaces;
	using global::LSDynaSolverExtension.Constants;

	/*
	RigidBody Rotation Component Behaviour
	*/
	public class RigidBodyRotationComponentController : RigidLoadController
	{
		public RigidBodyRotationComponentController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
		{
		}

		public override void onactivate(IUserObject entity, ISimProperty prop)
		{
			// Shares the angular option list with the angular velocity controller.
			SetAngularComponents(entity as IUserLoad, prop);
		}
	}
}
