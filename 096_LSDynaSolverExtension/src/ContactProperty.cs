using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;

using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Mechanical;
using MechanicalTools;


namespace LSDynaSolverExtension
{
    /// <summary>
    /// Dropdown filling and validation for the properties of a contact load object.
    /// </summary>
    public class ContactProperty
    {
		/// <summary>
		/// Rebuilds the contact dropdown from the model so renamed, removed or deactivated regions
		/// stop appearing; the names are decorated so the region id can be read back.
		/// </summary>
		private static void SetContactList(IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
		{

			SimulationDataAccess datAcc = new SimulationDataAccess( main, loadObj.Analysis );
			loadProperty.ClearOptions();

			IEnumerable<IDualScopedContactDataObject> contacts = datAcc.ContactRegions;
			IEnumerable<ISingleScopedContactDataObject> bodyInteractions = datAcc.BodyInteractions;

			// Every active contact region is offered, whatever its type.
			foreach ( IDualScopedContactDataObject val in contacts )
			{
				if ( val.Active( ) )
				{
					string aName = WBLSDynaModel.DecorateName( val );
					loadProperty.AddOption( aName );
				}
			}

			foreach ( ISingleScopedContactDataObject val in bodyInteractions )
			{
				// Body interactions are offered only when bonded or frictionless and active.
				if ( val.ContactType == ContactTypeEnum.ContactTypeBonded ||
					val.ContactType == ContactTypeEnum.ContactTypeFrictionless )
				{
					if ( val.Active( ) )
					{
						string aName = WBLSDynaModel.DecorateName( val );
						loadProperty.AddOption( aName );
					}
				}
			}
  
		}

		/// <summary>
		/// Refills the formulation choices and then updates the dependent group's visibility from
		/// the current value.
		/// </summary>
		private static void SetSoftConstraintFormulation( IUserLoad loadObj, ISimProperty loadProperty )
		{
			loadProperty.ClearOptions();
			loadProperty.AddOption( Constants.ID_ProgramControlled );
			loadProperty.AddOption( Constants.ID_Penalty );
			loadProperty.AddOption( Constants.ID_SoftConstraint );
			loadProperty.AddOption( Constants.ID_SegmentBased );
			loadProperty.AddOption( Constants.ID_ConstraintForForming );

			// Advanced Controls may be absent, so the visibility update is skipped in that case.
			ISimPropertyGroup advConGroup = loadObj.Properties.GetByName( "Advanced Controls" ) as ISimPropertyGroup;
			if ( advConGroup != null )
			{
				// Segment based options are shown only while Segment Based is the chosen
				// formulation.
				advConGroup.Properties.GetByName( "Segment Based Contact Options" ).Visible = ( loadProperty.ValueString == Constants.ID_SegmentBased );
			}
		}
		private static void SetSymmetryPlaneOption( IUserLoad loadObj, ISimProperty loadProperty )
		{
			loadProperty.ClearOptions();
			loadProperty.AddOption( Constants.ID_ProgramControlled );
			loadProperty.AddOption( Constants.ID_OffPropertyValue );
			loadProperty.AddOption( Constants.ID_SetSymmetryPlaneOptionBoundaryConstraints );
		}
		private static void SetErosionInteriorNodeOption( IUserLoad loadObj, ISimProperty loadProperty )
		{
			loadProperty.ClearOptions();
			loadProperty.AddOption( Constants.ID_ProgramControlled );
			loadProperty.AddOption( Constants.ID_ErosionOccursOnlyAtExteriorBoundaries );
			loadProperty.AddOption( Constants.ID_InteriorErodingContactCanOccur );
		}
		private static void SetAdjacentMaterialOption( IUserLoad loadObj, ISimProperty loadProperty )
		{
			loadProperty.ClearOptions();
			loadProperty.AddOption( Constants.ID_ProgramControlled );
			loadProperty.AddOption( Constants.ID_SolidElementFacesAreIncludedOnlyForFreeBoundaries );
			loadProperty.AddOption( Constants.ID_SolidElementFacesAreIncludedIfTheyAreOnTheBoundary );
		}
		private static void SetForceCalculationMethod( IUserLoad loadObj, ISimProperty loadProperty )
		{
			loadProperty.ClearOptions();
			loadProperty.AddOption( Constants.ID_NormalForceVersusMaximumPenetration );
			loadProperty.AddOption( Constants.ID_NormalForceVersusPenetration );
			loadProperty.AddOption( Constants.ID_NormalPressureVersusPenetration );
		}
		/// <summary>
		/// The depth choices are fixed numeric strings; 23 is offered as a value of its own.
		/// </summary>
		private static void SetDepthValues( IUserLoad load, ISimProperty loadProperty )
		{
			loadProperty.ClearOptions();
			loadProperty.AddOption( "1" );
			loadProperty.AddOption( "2" );
			loadProperty.AddOption( "3" );
			loadProperty.AddOption( "4" );
			loadProperty.AddOption( "5" );
			loadProperty.AddOption( "23" );
		}
		/// <summary>
		/// Program Controlled comes first, followed by the segment checking and sliding variants.
		/// </summary>
		private static void SetSegmentBasedOptions( IUserLoad load, ISimProperty loadProperty )
		{
			loadProperty.ClearOptions();
			loadProperty.AddOption( Constants.ID_ProgramControlled );
			loadProperty.AddOption( Constants.ID_Pinball_Edge_Edge_Option );
			loadProperty.AddOption( Constants.ID_PlanerSegmentsOption );
			loadProperty.AddOption( Constants.ID_WarpedSegmentChecking );
			loadProperty.AddOption( Constants.ID_SlidingOption );
			loadProperty.AddOption( Constants.ID_WarpedSegmentCheckingAndSlidingOption );
		}
		/// <summary>
		/// Re-links the stored contact name to the model's region by id; returns false when the
		/// name is empty, has no id, or the region no longer exists.
		/// </summary>
		public static bool OnShowContactProperty( IMechanicalUserLoad load, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main )
		{
			SimulationDataAccess datAcc = new SimulationDataAccess( main, load.Analysis );
			string dataObjDecoratedName = ( string )load.Properties.GetByName( "Contact" ).Value;

			if ( string.IsNullOrEmpty( dataObjDecoratedName ) )
				return false;

			// A result of -1 means no id could be taken from the name.
			int dataObjId = WBLSDynaModel.GetIdFromDecoratedName( dataObjDecoratedName );
			if ( dataObjId != -1 )
			{
				// Regions and body interactions are searched together, so their ids must not
				// overlap.
				List<IDataObject> objects = datAcc.ContactRegions.Cast<IDataObject>().ToList();
				objects.AddRange( datAcc.BodyInteractions );
				IDataObject dataObj = objects.Find( o => o.Id == dataObjId );
				if ( dataObj != null )
				{
					// The name is rewritten so a renamed region shows its current caption.
					string aName = WBLSDynaModel.DecorateName( dataObj );
					load.Properties.GetByName( "Contact" ).ValueString = aName;
					// The load follows the region's state: unsuppressed when it is active,
					// suppressed otherwise.
					load.Suppressed = false;
					if ( dataObj.Active( ) == false )
					{
						load.Suppressed = true;
					}
					return true;
				}

				// A region that has gone is cleared from the property so a stale name is not kept.
				load.Properties.GetByName( "Contact" ).ValueString = "";
				return false;
			}

			return false;
		}
		public class ContactController : PropertyControllerObjBase
		{
			public ContactController( Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property )
			: base( api, entity, property ) { }
			public override void onactivate( IUserObject entity, ISimProperty prop )
			{
				SetContactList( entity as IMechanicalUserLoad, prop, this.ExtApi );
			}
			/// <summary>
			/// The list is rebuilt on validate as well, since regions can change after the property
			/// is first shown.
			/// </summary>
			public override void onvalidate( IUserObject entity, ISimProperty prop )
			{
				SetContactList( entity as IMechanicalUserLoad, prop, this.ExtApi );
			}
		}
		public class TypeController : PropertyControllerObjBase
		{
			public TypeController( Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property )
			: base( api, entity, property ) { }
			public override void onactivate( IUserObject entity, ISimProperty prop )
			{
				WBLSDynaModel.SetContactFormulations( entity as IMechanicalUserLoad, prop, this.ExtApi );
			}
			public override void onvalidate( IUserObject entity, ISimProperty prop )
			{
				WBLSDynaModel.SetContactFormulations( entity as IMechanicalUserLoad, prop, this.ExtApi );
			}
			/// <summary>
			/// Interference is accepted only when the analysis holds an unsuppressed
			/// DynamicRelaxation user load; any other value always passes.
			/// </summary>
			public bool isvalid( IUserObject entity, ISimProperty prop )
			{
				if ( prop.ValueString == Constants.ID_Interference )
				{
					IMechanicalUserObject userObj = entity as IMechanicalUserObject;
					if ( userObj != null )
					{
						List<IUserObject> loadObj = userObj.Analysis.UserObjects.ToList();
						// Matches by the user object name, so a relaxation object under another
						// name does not count.
						List<IUserObject> loadDynaObj = loadObj.FindAll( o => ( o as UserLoad ) != null && ( o.Name == "DynamicRelaxation" && ( ( ( ( UserLoad )o ).Suppressed == false ) ) ) );
						if ( loadDynaObj.Any( ) )
						{
							return true;
						}
						else
						{
							// The error names the offending object's caption so the user can find
							// it.
							string msg = Constants.ID_Error_Interference_withoutDynamicRelaxation + " :" + entity.Caption;
							MechanicalApplication main = this.ExtApi.Application as MechanicalApplication;
							if ( main != null )
							{
								main.LogError( msg );
							}
						}
					}
					// Also reached when the entity is not a mechanical user object, so
					// interference is rejected then too.
					return false;
				}
				return true;
			}
		}

		public class SoftConstraintController : PropertyControllerObjBase
		{
			public SoftConstraintController( Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property )
			: base( api, entity, property ) { }
			public override void onactivate( IUserObject entity, ISimProperty prop )
			{
				ContactProperty.SetSoftConstraintFormulation( entity as IUserLoad, prop );
			}
			public override void onvalidate( IUserObject entity, ISimProperty prop )
			{
				ContactProperty.SetSoftConstraintFormulation( entity as IUserLoad, prop );
			}

		}

		public class SegmentBasedOptionController : LoadPropertySimpleControllerObjBase
		{
			public SegmentBasedOptionController( Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad load, ISimProperty property )
			: base( api, load, property ) { }

			public override void onactivate( IUserObject entity, ISimProperty prop )
			{
				ContactProperty.SetSegmentBasedOptions( entity as IUserLoad, prop );
			}
		}

		public class DepthValuesController : LoadPropertySimpleControllerObjBase
		{
			public DepthValuesController( Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad load, ISimProperty property )
			: base( api, load, property ) { }

			public override void onactivate( IUserObject entity, ISimProperty prop )
			{
				ContactProperty.SetDepthValues( entity as IUserLoad, prop );
			}
		}
		public class ContactSymmetryPlaneOption : LoadPropertySimpleControllerObjBase
		{
			public ContactSymmetryPlaneOption( Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad load, ISimProperty property )
			: base( api, load, property ) { }
			public override void onactivate( IUserObject entity, ISimProperty prop )
			{
				ContactProperty.SetSymmetryPlaneOption( entity as IUserLoad, prop );
			}
		}
		public class ContactErosionInteriorNodeOption : LoadPropertySimpleControllerObjBase
		{
			public ContactErosionInteriorNodeOption( Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad load, ISimProperty property )
			: base( api, load, property ) { }
			public override void onactivate( IUserObject entity, ISimProperty prop )
			{
				ContactProperty.SetErosionInteriorNodeOption( entity as IUserLoad, prop );
			}
		}
		public class ContactAdjacentMaterialOption : LoadPropertySimpleControllerObjBase
		{
			public ContactAdjacentMaterialOption( Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad load, ISimProperty property )
			: base( api, load, property ) { }
			public override void onactivate( IUserObject entity, ISimProperty prop )
			{
				ContactProperty.SetAdjacentMaterialOption( entity as IUserLoad, prop );
			}
		}
		public class ContactForceCalculationMethod : LoadPropertySimpleControllerObjBase
		{
			public ContactForceCalculationMethod( Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad load, ISimProperty property )
			: base( api, load, property ) { }
			public override void onactivate( IUserObject entity, ISimProperty prop )
			{
				ContactProperty.SetForceCalculationMethod( entity as IUserLoad, prop );
			}
		}
    }
}
