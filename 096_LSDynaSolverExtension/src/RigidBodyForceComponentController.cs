/*
 * Fills a rigid-body force component property with the TranslationalComponents choices when it is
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
	Rigidbody Force Component Behaviour
	*/
	public class RigidBodyForceComponentController : RigidLoadController
	{
		public RigidBodyForceComponentController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
		{
		}

		public override void onactivate(IUserObject entity, ISimProperty prop)
		{
			// A non-load entity becomes null here; the helper does not use the load argument.
			SetTranslationalComponents(entity as IUserLoad, prop);
		}
	}
}
