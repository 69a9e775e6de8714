/*
 * Drives the option list and control visibility of a load named Airbag. On activation it fills the
 * edited property with the description of every AirbagFormulations member and copies Formulation
 * into Type. On validation it hides both control groups, shows the one that matches the chosen
 * formulation, then redraws the tree. For loads with any other name, both actions do nothing.
 */
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using LSDynaSolverExtension.Constants;
using MechanicalTools;
using System;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// PropertyController object for the Airbag user load object
    /// Defines the behavior the UI actions (activate and validate)
    /// </summary>
    public class AirbagPropertyController : PropertyControllerObjBase
    {
        public AirbagPropertyController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) 
            : base(api, entity, property)
        {
        }

    	public override void onactivate(IUserObject entity, ISimProperty prop)
        {
	        SetAirbagFormulations(entity as IUserLoad, prop);
        }

        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
	        ShowAirbagFormulations(entity as IUserLoad, prop);
        }

        private static void SetAirbagFormulations(IUserLoad loadObj, ISimProperty loadProperty)
        {
			// Loads not named exactly Airbag leave the property's options and the Type value
			// untouched.
			if (loadObj.Name != "Airbag")
            {
                return;
            }			

            // Clearing first stops repeated activations from appending the enum descriptions a
            // second time.
            loadProperty.ClearOptions();
            var items = Enum.GetValues(typeof(AirbagFormulations));
            foreach (var item in items)
            {
                loadProperty.AddOption(((AirbagFormulations)item).GetDescription());
            }
        	// Type takes the Formulation value as it stands at activation, so it follows the last
        	// selection the user made.
        	loadObj.Properties.GetByName("Type").Value = loadObj.Properties.GetByName("Formulation").Value;
        	
        }

		private static void ShowAirbagFormulations(IUserLoad loadObj, ISimProperty loadProperty)
        {
			if (loadObj.Name != "Airbag")
            {
                return;
            }			
				
			// Both groups start hidden, so at most one of them is visible after the switch.
			loadObj.Properties.GetByName("Simple Airbag Controls").Visible = false;
			loadObj.Properties.GetByName("Pressure Volume Airbag Controls").Visible = false;
			if (loadObj.Properties.GetByName("Formulation") != null)
			{
				switch (loadObj.Properties.GetByName("Formulation").ValueString)
				{
					case "Simple Airbag Model":
						loadObj.Properties.GetByName("Simple Airbag Controls").Visible = true;
						break;
					case "Simple Pressure Volume":
						loadObj.Properties.GetByName("Pressure Volume Airbag Controls").Visible = true;
						break;
					// Any formulation string other than the two named cases falls back to the
					// pressure volume controls, as Simple Pressure Volume does.
					default:
						loadObj.Properties.GetByName("Pressure Volume Airbag Controls").Visible = true;	
						break;
				}
			}
		    // The tree is refreshed after the visibility changes, even when no Formulation
		    // property was found.
		    WBLSDynaModel.RedrawTree(loadObj);
        }
    }
}
