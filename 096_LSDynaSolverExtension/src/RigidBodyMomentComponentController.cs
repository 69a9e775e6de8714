/*
 * Fills a rigid-body moment component property with the RotationalComponents choices when it is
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
	RigidBody Moment Component Behaviour
	*/
	public class RigidBodyMomentComponentController : RigidLoadController
	{
		public RigidBodyMomentComponentController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
		{
		}

		public override void onactivate(IUserObject entity, ISimProperty prop)
		{
			// Moments use the rotational enum, not the angular one.
			SetRotationalComponents(entity as IUserLoad, prop);
		}
	}
}
