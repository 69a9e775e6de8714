/*
 * Fills the Hourglass Type choice list and keeps the numeric Id property in step with the selected
 * entry. The controller can be built for a user load or for a user solver. On activation it checks
 * the entity's runtime type and picks the matching overload. Each overload lists
 * ID_ProgramControlled first, followed by the description of every LsDynaHourglass member. It then
 * stores either 0 or the enum's integer value in Id. Validation does nothing.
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

    public class HourglassPropertyController : PropertyControllerObjBase
    {
        public HourglassPropertyController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property)
            : base(api, entity, property)
        {
        }

        /// <summary>
        /// This constructor lets the same controller serve a solver-level hourglass property.
        /// </summary>
        public HourglassPropertyController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
            : base(api, solver, property)
        {
        }

    	public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            // Entities that are neither loads nor solvers get no options at all.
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
			// The program controlled entry always comes first, ahead of the enum descriptions.
			loadProperty.AddOption(ID_ProgramControlled);
            var items = Enum.GetValues(typeof(HourglassEnum));
            foreach (var item in items)
            {
                loadProperty.AddOption(((HourglassEnum)item).GetDescription());
            }
            
			// The cast assumes Hourglass Type holds a string; a value of another type would throw
			// here.
			var currentHourglassStr = (String)loadObj.Properties.GetByName("Hourglass Type").Value;
			if (currentHourglassStr != ID_ProgramControlled)
			{
				// The description is converted back to its enum with Standard passed as the
				// fallback. The enum is then cast to Int32 and widened to Int64 before it is
				// stored as Id.
				loadObj.Properties.GetByName("Id").Value = (Int64)(Int32)currentHourglassStr.ToEnum<HourglassEnum>(HourglassEnum.Standard);
			}
			else
			{
				// Id 0 marks the program controlled choice, so no specific hourglass enum value is
				// written.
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
            // For a solver, Hourglass Type and Id are found as siblings inside the edited
            // property's parent group instead of on the entity itself.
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
