/*
 * Fills a rigid-body angular velocity component property with the AngularComponents choices when
 * it is activated. Unit checking is inherited from RigidLoadController.
 */
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACTLSDYNA.Interfaces;
using LSDynaSolverExtension.Constants;


namespace LSDynaSolverExtension
{
	/*
	RigidBody Angular Velocity Component Behaviour
	*/
	public class RigidBodyAngularVelocityComponentController : RigidLoadController
	{
		public RigidBodyAngularVelocityComponentController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
		{
		}

		public override void onactivate(IUserObject entity, ISimProperty prop)
		{
			// Uses the same option list as the rotation component controller.
			SetAngularComponents(entity as IUserLoad, prop);
		}
	}
}
