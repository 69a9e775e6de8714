/*
 * Fills the Hourglass Type options and keeps Id in step with the selection, the same way
 * HourglassPropertyController does. The only constructor takes a solver, but onactivate still
 * checks whether the entity is a load or a solver and calls the matching overload. Both overloads
 * list ID_ProgramControlled, then every LsDynaHourglass description. They then write 0 for the
 * program controlled choice, or the enum's integer value otherwise, into Id. Validation does
 * nothing.
 */
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using LSDynaSolverExtension.Constants;
using System;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
    using HourglassEnum = LsDynaHourglass;

    /// <summary>
    /// PropertyController object for the Hourglass user load object
    /// Defines the behavior the UI actions (activate and validate)
    /// </summary>
    public class HourglassPropertyControllerSolver : PropertyControllerObjBase
    {
        public HourglassPropertyControllerSolver(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
            : base(api, solver, property)
        {
        }

    	public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            // Dispatch is by the entity's runtime type, not by the constructor that was used; an
            // entity of any other type is ignored.
            if (entity is IUserLoad)
            {
                SetHourglassTypes(entity as IUserLoad, prop);
            }
            else if (entity is IUserSolver)
            {
                SetHourglassTypes(entity as IUserSolver, prop);
            }
        }

        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
        }

        static private void SetHourglassTypes(IUserLoad loadObj,
                                              ISimProperty loadProperty)
        {
			loadProperty.ClearOptions();
			// Listing program controlled first gives it the top spot in the drop-down list.
			loadProperty.AddOption(ID_ProgramControlled);
            var items = Enum.GetValues(typeof(HourglassEnum));
            foreach (var item in items)
            {
                loadProperty.AddOption(((HourglassEnum)item).GetDescription());
            }
            
			var currentHourglassStr = (String)loadObj.Properties.GetByName("Hourglass Type").Value;
			if (currentHourglassStr != ID_ProgramControlled)
			{
				// Standard is the fallback handed to ToEnum; the enum's value is narrowed to
				// Int32, then widened to Int64 for the property.
				loadObj.Properties.GetByName("Id").Value = (Int64)(Int32)currentHourglassStr.ToEnum<HourglassEnum>(HourglassEnum.Standard);
			}
			else
			{
				// 0 in Id stands for the program controlled entry.
				loadObj.Properties.GetByName("Id").Value = 0;
			}
           
        }

        static private void SetHourglassTypes(IUserSolver solver,
                                              ISimProperty loadProperty)
        {
            loadProperty.ClearOptions();
			loadProperty.AddOption(ID_ProgramControlled);
            var items = Enum.GetValues(typeof(HourglassEnum));
            foreach (var item in items)
            {
                loadProperty.AddOption(((HourglassEnum)item).GetDescription());
            }
            // The solver overload finds Hourglass Type and Id through the edited property's parent
            // group, so both must sit in that same group.
            var currentHourglassStr = (String)loadProperty.ParentPropertyGroup.Properties.GetByName("Hourglass Type").Value;
			if (currentHourglassStr != ID_ProgramControlled)
			{
				loadProperty.ParentPropertyGroup.Properties.GetByName("Id").Value =
						 (Int64)(Int32)currentHourglassStr.ToEnum<HourglassEnum>(HourglassEnum.Standard);
			}
			else
			{
				loadProperty.ParentPropertyGroup.Properties.GetByName("Id").Value = 0;
			}

        }
    }
}
