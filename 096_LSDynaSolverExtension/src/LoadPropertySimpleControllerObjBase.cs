/*
 * Abstract base for load-property controllers. It keeps the API, load and property passed in at
 * construction, and each subclass must implement onactivate taking the entity and property.
 */
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;

namespace LSDynaSolverExtension
{
	public abstract class LoadPropertySimpleControllerObjBase
	{
		protected readonly IMechanicalExtAPI ExtApi;
		protected readonly IUserLoad Load;
		private ISimProperty _property;

		protected LoadPropertySimpleControllerObjBase(IMechanicalExtAPI api, IUserLoad load, ISimProperty property)
		{
			ExtApi = api;
			Load = load;
			_property = property;
		}

        public abstract void onactivate(IUserObject entity, ISimProperty prop);
    }
}
