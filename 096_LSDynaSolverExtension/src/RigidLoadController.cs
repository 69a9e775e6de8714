/*
 * Holds the shared base for the rigid-body component controllers. Its protected static helpers
 * rebuild a property's option list from one component enum. Each option is the description
 * FormulationExtension gives for one enum member. Subclasses pick a helper in onactivate, and
 * onvalidate looks up the load's "Component" property.
 */
using System;

using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACTLSDYNA.Interfaces;
using LSDynaSolverExtension.Constants;

namespace LSDynaSolverExtension
{
	/*
	RigidLoadController
	- For Rigidbody force, moment, rotation, angular velocity
	*/
	public abstract class RigidLoadController : PropertyControllerObjBase
	{
		protected RigidLoadController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
		{
		}

		public override void onvalidate(IUserObject entity, ISimProperty prop)
		{
			// A null load from a failed cast would make the lookup in SetComponentUnit throw.
			SetComponentUnit(entity as IUserLoad, prop);
		}

		#region Set component

		protected static void SetTranslationalComponents(IUserLoad loadObj, ISimProperty loadProperty)
		{
			// Clearing comes first so the list holds each enum member once, however many times
			// activation runs.
			loadProperty.ClearOptions();

			// Components
			Array tvalues = Enum.GetValues(typeof(TranslationalComponents));
			// Enum.GetValues returns the members sorted by their underlying values, which sets the
			// order the options are shown in.
			foreach (object tvalue in tvalues)
			{
				loadProperty.AddOption(FormulationExtension.GetDescription((TranslationalComponents)tvalue));
			}
		}

		protected static void SetRotationalComponents(IUserLoad loadObj, ISimProperty loadProperty)
		{
			loadProperty.ClearOptions();

			// Components
			Array rvalues = Enum.GetValues(typeof(RotationalComponents));
			foreach (object rvalue in rvalues)
			{
				loadProperty.AddOption(FormulationExtension.GetDescription((RotationalComponents)rvalue));
			}
		}

		protected static void SetAngularComponents(IUserLoad loadObj, ISimProperty loadProperty)
		{
			loadProperty.ClearOptions();

			// Components
			Array avalues = Enum.GetValues(typeof(AngularComponents));
			foreach (object avalue in avalues)
			{
				loadProperty.AddOption(FormulationExtension.GetDescription((AngularComponents)avalue));
			}
		}

		#endregion

		#region Validate

		private static void SetComponentUnit(IUserLoad loadObj, ISimProperty loadProperty)
		{
			// Looks the property up by the fixed name "Component" on the load, not through the
			// property being validated.
			ISimProperty componentProperty = loadObj.Properties.GetByName("Component");

			if (componentProperty != null)
			{
				switch (componentProperty.ValueString)
				{
					case "Moment X":
						break;
					case "Moment Y":
						break;
					case "Moment Z":
						break;
				}
			}
		}

		#endregion
	}
}
