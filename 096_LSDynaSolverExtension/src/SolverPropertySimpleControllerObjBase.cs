/*
 * Abstract base for solver-property controllers that only react to activation. It keeps the API,
 * solver and property passed in, and subclasses must implement onactivate.
 */
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
namespace LSDynaSolverExtension
{
	public abstract class SolverPropertySimpleControllerObjBase 
	{
		protected readonly IMechanicalExtAPI ExtApi;
		protected readonly IUserSolver Solver;
		private ISimProperty _property;

		protected SolverPropertySimpleControllerObjBase(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
		{
			ExtApi = api;
			Solver = solver;
			_property = property;
		}

        public abstract void onactivate(IUserObject entity, ISimProperty prop);
    }
}
