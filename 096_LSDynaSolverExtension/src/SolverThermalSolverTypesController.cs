using System;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using LSDynaSolverExtension.Constants;

namespace LSDynaSolverExtension
{
	public class SolverThermalSolverTypesController : SolverPropertySimpleControllerObjBase
	{
		public SolverThermalSolverTypesController( IMechanicalExtAPI api,
																							 IUserSolver solver,
																							 ISimProperty property )
			: base( api, solver, property )
		{ }

		public override void onactivate( IUserObject entity, ISimProperty prop )
		{
			SetThermalSolverTypes( entity as IUserSolver, prop );
		}
		private static void SetThermalSolverTypes( IUserSolver solver, ISimProperty property )
		{
			property.ClearOptions();
			// Program Controlled always comes first, ahead of every enum value.
			property.AddOption( Constants.ID_ProgramControlled );
			// Choices follow the enum's declaration order and show each value's description text,
			// so renaming a description changes stored values.
			Array p = Enum.GetValues( typeof( LsDynaThermalSolvers ));
			foreach ( var enumval in p )
			{
				property.AddOption( ( ( LsDynaThermalSolvers )enumval ).GetDescription() );
			}
		}
	}
}
