/*
 * Keeps a model to a single explicit-rigid-bodies object by passing the id
 * ID_ExplicitRigidBodiesOnce to InterfaceController checks.
 */
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Automation.Mechanical;
using Entities = Melmedex.ACT.Automation.Mechanical;
using Geometry = Melmedex.ACT.Automation.Mechanical;
using Analysis = Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.UI.Toolkit;

namespace LSDynaSolverExtension
{
	public class ExplicitRigidBodiesController
	{
		private IMechanicalExtAPI _extApi;
		private readonly IMechanicalUserObject _entity;

		public ExplicitRigidBodiesController(IMechanicalExtAPI api, IMechanicalUserObject entity)
		{
			_extApi = api;
			_entity = entity;
		}

		/// <summary>
		/// Passes the model, the load name and the id to CanAddUniqueAtModelLevel and returns its
		/// answer unchanged.
		/// </summary>
		public static bool CanAdd(IDataModelObject model, string loadName)
		{

			string ID_JobSettings = LSDynaSolverExtension.ID_ExplicitRigidBodiesOnce;
			return InterfaceController.CanAddUniqueAtModelLevel(model, loadName, ID_JobSettings);
		}

		/// <summary>
		/// Validity comes from ContainsOnlyEntity, checked against the same id that CanAdd uses.
		/// </summary>
		public bool isvalid(IUserObject entity)
		{
			string ID_JobSettings = LSDynaSolverExtension.ID_ExplicitRigidBodiesOnce;
			return InterfaceController.ContainsOnlyEntity(entity, ID_JobSettings, _extApi);
		}
	}
}
