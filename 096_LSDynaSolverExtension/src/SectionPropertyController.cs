/*
 * Manages the property grid of a load named Section: the Formulation choices, ALE, NIP and the
 * discrete/cable option. onactivate and onvalidate route to a helper by the name of the property
 * being edited. Formulation handling reads the type of the first selected geometry body. From that
 * it picks solid, solid ALE, shell or beam formulations, sets Type and the numeric Id, toggles the
 * NIP, ALE and cable controls, and finally keeps the current formulation only if it is still among
 * the offered options. In a 2D analysis the formulation helpers add nothing, so only the program
 * controlled choice remains.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using LSDynaSolverExtension.Constants;
using MechanicalTools;
using System;
using System.Globalization;
using System.Linq;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
    using SolidFormulationID = SolidLsDynaFormulation;
    using BeamFormulationId = BeamLsDynaFormulation;
    using ShellFormulationId = ShellLsDynaFormulation;

    using SolidALEFormulationID = SolidAlelsDynaFormulation;

  
    /// <summary>
    /// PropertyController object for the Section user load object
    /// Defines the behavior the UI actions (activate and validate)
    /// </summary>
    public class SectionPropertyController : PropertyControllerObjBase
    {
        public SectionPropertyController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) 
            : base(api, entity, property)
        {
        }

    	public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            // If the entity is not an IMechanicalUserLoad, loadObj is null here; only the NIP and
            // Option helpers never touch it.
            var loadObj = entity as IMechanicalUserLoad;
            // Each property name picks one helper; properties with other names are ignored on
            // activation.
            if (prop.Name == "ALE")
            {
				SetYesNoOptions(loadObj, prop);
            }
            else if (prop.Name == "Formulation")
            {
            	// Fill in options based on geometry type
                SetFormulations(ExtApi, loadObj, prop);
            }
            else if (prop.Name == "NIP")
            {
	            // NIP choices do not depend on geometry, so they are rebuilt the same way every
	            // time.
	            SetNIPChoices(loadObj, prop);
            }
            else if (prop.Name == "Option")
            {
            	SetCableDiscreteOptions(loadObj, prop);
            }
        }

        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
            // On validation, ALE and Option only toggle visibility; Formulation runs the full
            // rebuild again, so a changed ALE value changes the formulation list the next time
            // Formulation is validated or activated.
            var loadObj = entity as IMechanicalUserLoad;
            if (prop.Name == "ALE")
            {
                ShowHideALEOptions(loadObj, prop);
            }
            else if (prop.Name == "Formulation")
            {
                SetFormulations(ExtApi, loadObj, prop);
            }
            else if (prop.Name == "NIP")
            {
            }
            else if (prop.Name == "Option")
            {
            	ShowHideCableOptions(loadObj, prop);
            }
        }

        private static void SetFormulations(IMechanicalExtAPI api, IMechanicalUserLoad loadObj, ISimProperty loadProperty)
        {
            // Loads not named exactly Section are left unchanged.
            if (loadObj.Name != "Section")
            {
                return;
            }

            // The value is read before the options are cleared, so it survives the rebuild and can
            // be restored at the end.
            var currentFormulationStr =
                (String)loadObj.Properties.GetByName("Formulation").Value;
	            
			loadProperty.ClearOptions();
			loadProperty.AddOption(ID_ProgramControlled);

			WBLSDynaModel.SelectionType type;
        	// The selection type returned through type is not used further here; only the ids
        	// matter.
        	var ids = WBLSDynaModel.GetComponentIds(loadObj, out type);
            // With no selected components, the list ends up holding only the program controlled
            // choice, and the value is left as it was.
            if (ids.Length > 0)
            {
            	var geoData = loadObj.Analysis.GeoData;
		        // Only the first selected id decides the body type, so a mixed selection is
		        // treated like its first entry.
		        var geoEntity = geoData.GeoEntityById(ids[0]);
		        var thebody = geoEntity as IGeoBody;
		        
		        // If the entity is not a body, nothing beyond the program controlled option is
		        // added and the value is left as it was.
		        if (thebody != null)
		        {
	        	var bodytype = thebody.BodyType;
                switch (bodytype)
                {
                    case GeoBodyTypeEnum.GeoBodySolid:
                    	{
	                        loadObj.Properties.GetByName("NIP").Visible = false;
	                        loadObj.Properties.GetByName("Discrete and Cable Controls").Visible = false;
	                        // Solids are the only body type where ALE can be edited; the sheet and
	                        // wire branches force it to the no value and lock it.
	                        loadObj.Properties.GetByName("ALE").ReadOnly = false;
	                        var ALEStr = (String)loadObj.Properties.GetByName("ALE").Value;
	                          
	                        // ALE set to the no value selects plain solid formulations; any other
	                        // ALE value selects the solid ALE list and the "Section Solid ALE"
	                        // type.
	                        if (ALEStr == ID_NoPropertyValue)
	                        {
	                            SetSolidFormulations(api, loadObj, loadProperty);
	                            loadObj.Properties.GetByName("Type").Value = "Section Solid";
	                              
	                            // Formulation is re-read after the options are filled, so Id is
	                            // derived from the value it holds now.
	                            currentFormulationStr = (String)loadObj.Properties.GetByName("Formulation").Value;
	                            if (currentFormulationStr != ID_ProgramControlled)
	                            {
	                                // Id takes the integer value of the matching
	                                // SolidLsDynaFormulation, with SolidConstantStress passed to
	                                // ToEnum as the fallback.
	                                loadObj.Properties.GetByName("Id").Value =
	                                                   (Int64)(Int32)currentFormulationStr.ToEnum<SolidFormulationID>(SolidFormulationID.SolidConstantStress);
	                            }
	                            else
	                            {
	                                loadObj.Properties.GetByName("Id").Value = 0;
	                            }
	                        }
	                        else
	                        {
	                            SetSolidALEFormulations(api, loadObj, loadProperty);
	                            loadObj.Properties.GetByName("Type").Value = "Section Solid ALE";
	                              
	                            currentFormulationStr = (String)loadObj.Properties.GetByName("Formulation").Value;
	                            if (currentFormulationStr != ID_ProgramControlled)
	                            {
	                                loadObj.Properties.GetByName("Id").Value =
	                                                   (Int64)(Int32)currentFormulationStr.ToEnum<SolidALEFormulationID>(SolidALEFormulationID.SolidAle);
	                            }
	                            else
	                            {
	                                loadObj.Properties.GetByName("Id").Value = 0;
	                            }
	                        }
                    	}
                    break;
                    case GeoBodyTypeEnum.GeoBodySheet:
                    	{
                    		
	                        SetShellFormulations(api, loadObj, loadProperty);
	                        loadObj.Properties.GetByName("Type").Value = "Section Shell";
	                        // Shells cannot use ALE, so the value is forced to the no value and
	                        // made read-only, which also hides the ALE groups the next time ALE is
	                        // validated.
	                        loadObj.Properties.GetByName("ALE").Value = ID_NoPropertyValue;
	                        loadObj.Properties.GetByName("ALE").ReadOnly = true;
	                        loadObj.Properties.GetByName("Discrete and Cable Controls").Visible = false;
	                        currentFormulationStr = (String)loadObj.Properties.GetByName("Formulation").Value;
	                        if (currentFormulationStr != ID_ProgramControlled)
	                        {
	                            loadObj.Properties.GetByName("Id").Value =
	                                               (Int64)(Int32)currentFormulationStr.ToEnum<ShellFormulationId>(ShellFormulationId.ShellBelytschkoTsay);
	                        }
	                        else
	                        {
	                            loadObj.Properties.GetByName("Id").Value = 0;
	                        }
	                        // NIP is shown only for sheet bodies; the solid and wire branches hide
	                        // it.
	                        loadObj.Properties.GetByName("NIP").Visible = true;
                    	}
                    break;
                    case GeoBodyTypeEnum.GeoBodyWire:
                    	{
	                        // Wire bodies get beam formulations; NIP is hidden and ALE is locked
	                        // to the no value, as for shells.
	                        loadObj.Properties.GetByName("NIP").Visible = false;
	                        SetBeamFormulations(api, loadObj, loadProperty);
	                        loadObj.Properties.GetByName("Type").Value = "Section Beam";
	                        loadObj.Properties.GetByName("ALE").Value = ID_NoPropertyValue;
	                        loadObj.Properties.GetByName("ALE").ReadOnly = true;
	                        currentFormulationStr = (String)loadObj.Properties.GetByName("Formulation").Value;
	                        if (currentFormulationStr != ID_ProgramControlled)
	                        {
	                            loadObj.Properties.GetByName("Id").Value =
	                                                   (Int64)(Int32)currentFormulationStr.ToEnum<BeamFormulationId>(BeamFormulationId.BeamHughesLiu);
	                        }
	                        else
	                        {
	                            loadObj.Properties.GetByName("Id").Value = 0;
	                        }
	                   
	                        // The discrete and cable group appears only when the current
	                        // formulation text equals the BeamDiscrete description; any other beam
	                        // formulation hides it.
	                        if (currentFormulationStr == BeamFormulationId.BeamDiscrete.GetDescription())
	                        {
	                            loadObj.Properties.GetByName("Discrete and Cable Controls").Visible = true;
	                        }
	                        else
	                        {
	                            loadObj.Properties.GetByName("Discrete and Cable Controls").Visible = false;
	                        }
                    	}
                    break;
                }

                // This keeps a formulation that is still valid for the new body type. For example,
                // if a body switches from solid to sheet while a solid formulation description is
                // stored, that text is not among the shell options, so the value resets to program
                // controlled. In a 2D analysis only program controlled is listed, so any other
                // value is reset.
                if (loadProperty.Options.Contains(currentFormulationStr))
                {
                    loadProperty.Value = currentFormulationStr;
                }
                else
                {
                    loadProperty.Value = ID_ProgramControlled;
                }
                      
                }
            }
        }
        /// <summary>
        /// The ALE factor and time control groups are hidden when ALE holds the no value and
        /// shown otherwise.
        /// </summary>
        private static void ShowHideALEOptions(IUserLoad loadObj,
                                               ISimProperty loadProperty)
        {
			// The cast expects ALE to hold a string; comparing it with ID_NoPropertyValue decides
			// both groups together.
			var propALE = (string)loadObj.Properties.GetByName("ALE").Value;
            if (propALE == ID_NoPropertyValue)
            {
                loadObj.Properties.GetByName("ALE Factors").Visible = false;
                loadObj.Properties.GetByName("ALE Time Controls").Visible = false;
            }
            else
            {
    			loadObj.Properties.GetByName("ALE Factors").Visible = true;
	            loadObj.Properties.GetByName("ALE Time Controls").Visible = true;
            }
        }

        /// <summary>
        /// Builds eleven choices: program controlled, then 1 through 10 points.
        /// </summary>
        private static void SetNIPChoices(IUserLoad loadObj, ISimProperty loadProperty)
        {
            loadProperty.ClearOptions();
            loadProperty.AddOption(ID_ProgramControlled);

            for (int points = 1; points <= 10; ++points)
            {
                // The invariant culture keeps the number text the same on every system locale; for
                // example, 3 gives "3 " followed by ID_Point.
                loadProperty.AddOption(points.ToString(CultureInfo.InvariantCulture) + " " + ID_Point);
            }
        }
        private static void ShowHideCableOptions(IUserLoad loadObj,
                                               ISimProperty loadProperty)
        {
            // Nothing changes while the group is hidden, which holds for every body type except a
            // wire with the discrete beam formulation.
            if (loadObj.Properties.GetByName("Discrete and Cable Controls").Visible)
            {
                // Discrete beam shows all nine stiffness, inertia, coordinate system and volume
                // fields.
                if (loadProperty.ValueString == ID_DiscreteBeam)
                {
                    // The lookup result is cast to a property group; if the cast gives null, the
                    // field visibility is left unchanged.
                    var discrete = loadObj.Properties.GetByName("Discrete and Cable Controls") as ISimPropertyGroup;
                    if (discrete != null)
                    {
                        discrete.Properties.GetByName("Longitudinal Stiffness X").Visible = true;
                        discrete.Properties.GetByName("Longitudinal Stiffness Y").Visible = true;
                        discrete.Properties.GetByName("Longitudinal Stiffness Z").Visible = true;
                        discrete.Properties.GetByName("Torsional Stiffness X").Visible = true;
                        discrete.Properties.GetByName("Torsional Stiffness Y").Visible = true;
                        discrete.Properties.GetByName("Torsional Stiffness Z").Visible = true;
                        discrete.Properties.GetByName("Mass Moment of Inertia").Visible = true;
                        discrete.Properties.GetByName("Coordinate System").Visible = true;
                        discrete.Properties.GetByName("Volume").Visible = true;
                    }
                }
                // Cable hides the same nine fields; a value matching neither option leaves their
                // visibility as it was.
                if (loadProperty.ValueString == ID_Cable)
                {
                    var cable = loadObj.Properties.GetByName("Discrete and Cable Controls") as ISimPropertyGroup;
                    if (cable != null)
                    {
                        cable.Properties.GetByName("Longitudinal Stiffness X").Visible = false;
                        cable.Properties.GetByName("Longitudinal Stiffness Y").Visible = false;
                        cable.Properties.GetByName("Longitudinal Stiffness Z").Visible = false;
                        cable.Properties.GetByName("Torsional Stiffness X").Visible = false;
                        cable.Properties.GetByName("Torsional Stiffness Y").Visible = false;
                        cable.Properties.GetByName("Torsional Stiffness Z").Visible = false;
                        cable.Properties.GetByName("Mass Moment of Inertia").Visible = false;
                        cable.Properties.GetByName("Coordinate System").Visible = false;
                        cable.Properties.GetByName("Volume").Visible = false;
                    }
                }
            }
        }
        private static void SetCableDiscreteOptions(IUserLoad load,
	                                                ISimProperty property)
        {
            // Only two choices exist, discrete beam first and then cable; their text must match
            // what ShowHideCableOptions compares against.
            property.ClearOptions();
            property.AddOption(ID_DiscreteBeam); 
            property.AddOption(ID_Cable); 
        }
        private static void SetSolidFormulations(IMechanicalExtAPI main,
                                                 IUserLoad loadObj,
                                                 ISimProperty loadProperty)
        {
        	// Loads that are not IMechanicalUserLoad skip the 2D check and still get the full
        	// list.
        	var loadObj_automation = loadObj as IMechanicalUserLoad;
        	
		    if (loadObj_automation != null)
	        {
	          	var access = new SimulationDataAccess(main, loadObj_automation.Analysis);
				// In a 2D analysis no solid formulations are added, leaving only the program
				// controlled option that SetFormulations placed first.
				if (access.Is2DAnalysis)
	      		{
	      			return;
      			}
	        }   

			
            // Options are only appended here; clearing the list and adding the program controlled
            // entry are left to SetFormulations, so this must run after those steps.
            var items = Enum.GetValues(typeof(SolidFormulationID));
            foreach (var item in items)
            {
                loadProperty.AddOption(((SolidFormulationID)item).GetDescription());
            }
             
        }

        private static void SetSolidALEFormulations(IMechanicalExtAPI main,
                                                    IUserLoad loadObj,
                                                    ISimProperty loadProperty)
        {
        	var loadObj_automation = loadObj as IMechanicalUserLoad;
        	
		    if (loadObj_automation != null)
	        {
	          	var access = new SimulationDataAccess(main, loadObj_automation.Analysis);
				// Same 2D rule as for plain solids: no ALE formulations are offered.
				if (access.Is2DAnalysis)
	      		{
	      			return;
      			}
	        }   
				
            // Appends every SolidAlelsDynaFormulation description after the program controlled
            // entry.
            var items = Enum.GetValues(typeof(SolidALEFormulationID));
            foreach (var item in items)
            {
                loadProperty.AddOption(((SolidALEFormulationID)item).GetDescription());
            }
        }

        private static void SetShellFormulations(IMechanicalExtAPI main,
                                                 IUserLoad loadObj,
                                                 ISimProperty loadProperty)
        {
     		var loadObj_automation = loadObj as IMechanicalUserLoad;
        	
		    if (loadObj_automation != null)
	        {
	          	var access = new SimulationDataAccess(main, loadObj_automation.Analysis);
				// For a 2D analysis no shell formulations are offered either.
				if (access.Is2DAnalysis)
	      		{
	      			return;
      			}
	        }  
				
	  		// Appends every ShellLsDynaFormulation description; these are the texts the shell
	  		// branch later parses back with ToEnum.
	  		var items = Enum.GetValues(typeof(ShellFormulationId));
            foreach (var item in items)
            {
                loadProperty.AddOption(((ShellFormulationId)item).GetDescription());
            }
        }

        private static void SetBeamFormulations(IMechanicalExtAPI main,
                                                IUserLoad loadObj,
                                                ISimProperty loadProperty)
        {
        	var loadObj_automation = loadObj as IMechanicalUserLoad;
        	
		    if (loadObj_automation != null)
	        {
	          	var access = new SimulationDataAccess(main, loadObj_automation.Analysis);
				// In 2D, beams get no formulations either, so a wire's value falls back to program
				// controlled.
				if (access.Is2DAnalysis)
	      		{
	      			return;
      			}
	        }  
				
            // Includes the BeamDiscrete description that the wire branch compares against to
            // reveal the discrete and cable controls.
            var items = Enum.GetValues(typeof(BeamFormulationId));
            foreach (var item in items)
            {
                loadProperty.AddOption(((BeamFormulationId)item).GetDescription());
            }
        }
    }
}
