#region using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LSDynaSolverExtension.Constants;
using Microsoft.Scripting.Runtime;
using MechanicalTools;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Mechanical;
using System.Collections;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.EngineeringData.Material;
using static LSDynaSolverExtension.LSDynaSolverExtension;
#endregion
namespace LSDynaSolverExtension
{
    #region EulerianFluidStructureMaterialController

    public class EulerianFluidStructureMaterialController : VisibleOnPropertyControllerBase
    {
        private readonly IMechanicalExtAPI _api;

        public EulerianFluidStructureMaterialController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
        {
            _api = api;
        }

        /// <summary>
        /// Returns the Id of the property on which the current property visibility depends.
        /// </summary>
        /// <returns></returns>
        public override string getisvisibleon()
        {
            return ID_Coupling_with_Single_Eulerian_Material;
        }

        /// <summary>
        /// Check if the chosen load property value is not null.
        /// </summary>
        /// <param name="load">Active object.</param>
        /// <param name="prop">Checked property.</param>
        /// <returns>True if the chosen load property value is not null.</returns>
        public bool isvalid(IUserObject load, ISimProperty prop)
        {
            // Any non-null value passes, including the empty default set by onadd.
            return prop.Value != null;
        }

        /// <summary>
        /// Sets the default property value.
        /// This method is called when load is added in the tree.
        /// </summary>
        /// <param name="entity">IUserObject object - Active object</param>
        /// <param name="prop">ISimProperty object - Current property</param>
        public void onadd(IUserObject entity, ISimProperty prop)
        {
            // Set default value ''
            prop.Value = "";
        }

        /// <summary>
        /// Called when the property is activated I.e. It adds Eulerian material options in combo box of Eulerian Fluid Structure object.
        /// </summary>
        /// <param name="entity">IUserObject object - Active object</param>
        /// <param name="property">ISimProperty object - Current property</param>
        public void onactivate(IUserObject entity, ISimProperty property)
        {
            // Options are rebuilt from scratch on every activation so materials of bodies that
            // were suppressed or changed frame since the last activation drop out.
            property.Options.Clear(); // Clear combo box
            // Only the first analysis is consulted; with no analysis the options stay empty after
            // the Clear above.
            IAnalysis analysis = _api.DataModel.AnalysisList.FirstOrDefault(); // Get first analysis from data model.
            if (analysis != null)
            {
                SimulationDataAccess simulationaccess = new SimulationDataAccess(_api, analysis); // Simulation data access.
                HashSet<string> materials = GetEulerianMaterialNames(simulationaccess); // Eulerian materials 
                foreach (var material in materials)
                {
                    property.Options.Add(material); // Add Eulerian materials in combo box
                }
            }
        }

        /// <summary>
        /// Provides Eulerian material Names i.e. EulerianMaterial_"Name".
        /// </summary>
        /// <param name="simulationaccess"></param>
        /// <returns></returns>
        private HashSet<string> GetEulerianMaterialNames(SimulationDataAccess simulationaccess)
        {
     // Create a new HashSet of string to store the Eulerian material names.
     HashSet<string> materials = new HashSet<string>();

     // Loop through all the assemblies in the geometry of the mechanical data model.
     foreach (IGeoAssembly ass in _api.DataModel.GeoData.Assemblies)
     {
         // Loop through all the parts in the current assembly.
         foreach (IGeoPart gp in ass.Parts)
         {
             // Loop through all the bodies in the current part.
             foreach (IBaseGeoBody bgb in gp.Bodies)
             {
                 // Cast the current body to an IGeoBody.
                 IGeoBody gb = (IGeoBody)bgb;

                 // Check if the body is not suppressed and if its model idealization is based on the Eulerian reference frame.
                 if (!gb.Suppressed && simulationaccess.ModelIdealizationByBody(gb).ReferenceFrame == ReferenceFrameEnum.Eulerian)
                 {
                     // Cast the body's material to an IMaterial.
                     IMaterial material = gb.Material as IMaterial;

                     // If the cast was successful, add the material's source name to the HashSet.
                     if (material != null)
                     {
                         // Materials are keyed by their source name; the set keeps each name once
                         // even when several Eulerian bodies share a material.
                         materials.Add(material.NameInSource);
                     }
                 }
             }
         }
     }

     // Return the HashSet of Eulerian material names.
     return materials;
        }

        /// <summary>
        /// Get Eulerian Material name from Eulerian_Material dropdown list.
        /// </summary>
        /// <param name="load">Eulerian Fluid Structure controller object.</param>
        /// <param name="prop">Eulerian_Material property.</param>
        /// <param name="val">Material property value.</param>
        /// <returns>Eulerian material</returns>
        public IMaterial getvalue(IUserObject load, ISimProperty prop, object val)
        {
            if (val == null)  return null; // Check material is not null

            string name = val.ToString(); // Convert material value to string.

            // An empty string is the value set by onadd, so it means no material chosen yet and
            // skips the data model lookup entirely.
            if (name != "")
            {
                IAnalysis analysis = _api.DataModel.AnalysisList.FirstOrDefault(); // Get first analysis from data model.
                if (analysis != null)
                {
                    SimulationDataAccess simulationaccess = new SimulationDataAccess(_api, analysis); // Simulation data access.
                    // Non-material entries in the material list are dropped by OfType below before
                    // matching.
                    List<object> list = simulationaccess.Materials.ToList(); // Convert all materials to list.
                    List<IMaterial> ims = list.OfType<IMaterial>().ToList(); // Filter only Material and convert it in the list.
                    // Matching is by NameInSource, the same string stored as the option, so the
                    // stored value and the option list stay in step; with no match this returns
                    // null.
                    IMaterial im = ims.Find(o => o.NameInSource == name); // Find matching material on its name
                  
                    return im; // Return the matched material.
                }
            }
            return null; //Return null if no Eulerian material found or property value was not valid.
        }

        /// <summary>
        /// Get Eulerian Material name from Eulerian_Material drop down list.
        /// </summary>
        /// <param name="load">Eulerian Fluid Structure controller object.</param>
        /// <param name="prop">Eulerian_Material property.</param>
        /// <param name="val">Material property value.</param>
        /// <returns>Eulerian material</returns>
        public string value2string(IUserObject load, ISimProperty prop, object val)
        {
            // Stays null when val is null or there is no analysis, which leads to the empty
            // display string below.
            IMaterial material = null;
            if (val != null)
            {
                string name = val.ToString(); // Convert material value to string.
                SimulationDataAccess simulationaccess = null;
                IAnalysis analysis = _api.DataModel.AnalysisList.FirstOrDefault(); // Get first analysis from data model.
                if (analysis != null)
                {
                    simulationaccess = new SimulationDataAccess(_api, analysis); // Simulation data access.
                }
                if (simulationaccess != null)
                {
                    
                    List<object> list = simulationaccess.Materials.ToList(); // Convert all materials to list
                    List<IMaterial> ims = list.OfType<IMaterial>().ToList(); // Filter only Material and convert it in the list
                    material = ims.Find(o => o.NameInSource == name); // Find matching material on its name
                }
            }
            if (material == null)
            {
                // An unmatched name shows as empty rather than as the stale stored text, so a
                // material that no longer exists is not displayed.
                return ""; // Return empty string if not found any Eulerian material in the drop down list.
            }
            return material.NameInSource; // Return Eulerian material name from the combo box.
        }
    }
    #endregion
    #region EulerianFluidNormalsController

    public class EulerianFluidNormalsController: SelectPropertyControllerBase
    {
        public EulerianFluidNormalsController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
        {
        }

        /// <summary>
        /// Provides list of values.
        /// </summary>
        /// <returns>Yes, No.</returns>
        public override IEnumerable<string> getOptions()
        {
            return new List<string> { ID_YesPropertyValue, ID_NoPropertyValue};
        }

    }
    #endregion
    #region EulerianFluidLeakageController

    public class EulerianFluidLeakageController : SelectPropertyControllerBase
    {
        public EulerianFluidLeakageController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
        {
        }

        /// <summary>
        /// Provides list of values.
        /// </summary>
        /// <returns>None, Weak, Strong.</returns>
        public override IEnumerable<string> getOptions()
        {
            return new List<string> { ID_None, ID_Weak, ID_Strong};
        }
    }
    #endregion
    #region EulerlagrangeReferenceFrame_Controller

public class EulerLagrangeReferenceFrameController : SelectPropertyControllerBase
    {
        private readonly IMechanicalExtAPI _api;

        public EulerLagrangeReferenceFrameController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
        {
            _api = api;
        }

        /// <summary>
        /// This method provides list of values to combo box
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<string> getOptions()
        {
            // The order here is the dropdown order shown to the user.
            return new List<string> { ID_Eulerian, ID_Lagrangian, ID_Normal_ALE_mesh_smoothing, ID_Motion_following_Mass_weighted_average_velocity_in_Mesh, ID_Motion_defined_by_three_user_defined_nodes };
        }

        /// <summary>
        /// Add Eulerlagrange ReferenceFrame controller when Eulerlagrange Object is gets added
        /// </summary>
        /// <param name="parent">parent for eulerlagrange object</param>
        /// <param name="loadName">Name of the object</param>
        /// <param name="api">interface of Mechanical extension</param>
        /// <returns></returns>
        public static bool CanAdd(IDataModelObject parent, string loadName, IMechanicalExtAPI api)
        {
            // One group id is shared so only one reference frame object can be added under the
            // same parent.
            string groupName = ID_ReferenceFrameOnce;
            return InterfaceController.CanAddUniqueOnParent(parent, loadName, groupName, api);
        }
    }
    #endregion

    #region CustomScopingController
    public class CustomScopingController
    {
        protected readonly IMechanicalExtAPI ExtApi;
        protected readonly IUserLoad Entity;
        private ISimProperty _property;
        private List<string> _visibleOn = new List<string>();

        protected CustomScopingController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property)
        {
            ExtApi = api;
            Entity = entity;
            _property = property;
        }
    }
    #endregion

    #region AdaptivityController

    public class AdaptivityCriterionController : SolverSelectPropertyControllerBase
    {
        public AdaptivityCriterionController(IMechanicalExtAPI api, IUserSolver entity, ISimProperty property) : base(api, entity, property)
        {
        }

        /// <summary>
        /// Provides list of values
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<string> getOptions()
        {
            return new List<string> { ID_Energy, ID_Local_Angle_Change, ID_Global_Angle_Change };
        }
    }
    public class AdaptivityAngleController : SolverVisibleOnPropertyControllerBase
    {
        private readonly ISimProperty _property;

        public AdaptivityAngleController(IMechanicalExtAPI api, IUserSolver entity, ISimProperty property) : base(api, entity, property)
        {
            _property = property;
        }

        /// <summary>
        /// Returns the Id of the property on which the current property visibility depends
        /// </summary>
        /// <returns></returns>
        public override string getisvisibleon()
        {
            // The same controller serves two properties; the returned id is the criterion option
            // this property's visibility follows, chosen by property name.
            if (_property.Name == "Local Angle Change")
                return ID_Local_Angle_Change;
            if (_property.Name == "Global Angle Change")
                return ID_Global_Angle_Change;

            // A property with any other name gets an empty dependency id.
            return "";
        }
    }
    public class AdaptivityVisibilityController
    {
        private readonly IMechanicalExtAPI _api;
        private readonly IUserSolver _entity;
        private readonly ISimProperty _property;

        public AdaptivityVisibilityController(IMechanicalExtAPI api, IUserSolver entity, ISimProperty property)
        {
            _api = api;
            _entity = entity;
            _property = property;
        }

        /// <summary>
        /// Check for the Adaptive Region IUserObject to make the control visible
        /// </summary>
        /// <param name="entity">User object</param>
        /// <param name="property">User property</param>
        /// <returns></returns>
        public bool isvisible(IUserObject entity, ISimProperty property)
        {
            if (entity is IMechanicalUserObject lo)
            {
                IAnalysis analysis = lo.Analysis;
                var uol = analysis.UserObjects.ToList();
                // Visible only while at least one non-suppressed user load named "Adaptive Region"
                // exists in the analysis; suppressing all of them hides the control.
                var visible = uol.Any(o => o is UserLoad uprop && (o.Name == "Adaptive Region" && !uprop.Suppressed));

                return visible;
            }

            // Objects that are not mechanical user objects have no analysis to inspect, so the
            // control stays hidden.
            return false;
        }
    }
    #endregion

    #region AdaptivityPropertyController

    public class AdaptivityPropertyController : SelectPropertyControllerBase
    {
        public AdaptivityPropertyController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
        {
        }

        /// <summary>
        /// Provides list of values
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<string> getOptions()
        {
            Array values = Enum.GetValues(typeof(LsDynaAdaptivity));
            // Options are the enum descriptions in declaration order, so adding or reordering
            // LsDynaAdaptivity members changes the list shown.
            return values.Cast<object>().Select(value => ((LsDynaAdaptivity)value).GetDescription()).ToList();
        }
    }

    #endregion

    #region SelectLoad

    public class SelectLoad
    {
        private readonly IMechanicalExtAPI _extApi;
        private readonly IUserLoad _entity;

        public SelectLoad(IMechanicalExtAPI api, IUserLoad entity, ISimProperty prop)
        {
            _extApi = api;
            _entity = entity;
        }

        /// <summary>
        /// Sets the default property value.
        /// This method is called when the user object is added in the tree.
        /// </summary>
        /// <param name="entity">IUserObject object - Active object</param>
        /// <param name="prop">ISimProperty object - Current property</param>
        public void onadd(IUserObject entity, ISimProperty prop)
        {
            // -1 marks "no load selected"; getvalue treats it as such and returns null without a
            // lookup.
            prop.Value = -1;
        }

       
        /// <summary>
        /// Fills in the specified property with loads that are in the specified list.
        /// (BoundaryLoadTypeEnum Load in spec list -> add it to property => for adaptive region)
        /// </summary>
        /// <param name="prop">Property for which the options will be filled in.</param>
        /// <param name="list">List of loads that should be in option.</param>
        protected void FillWithLoadsInList(ISimProperty prop, List<BoundaryLoadTypeEnum> list)
        {
            // When the entity is not a mechanical user load the options are left untouched, not
            // cleared.
            if (_entity is IMechanicalUserLoad load)
            {
                SimulationDataAccess simulationaccess = new SimulationDataAccess(_extApi, load.Analysis);
                // Options are cleared before refilling so loads removed or deactivated since the
                // last fill do not linger.
                prop.ClearOptions();
                // Get all boundary conditions.
                var boundaryconditions = simulationaccess.BoundaryConditions;

                // Convert the boundary conditions to a list.
                var allBoundaryConditions = boundaryconditions.ToList();

                // Find all boundary conditions whose type is in the specified list.
                var boundaryConditions =  allBoundaryConditions.FindAll(o => list.Contains(o.BoundaryLoadType));

                
                foreach (var bc in boundaryConditions)
                {
                    // Inactive boundary conditions are not offered, even when their type is in the
                    // list.
                    if (bc.Active())
                    {
                        // Options store the boundary condition id as invariant-culture text, not
                        // the name, so renaming a load keeps the selection; value2string turns the
                        // id back into a name.
                        prop.AddOption(bc.Id.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the boundary condition object from its Id (Load_name_value i.e. Move_1), the Id is an integer value.
        /// </summary>
        /// <param name="load">Enhanced adaptivity box Object i.e. Adaptive Region, Refinement Region, Coarsening Region</param>
        /// <param name="prop">Load_name property</param>
        /// <param name="val">Property value Id</param>
        /// <returns>First BoundaryLoadTypeEnum in combo box of property i.e. Load_name property</returns>
        public IDataObject getvalue(IUserObject load, ISimProperty prop, object val)
        {
                        if (val == null) return null;
            // The stored value is the numeric id written by FillWithLoadsInList, for example "12"
            // becomes 12.
            int id = Convert.ToInt32(val);
            if (id != -1)
            {
                if (load is IMechanicalUserObject lo)
                {
                    SimulationDataAccess simulationaccess = new SimulationDataAccess(_extApi, lo.Analysis);
                    List<IDataObject> items = simulationaccess.BoundaryConditions.Cast<IDataObject>().ToList();
                    IDataObject dataObject = items.Find(o => o.Id == id);
                    // A suppressed boundary load is reported as no selection, so a suppressed
                    // target never flows to the caller.
                    if (dataObject is IBoundaryLoadDataObject dataObjectOfBoundaryLoadDataObject && dataObjectOfBoundaryLoadDataObject.Suppressed)
                    {
                        return null;
                    }
                    return dataObject;
                }
                
            }
            return null;
        }

        /// <summary>
        /// Fills in options for Load_Name property (Move_1, Displacement_1, Simply supported_1) of Enhanced Adaptivity Box Object
        /// </summary>
        /// <param name="load">Enhanced adaptivity box Object i.e. Adaptive Region, Refinement Region, Coarsening Region</param>
        /// <param name="prop">Load_Name property</param>
        public void onactivate(IUserObject load, ISimProperty prop)
        {
            // Only displacement, move and simply supported conditions may be chosen as the load.
            List<BoundaryLoadTypeEnum> list = new List<BoundaryLoadTypeEnum>()
            {
                BoundaryLoadTypeEnum.Displacement,
                BoundaryLoadTypeEnum.Move,
                BoundaryLoadTypeEnum.SimplySupported
            };
            FillWithLoadsInList(prop, list);
        }

        /// <summary>
        /// Refills the options of load property i.e. Load_Name.
        /// </summary>
        /// <param name="entity">Enhanced adaptivity box Object i.e. Adaptive Region, Refinement Region, Coarsening Region</param>
        /// <param name="prop">Load_Name property</param>
        public void onvalidate(IUserObject entity, ISimProperty prop)
        {
            // Validation refills the options so the list follows boundary conditions added,
            // removed or deactivated since activation.
            onactivate(entity, prop);
        }

        /// <summary>
        /// Returns the name of the object according to its id.
        /// Checks if the object exists.
        /// </summary>
        /// <param name="load">Enhanced adaptivity box object</param>
        /// <param name="prop">Property i.e. Load_Name</param>
        /// <param name="val">Property value Id.</param>
        /// <returns>Name of the boundary condition object.</returns>
        public string value2string(IUserObject load, ISimProperty prop, object val)
        {
            IDataObject dataObject = null;
            if (val != null)
            {
                IMechanicalUserObject userObject = load as IMechanicalUserObject;
                int id = Convert.ToInt32(val);
                SimulationDataAccess simulationaccess = null;
                // When the object has no analysis yet the first analysis of the data model is
                // used; First throws if there is none.
                if (userObject != null && userObject.Analysis == null)
                {
                    var dataModel = _extApi.DataModel;
                    simulationaccess = new SimulationDataAccess(_extApi, dataModel.AnalysisList.First());
                }
                else if (userObject != null)
                    simulationaccess = new SimulationDataAccess(_extApi, userObject.Analysis);
                if (simulationaccess != null)
                {
                    List<IDataObject> items = simulationaccess.BoundaryConditions.Cast<IDataObject>().ToList();
                    dataObject = items.Find(o => o.Id == id);
                }
            }
            if (dataObject == null)
            {
                return "";
            }
            // Suppressed loads show as empty, matching getvalue returning null for them.
            if (dataObject is IBoundaryLoadDataObject dataObjectOfBoundaryLoadDataObject && dataObjectOfBoundaryLoadDataObject.Suppressed)
            {
                return "";
            }
            return dataObject.Name;
        }

        /// <summary>
        /// Check if object exists.
        /// </summary>
        /// <param name="load">Enhanced adaptivity box object</param>
        /// <param name="prop">Property i.e. Load_Name</param>
        /// <returns>True if Load_Name property exists else False.</returns>
        public bool isvalid(IUserObject load, ISimProperty prop)
        {
            // A value of -1 from onadd is non-null, so an unset selection still counts as valid
            // here.
            return prop.Value != null;
        }
    }
    #endregion

    #region ImplicitGeneralController
    public class ImplicitGeneralController : SolverSelectPropertyControllerBase
    {
        public ImplicitGeneralController(IMechanicalExtAPI api, IUserSolver entity, ISimProperty property) : base(api, entity, property)
        {
        }

        /// <summary>
        /// Provides Yes and no options for the controller.
        /// </summary>
        /// <returns>Yes, no</returns>
        public override IEnumerable<string> getOptions()
        {
            return new List<string> { ID_YesPropertyValue, ID_NoPropertyValue };
        }
    }
    #endregion

    #region ImplicitControlsController
    public class ImplicitControlsController
    {
        private readonly IMechanicalExtAPI _api;
        private readonly IUserSolver _entity;
        private readonly ISimProperty _property;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="api"></param>
        /// <param name="entity"></param>
        /// <param name="property"></param>
        public ImplicitControlsController(IMechanicalExtAPI api, IUserSolver entity, ISimProperty property)
        {
            _api = api;
            _entity = entity;
            _property = property;
        }

        /// <summary>
        /// Returns visibility of ImplicitControlsController.
        /// </summary>
        /// <param name="entity">User solver LSDYNA.</param>
        /// <param name="prop">ImplicitGeneral property.</param>
        /// <returns>True if ImplicitGeneral value is no else False.</returns>
        public bool isvisible(IUserObject entity, ISimProperty prop)
        {
            if (entity is IMechanicalUserSolver lo)
            {
                // Visibility reads the sibling "Explicit Solution Only" property under "Solver
                // Controls"; renaming either breaks this lookup and hides the controls.
                if (lo.Properties.GetByName("Solver Controls") is ISimPropertyGroup simPropsGroup)
                {
                    ISimProperty property = simPropsGroup.Properties.GetByName("Explicit Solution Only");
                    if (property == null)
                    {
                        return false;
                    }
                    string name2 = property.ValueString;
                    // Implicit controls show only when explicit-only solution is switched off; any
                    // other value, or a missing group, hides them.
                    if (name2 == ID_NoPropertyValue)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class ImplicitControlsTypeController : SolverSelectPropertyControllerBase
    {
        public ImplicitControlsTypeController(IMechanicalExtAPI api, IUserSolver entity, ISimProperty property) : base(api, entity, property)
        {
        }

        /// <summary>
        /// Provides Implicit and UserDefined options for the controller.
        /// </summary>
        /// <returns>Implicit, User defined</returns>
        public override IEnumerable<string> getOptions()
        {
            // The order here is the dropdown order shown to the user.
            return new List<string> { ID_Implicit,ID_ImplicitSeamLessSpringBack, ID_AutomaticImplicitExplicitSwitching, ID_UserDefined };
        }

        /// <summary>
        /// Check if Implicit Explicit Switch object is added.
        /// </summary>
        /// <param name="entity">Implicit Explicit Switch</param>
        /// <param name="prop">ImplicitControlsType</param>
        /// <returns>True if Implicit,otherwise false.</returns>
        public bool isvalid(IUserObject entity, ISimProperty prop)
        {
            if (prop.Value != null)
            {
                // Without an analysis no switch objects can be checked, so the value is rejected.
                if (!(entity is IMechanicalUserObject Pr))
                {
                    return false;
                }
                var model = Pr.Analysis.UserObjects.ToList();
                // Counts non-suppressed user loads named "Explicit Implicit Switch"; suppressed
                // switches are ignored by both checks below.
                List<IUserObject> Switch = model.FindAll(o => o is UserLoad uprop && (o.Name == "Explicit Implicit Switch" && !uprop.Suppressed));
                

                // User defined switching requires at least one switch object; without one an error
                // is logged and the value is invalid.
                if (prop.ValueString == ID_UserDefined)
                {
                    if (Switch.Any())
                    {
                        return true;
                    }

                    string message = ID_ImplicitExplicitSwitchNeeded;
                    if (ExtApi.Application is MechanicalApplication addin)
                        addin.LogError(message);
                    return false;
                }
                // Every other type is invalid while a switch object exists, so the switch and
                // built-in switching are mutually exclusive.
                if (Switch.Any())
                {
                    string message = ID_ImplicitExplicitSwitchMisused;
                    if (ExtApi.Application is MechanicalApplication addin)
                        addin.LogError(message);
                    return false;
                }
            }
            // A null value is invalid and logs nothing.
            return prop.Value != null;
        }
    }
    #endregion

    #region DrawbeadDirectionController
    public class DrawbeadDirectionController : SelectPropertyControllerBase
    {
        public DrawbeadDirectionController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api,
            entity, property)
        {
        }

        /// <summary>
        /// This method provides list of values to combo box
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<string> getOptions()
        {
            return new List<string> { ID_ToolingXDirection, ID_ToolingYDirection, ID_ToolingZDirection };
        }
    }
    #endregion
}
