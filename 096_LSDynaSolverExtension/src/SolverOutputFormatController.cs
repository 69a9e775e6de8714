using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
namespace LSDynaSolverExtension
{
	/// <summary>
	/// Offers Program Controlled or one of the two output file formats.
	/// </summary>
	public class SolverOutputFormatController : SolverPropertySimpleControllerObjBase
	{
		public SolverOutputFormatController( IMechanicalExtAPI api,
																				 IUserSolver solver,
																				 ISimProperty property )
			: base( api, solver, property )
		{ }

		public override void onactivate( IUserObject entity, ISimProperty prop )
		{
			SetOutputFormat( entity as IUserSolver, prop );
		}
		/// <summary>
		/// The list is cleared before adding so the three choices appear once.
		/// </summary>
		private static void SetOutputFormat( IUserSolver solver, ISimProperty loadProperty )
		{
			loadProperty.ClearOptions();
			loadProperty.AddOption( Constants.ID_ProgramControlled );
			loadProperty.AddOption( Constants.ID_MELMEDEX_LSDYNA_Format );
			loadProperty.AddOption( Constants.ID_LSDYNA_Format );
		}
	}
}
