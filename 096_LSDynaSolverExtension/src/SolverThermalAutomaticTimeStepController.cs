using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
namespace LSDynaSolverExtension
{
	/// <summary>
	/// Keeps the time-step fields' read-only state in step with the automatic time stepping Yes/No
	/// value.
	/// </summary>
	public class SolverThermalAutomaticTimeStepController : PropertyControllerObjBase
	{
		public SolverThermalAutomaticTimeStepController( IMechanicalExtAPI api,
																										 IUserSolver solver,
																										 ISimProperty property )
			: base( api, solver, property )
		{ }
		
		public override void onactivate( IUserObject entity, ISimProperty prop )
		{
			WBLSDynaModel.SetYesNoOptions( entity as IUserSolver, prop );
		}

		public override void onvalidate( IUserObject entity, ISimProperty prop )
		{
			EnableAutoTimeStepping( entity as IUserSolver, prop );
		}
		
		/// <summary>
		/// Only exact Yes or No values change the fields; any other value leaves their read-only
		/// state as it was.
		/// </summary>
		private static void EnableAutoTimeStepping( IUserSolver solver, ISimProperty loadProperty )
		{
			// enable auto time stepping controls
			if ( loadProperty.ValueString == Constants.ID_YesPropertyValue )
			{
				// With auto stepping on, all three time-step fields are editable.
				loadProperty.ParentPropertyGroup.Properties.GetByName( "Initial Time Step" ).ReadOnly = false;
				loadProperty.ParentPropertyGroup.Properties.GetByName( "Minimum Time Step" ).ReadOnly = false;
				loadProperty.ParentPropertyGroup.Properties.GetByName( "Maximum Time Step" ).ReadOnly = false;
				// The tree is redrawn so the changed read-only state shows at once.
				WBLSDynaModel.RedrawTree( solver );
			}
			if ( loadProperty.ValueString == Constants.ID_NoPropertyValue )
			{
				// With auto stepping off, only the initial step stays editable; minimum and
				// maximum are locked.
				loadProperty.ParentPropertyGroup.Properties.GetByName( "Initial Time Step" ).ReadOnly = false;
				loadProperty.ParentPropertyGroup.Properties.GetByName( "Minimum Time Step" ).ReadOnly = true;
				loadProperty.ParentPropertyGroup.Properties.GetByName( "Maximum Time Step" ).ReadOnly = true;
				WBLSDynaModel.RedrawTree( solver );
			}
		}
	}
}
