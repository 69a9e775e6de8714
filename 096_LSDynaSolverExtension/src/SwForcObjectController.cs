/*
 * Configures a spotweld force (swforc) post-processing object and the controllers of its property
 * rows. The outer controller offers five result quantities, and it can highlight mesh-independent
 * spotwelds whose elements failed by reading SwForc results and calling onshow on each matching
 * object's controller. SpotweldController lets the user pick either an active spot-weld contact
 * region or an unsuppressed mesh-independent spotweld. It stores only the integer id and resolves
 * it back to an object or display text when needed. ElementController lists element ids only when
 * the picked spotweld is a user load carrying a non-empty ElementIds list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core;
using System.Linq.Expressions;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    public class SwForcObjectController : AsciiPostObjectController
    {
        public SwForcObjectController(IMechanicalExtAPI api, IMechanicalUserObject entity)
            : base(api, entity)
        {
        }

        /// <summary>
        /// Clearing first keeps repeated activation from appending duplicate entries; the five ids
        /// that follow are the selectable result quantities.
        /// </summary>
        protected override void FillOptions(IUserObject load, ISimProperty property)
        {
            property.ClearOptions();
            property.AddOption(LSDynaSolverExtension.ID_Axial_Force);
            property.AddOption(LSDynaSolverExtension.ID_Shear_Force);
            property.AddOption(LSDynaSolverExtension.ID_Failure);
            property.AddOption(LSDynaSolverExtension.ID_Resultant_Moment);
            property.AddOption(LSDynaSolverExtension.ID_Torsion);
        }

        /// <summary>
        /// Reports "Value" to the base controller as the figure property name, the same property
        /// name that showFailedMeshIndependentsSpotwelds passes to SwForc.Init.
        /// </summary>
        public override string FigurePropertyName
        {
            get
            {
                return "Value";
            }
        }


        /// <summary>
        /// Works in three passes. It gathers the ids of failed rows from SwForc results, keeps
        /// mesh-independent spotwelds whose ElementIds list shares any id with that set, then calls
        /// onshow on each kept object's controller.
        /// </summary>
        public static void showFailedMeshIndependentsSpotwelds(IMechanicalExtAPI api, IUserLoad load)
        {
            // create swforc
            var swForc = new SwForc();
            swForc.Init(api, load, load.Properties.GetByName("Value"));

            // collect all failed spotwelds
            var datarows = swForc.Results;
            // Because this is a set, an id flagged failed in several result groups is stored once.
            var failedSpotweldIds = new HashSet<long>();

            // Results is enumerated as key/value pairs whose values are row collections, and every
            // row of every group is checked.
            foreach (var kvp in datarows)
            {
                var rows = kvp.Value;
                foreach (var row in rows)
                {
                    if (row._failed)
                    {
                        failedSpotweldIds.Add(row.Id);
                    }
                }
            }

            List<IUserObject> meshIndependentsSpotwlds = new List<IUserObject>();

            var result = GetMeshIndependentSpotwelds(load);

            
            // collect all meshindependents spotweld, that caused a failed spotweld
            foreach (var spotweld in result)
            {
                if (spotweld.Attributes.Contains("ElementIds"))
                {
                    // The attribute must hold a List<long>; any other type makes the cast null and
                    // the spotweld is skipped. Example: ElementIds {101, 102} against failed ids
                    // {102} intersects, so the spotweld is kept.
                    var elementIds = spotweld.Attributes.GetValue("ElementIds") as List<long>;
                    if (elementIds != null && elementIds.Intersect(failedSpotweldIds).Any())
                    {
                        meshIndependentsSpotwlds.Add(spotweld);
                    }
                }
            }

            // hightlight all meshindependents spotweld, that caused a failed spotweld
            foreach (var spotweld in meshIndependentsSpotwlds)
            {
                object controller = spotweld.Controller;

                // Check if controller and method exist
                var onshow = "onshow";
                // Member names come from the script engine's view of the controller, and comparing
                // lower-cased names lets onShow or OnShow match too. A controller without such a
                // member is left untouched.
                var exists = load.Extension.ScriptScope.Engine.Operations.GetMemberNames(controller).Any(name => name.ToLower() == onshow);
                if (exists)
                {
                    // GetMethod ignores case as well, so a member that matched above only by
                    // ignoring case is found here too.
                    var method = controller.GetType().GetMethod(onshow,
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                    // The spotweld object itself is the single argument handed to onshow.
                    method.Invoke(controller, new object[] { spotweld });
                }
            }
        }

        /// <summary>
        /// Scans the objects created by every extension in the application context, not only this
        /// one. It keeps unsuppressed mechanical user loads whose Name is exactly
        /// MechanicalMeshIndepedentSpotWeld, spelled as written.
        /// </summary>
        public static IEnumerable<IUserObject> GetMeshIndependentSpotwelds(IUserLoad load)
        {
            List<IUserObject> result = new List<IUserObject>();
            // When the load's extension is not the concrete Extension type there is no context to
            // scan, so the result is an empty list.
            if (load.Extension as Extension is Extension extension)
            {
                // get all created user objects
                var extensions = extension.ApplicationContext.Extensions.ToList();
                var allObjects = new List<IUserObject>();
                foreach (var item in extensions)
                {
                    allObjects.AddRange(item.AllCreatedObjects);
                }

                foreach (var item in allObjects)
                {
                    if (item is IMechanicalUserLoad tmpLoad && item.Name == "MechanicalMeshIndepedentSpotWeld" && !tmpLoad.Suppressed)
                    {
                        result.Add(item);
                    }
                }
                return result;
            }

            return new List<IUserObject>();
        }

        /// <summary>
        /// All controller for Meshindepended Spotwelds Property, not to be mistaken with Meshindepended Spotwelds!
        /// </summary>
        public class SpotweldController
        {
            /// <summary>
            /// Captured at construction: _extApi gives access to the data model and analyses, and
            /// _load's extension is where mesh-independent spotwelds are looked up.
            /// </summary>
            private readonly IMechanicalExtAPI _extApi;
            private readonly IUserLoad _load;
            private readonly ISimProperty _property;

            public SpotweldController(IMechanicalExtAPI api, IUserLoad load, ISimProperty property)
            {
                _extApi = api;
                _load = load;
                _property = property;
            }

            public void onadd(IUserObject entity, ISimProperty prop)
            {
                // -1 marks that nothing is chosen yet, and getvalue turns it into null.
                prop.Value = -1;
            }

            /// <summary>
            /// Turns the stored integer id into the object it names. Contact regions of the load's
            /// analysis are searched first and mesh-independent spotwelds second, so a contact
            /// region wins if both share an id. A null value, -1, a non-mechanical load or an
            /// unmatched id each give null.
            /// </summary>
            public object getvalue(IUserObject load, ISimProperty prop, object val)
            {
                if (val == null)
                {
                    return null;
                }
                int id = Convert.ToInt32(val);
                
                if (id == -1)
                {
                    return null;
                }

                if (load is IMechanicalUserObject mechanicalload)
                {
                    // Find the contactregion with matching id
                    var sda = new SimulationDataAccess(_extApi, mechanicalload.Analysis);
                    List<IDataObject> dataObjects = sda.ContactRegions.Cast<IDataObject>().ToList();
                    IDataObject contactRegionWithMatchingId = dataObjects.Find(o => o.Id == id);
                    if (contactRegionWithMatchingId != null)
                    {
                        return contactRegionWithMatchingId;
                    }

                    // Check if there any meshindependent spotweld with matching id
                    var meshIndependentSpotwelds = GetMeshIndependentSpotwelds();
                    List<IUserObject> dataObjects2 = meshIndependentSpotwelds.ToList();
                    IUserObject meshIndependentSpotwegWithMatchingId = dataObjects2.Find(o => o.Id == id && o.Name == "MechanicalMeshIndepedentSpotWeld");
                    if (meshIndependentSpotwegWithMatchingId != null)
                    {
                        return meshIndependentSpotwegWithMatchingId;
                    }
                }
                return null;
            }

            /// <summary>
            /// Rebuilds the choice list on every activation. Ids of active contact regions of type
            /// SpotWeld come first, then ids of mesh-independent spotwelds, each written as
            /// culture-independent text.
            /// </summary>
            public void onactivate(IUserObject load, ISimProperty prop)
            {
                if (load is IMechanicalUserObject mechanicalload)
                {
                    var sda = new SimulationDataAccess(_extApi, mechanicalload.Analysis);
                    prop.ClearOptions();
                    var contacts = sda.ContactRegions.Where(contact => contact.Active() && contact.Type == "SpotWeld");
                    foreach (var contact in contacts)
                    {
                        prop.AddOption(contact.Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }

                    // Update property editor with mesh independent spotwelds
                    var tmps = GetMeshIndependentSpotwelds();
                    foreach (var tmp in tmps)
                    {
                        prop.AddOption(tmp.Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }

            /// <summary>
            /// Performs the same scan as the static GetMeshIndependentSpotwelds, but starts from
            /// the load captured at construction rather than from a parameter.
            /// </summary>
            public IEnumerable<IUserObject> GetMeshIndependentSpotwelds()
            {
                List<IUserObject> result = new List<IUserObject>();

                if (_load.Extension as Extension is Extension extension)
                {
                    // get all created user objects
                    var extensions = extension.ApplicationContext.Extensions.ToList();
                    var allObjects = new List<IUserObject>();
                    foreach (var item in extensions)
                    {
                        allObjects.AddRange(item.AllCreatedObjects);
                    }

                    foreach (var item in allObjects)
                    {
                        if (item is IMechanicalUserLoad tmpLoad && item.Name == "MechanicalMeshIndepedentSpotWeld" && !tmpLoad.Suppressed)
                        {
                            result.Add(item);
                        }
                    }
                    return result;
                }

                return new List<IUserObject>();
            }

            /// <summary>
            /// Produces the display text for a stored id. A matching contact region gives its Name,
            /// otherwise a matching mesh-independent spotweld gives its Caption, and otherwise the
            /// result is an empty string.
            /// </summary>
            public string value2string(IUserObject load, ISimProperty prop, object val)
            {
                IDataObject type = null;

                if(val == null)
                {
                    return "";
                }

                var mechanicalload = load as IMechanicalUserObject;
                int id = Convert.ToInt32(val);

                IMechanicalDataModel dataModel = _extApi.DataModel;
                SimulationDataAccess sda = null;
                // When the object has no analysis, the first analysis in the data model is
                // searched instead. A non-mechanical object gets no data access and ends with an
                // empty string.
                if (mechanicalload != null && mechanicalload.Analysis == null)
                    sda = new SimulationDataAccess(_extApi, dataModel.AnalysisList.First());
                else if (mechanicalload != null)
                    sda = new SimulationDataAccess(_extApi, mechanicalload.Analysis);


                if (sda != null)
                {
                    // Find the contactregion with matching id
                    List<IDataObject> dataObjects = sda.ContactRegions.Cast<IDataObject>().ToList();

                    type = dataObjects.Find(o => o.Id == id);
                    // Spotwelds are searched only when no contact region has the id, which is the
                    // same priority getvalue uses.
                    if (type == null)
                    {
                        // Check if there any meshindependent spotwelds with matching id
                        var mtmps = GetMeshIndependentSpotwelds();
                        List<IUserObject> dataObjects2 = mtmps.ToList();
                        IUserObject userObject = dataObjects2.Find(o => o.Id == id && o.Name == "MechanicalMeshIndepedentSpotWeld");
                        if (userObject != null)
                        {
                            return userObject.Caption;
                        }
                    }
                }

                if (type == null)
                {
                    return "";
                }

                return type.Name;
            }

            /// <summary>
            /// The row is rejected only when its value is null.
            /// </summary>
            public bool isvalid(IUserObject load, ISimProperty prop)
            {
                return prop.Value != null;
            }
        }

        /// <summary>
        /// Controller for Resulttype Property
        /// </summary>
        public class ElementController
        {
            private readonly IMechanicalExtAPI _extApi;
            private readonly IUserLoad _load;
            private readonly ISimProperty _property;

            public ElementController(IMechanicalExtAPI api, IUserLoad load, ISimProperty property)
            {
                _extApi = api;
                _load = load;
                _property = property;
            }

            /// <summary>
            /// The row is visible only when the Spotweld row's value is a user load whose
            /// ElementIds attribute is a non-empty List&lt;long&gt;. A missing attribute, another
            /// value type or an empty list hides it.
            /// </summary>
            public bool isvisible(IUserObject entity, ISimProperty prop)
            {
                // test for MeshIndepended
                var propSpotweld = entity.Properties.GetByName("Spotweld");
                var rr = propSpotweld.Value as IUserLoad;
                if (rr != null && rr.Attributes.Contains("ElementIds") 
                    && (rr.Attributes["ElementIds"] as List<long>)?.Any() == true)
                {
                    return true;
                }
                return false;
            }

            public void onactivate(IUserObject load, ISimProperty prop)
            {
                // Options are cleared before the checks, so a selected spotweld without element
                // ids leaves the list empty instead of showing stale ids.
                prop.ClearOptions();

                // test for MeshIndepended
                var propSpotweld = load.Properties.GetByName("Spotweld");
                var rr = propSpotweld.Value as IUserLoad;
                if (rr != null && rr.Attributes.Contains("ElementIds"))
                {
                    var ids = rr.Attributes["ElementIds"] as List<long>;
                    if (ids != null && ids.Any())
                    {
                        foreach (var id in ids)
                        {
                            // Each element id becomes one option; for example, ElementIds {101,
                            // 102} gives the options "101" and "102".
                            prop.AddOption(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
        }
    }
}
