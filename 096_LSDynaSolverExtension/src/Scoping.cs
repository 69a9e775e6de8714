/*
 * Validates the geometry scoping of LS-DYNA user loads and refreshes dependent properties when a
 * new scoping is applied. The IsValid validators take a load, one of its properties and the
 * Mechanical extension API. They resolve the selected ids to bodies, vertices, mesh nodes or mesh
 * regions, and test stiffness behavior, reference frame, body type, selection count or membership
 * in tracker objects. Most of them log an error built as message, " :" and the load caption before
 * returning false. Several single-target checks reuse a multi-body check and then add a count
 * test. The OnApply handlers clear and reset the Body property, or re-run a controller's hide and
 * show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MechanicalTools;
using Melmedex.ACT.Math;
using Melmedex.ACT.Common;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Automation.Mechanical;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Class contains scoping validation functions
    /// </summary>
    static public class Scoping
    {
        /// <summary>
        /// Validators that return true when a load's scoping is acceptable. They share no state:
        /// each call reads the load's properties and analysis afresh, often through a new
        /// SimulationDataAccess and WBLSDynaModel.GetComponentIds.
        /// </summary>
        static public class IsValid
        {
            #region LS Dyna Scoping
            /// <summary>
            /// True only when the load has at least one selected id, every id resolves to a
            /// geometry body, and every such body's idealization has Rigid stiffness behavior.
            /// </summary>
            static public bool IsOnRigidBodies(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {
                WBLSDynaModel.SelectionType selectionType;
                int [] bodys = WBLSDynaModel.GetComponentIds(loadObj, out selectionType);
                bool isOnRigidBodies = true;
                // An empty scoping fails here without logging, so the error message below is
                // written only for a scoping that is present but wrong.
                if(!(bodys.Any()))
                {
                    return false;
                }
                // The data access object is bound to the load's own analysis, so stiffness is read
                // from that analysis's model idealization of each body.
                SimulationDataAccess mechanicalDataAccess = new SimulationDataAccess(main, (Melmedex.ACT.Interfaces.Analysis.IAnalysis)(loadObj.Analysis));
                foreach(int bodyId in bodys)
                {
                    Melmedex.ACT.Interfaces.Geometry.IGeoBody geoBody = main.DataModel.GeoData.GeoEntityById(bodyId) as Melmedex.ACT.Interfaces.Geometry.IGeoBody;
                    if(geoBody != null)
                    {
                        var stiffnessBehavior = mechanicalDataAccess.ModelIdealizationByBody(geoBody).StiffnessBehavior;
                            // A non-rigid body does not stop the loop; the flag stays false for
                            // the remaining ids, so the result is the AND over all bodies.
                            isOnRigidBodies = isOnRigidBodies && (stiffnessBehavior == StiffnessTypeEnum.Rigid);
                    }
                    else
                    {
                        // Any id that is not a body, such as a face or an edge, fails the whole
                        // check at once, so later ids are not examined.
                        isOnRigidBodies = false;
                        break;
                    }
                }

                // Logging happens only when main.Application is a MechanicalApplication. Otherwise
                // the failure is returned silently.
                if(!isOnRigidBodies) { string msg = LSDynaSolverExtension.ID_Error_Boundary_OnNonRigidBodies + " :" + loadObj.Caption; Melmedex.ACT.Mechanical.MechanicalApplication application = main.Application as Melmedex.ACT.Mechanical.MechanicalApplication; if (application != null) { application.LogError(msg); } }
                return isOnRigidBodies;
            }

            /// <summary>
            /// Single-body variant of IsOnRigidBodies: the scoping must hold exactly one id and
            /// that body must be rigid. As a side effect, it copies the body's name into the load's
            /// Body property.
            /// </summary>
            static public bool IsOnRigidBody(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {
                WBLSDynaModel.SelectionType selectionType;
                // The ids are fetched again here because IsOnRigidBodies does not return its
                // count. Example: two rigid bodies make IsOnRigidBodies true but Count() is 2, so
                // the result is false.
                int[] bodys = WBLSDynaModel.GetComponentIds((Melmedex.ACT.Interfaces.UserObject.IUserLoad)loadObj, out selectionType);
                bool isOnRigidBody = IsOnRigidBodies(loadObj, loadProperty, main) && bodys.Count() == 1;
                // The Body property is filled for any single selected body, even one that is not
                // rigid and so fails the check. A multi-body scoping leaves the property
                // unchanged.
                if (bodys.Any() && bodys.Count() == 1)
                {
                    Melmedex.ACT.Interfaces.Geometry.IGeoBody geoBody = main.DataModel.GeoData.GeoEntityById(bodys[0]) as Melmedex.ACT.Interfaces.Geometry.IGeoBody;
                    if (geoBody != null)
                    {
                        ISimProperty body = loadObj.Properties.GetByName("Body");
                        if (body != null)
                        {
                            body.ValueString = geoBody.Name;
                        }
                    }
                }

                // When the scoping is non-empty but not all rigid, IsOnRigidBodies has already
                // logged its own error, so two messages appear for the same load.
                if (!isOnRigidBody) { string msg = LSDynaSolverExtension.ID_Error_Boundary_NotOnSingleRigidBody + " :" + loadObj.Caption; Melmedex.ACT.Mechanical.MechanicalApplication application = main.Application as Melmedex.ACT.Mechanical.MechanicalApplication; if (application != null) { application.LogError(msg); } }
                return isOnRigidBody;
            }

            /// <summary>
            /// Flexible counterpart of IsOnRigidBodies. The shared helper does the per-body test
            /// and logs the non-flexible error text.
            /// </summary>
            static public bool IsOnFlexibleBodies(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {
                bool isOnFlexibleBodies = IsOnConsistentStiffnessBodies(loadObj, loadProperty, main, StiffnessTypeEnum.Flexible, LSDynaSolverExtension.ID_Error_Boundary_OnNonFlexibleBodies);

                return isOnFlexibleBodies;
            }

            /// <summary>
            /// Generic stiffness check: every selected id must be a body whose stiffness behavior
            /// equals stiffnessTypeEnum. On failure, messag is logged with the load caption. An
            /// empty scoping returns false without logging.
            /// </summary>
            static internal bool IsOnConsistentStiffnessBodies(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main, StiffnessTypeEnum stiffnessTypeEnum, string messag)
            {
                WBLSDynaModel.SelectionType selectionType;
                int [] bodys = WBLSDynaModel.GetComponentIds(loadObj, out selectionType);
                bool isConsistent = true;
                if(!(bodys.Any()))
                {
                    return false;
                }
                SimulationDataAccess mechanicalDataAccess = new SimulationDataAccess(main, (Melmedex.ACT.Interfaces.Analysis.IAnalysis)(((IMechanicalUserObject)loadObj).Analysis));
                foreach(int bodyId in bodys)
                {
                    // Bodies are resolved through the load's own analysis GeoData here, whereas
                    // IsOnRigidBodies resolves them through main.DataModel.GeoData.
                    Melmedex.ACT.Interfaces.Geometry.IGeoBody geoBody = ((IMechanicalUserObject)loadObj).Analysis.GeoData.GeoEntityById(bodyId) as Melmedex.ACT.Interfaces.Geometry.IGeoBody;
                    if(geoBody != null)
                    {
                        var stiffnessBehavior = mechanicalDataAccess.ModelIdealizationByBody(geoBody).StiffnessBehavior;
                        
                        // The flag can only go from true to false, so one mismatching body decides
                        // the result even when it comes early in the list.
                        isConsistent = isConsistent && (stiffnessBehavior == stiffnessTypeEnum);
                    }
                    else
                    {
                        isConsistent = false;
                        break;
                    }
                }

                if(!isConsistent) { string msg = messag + " :" + loadObj.Caption; Melmedex.ACT.Mechanical.MechanicalApplication application = main.Application as Melmedex.ACT.Mechanical.MechanicalApplication; if (application != null) { application.LogError(msg); } }
                return isConsistent;
            }

            /// <summary>
            /// True when the scoping is exactly one flexible body. Unlike IsOnRigidBody, it never
            /// writes the Body property.
            /// </summary>
            static public bool IsOnFlexibleBody(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {
                WBLSDynaModel.SelectionType selectionType;
                int[] bodys = WBLSDynaModel.GetComponentIds((Melmedex.ACT.Interfaces.UserObject.IUserLoad)loadObj, out selectionType);
                // Example: one flexible body passes, but three flexible bodies give a count of 3
                // and fail. A non-flexible body fails inside IsOnFlexibleBodies, which logs first.
                bool isOnFlexibleBody = IsOnFlexibleBodies(loadObj, loadProperty, main) && bodys.Count() == 1;

                if (!isOnFlexibleBody) { string msg = LSDynaSolverExtension.ID_Error_Boundary_NotOnSingleFlexibleBody + " :" + loadObj.Caption; Melmedex.ACT.Mechanical.MechanicalApplication application = main.Application as Melmedex.ACT.Mechanical.MechanicalApplication; if (application != null) { application.LogError(msg); } }
                return isOnFlexibleBody;
            }

            /// <summary>
            /// Checks a nodal output request: its Geometry must resolve to exactly one node, and
            /// that node must also be covered by a Result Tracker in this analysis or in a linked
            /// LS-DYNA analysis.
            /// </summary>
            static public bool IsValidNodout(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad load, ISimProperty property, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {
                ISimProperty geometry = load.Properties.GetByName("Geometry");
                Melmedex.ACT.Interfaces.Common.ISelectionInfo selectionInfo = geometry.Value as Melmedex.ACT.Interfaces.Common.ISelectionInfo;
                List<int> geometryNodeIds = new List<int>();

                if (selectionInfo != null)
                {
                    // NodalOutput.GetNodesIds turns the selection into node ids. If the selection
                    // resolves to zero nodes or to more than one, the method fails at once without
                    // logging.
                    geometryNodeIds = ((NodalOutput.GetNodesIds(load, selectionInfo)).ToList());
                    bool valid = (geometryNodeIds.Count == 1);
                    if (!valid)
                    {
                        return false;
                    }
                }

                List<int> trackerNodeIds = new List<int>();
                // Node ids are gathered from every load object named Result Tracker in the current
                // analysis. Trackers whose Geometry is not a selection are skipped.
                List<IUserLoad> otherTrackers = (((IMechanicalUserObject)load).Analysis.LoadObjects.ToList()).FindAll(o => o.Name == "Result Tracker");
                if (otherTrackers.Any())
                {
                    foreach (IUserLoad tracker in otherTrackers)
                    {
                        ISelectionInfo edgeSelectionInfo = tracker.Properties.GetByName("Geometry").Value as ISelectionInfo;
                        if (edgeSelectionInfo != null)
                        {
                            IEnumerable<int> nodeIds = NodalOutput.GetNodesIds(tracker, edgeSelectionInfo);
                            trackerNodeIds.AddRange(nodeIds);
                        }
                    }
                }

                //Check restart for tracker
                SimulationDataAccess templateDataAccess = new SimulationDataAccess(main, (Melmedex.ACT.Interfaces.Analysis.IAnalysis)(((IMechanicalUserObject)load).Analysis));

                // Linked analyses are searched too, so a node tracked in a related analysis also
                // counts as tracked.
                List<IAnalysis> linkedAnalysis = templateDataAccess.GetLinkedAnalysisList();
                foreach (IAnalysis analysis in linkedAnalysis)
                {
                    // Only linked analyses whose solver name is one of these two LS-DYNA strings
                    // are searched; trackers in analyses using other solvers are ignored.
                    if (analysis.SolverName == "LSDYNA@LSDYNA" || analysis.SolverName == "RestartLSDYNA@LSDYNA")
                    {
                        List<IUserLoad> otherTrackers2 = (analysis.LoadObjects.ToList()).FindAll(o => o.Name == "Result Tracker");
                        if (otherTrackers2.Any())
                        {
                            foreach (IUserLoad tracker in otherTrackers2)
                            {
                                ISelectionInfo edgeSelectionInfo = tracker.Properties.GetByName("Geometry").Value as ISelectionInfo;
                                if (edgeSelectionInfo != null)
                                {
                                    IEnumerable<int> nodeIds = NodalOutput.GetNodesIds(tracker, edgeSelectionInfo);
                                    trackerNodeIds.AddRange(nodeIds);
                                }
                            }
                        }
                    }
                }

                //The selected node must belong to a result tracker
                if (geometryNodeIds.Any())
                {
                    // Example: selected node 42 with tracker nodes {10, 42, 57} passes. Selected
                    // node 43 fails and the tracker error is written.
                    if (trackerNodeIds.Contains(geometryNodeIds.First()))
                    {
                        return true;
                    }
                    string valid = LSDynaSolverExtension.ID_InvalidNodoutNodeNotInTracker;
                    // The error goes through WBLSDynaModel.WriteMechanicalErrorMessage against the
                    // load's analysis, not through MechanicalApplication.LogError as in the body
                    // checks.
                    WBLSDynaModel.WriteMechanicalErrorMessage(valid, ((IMechanicalUserObject)load).Analysis);
                }
                // Also reached when the Geometry value is not a selection: the node list stays
                // empty, so the method returns false with no message.
                return false;
            }

            /// <summary>
            /// True only when the Geometry property holds a selection with exactly one id. A
            /// missing selection or any other count fails, and nothing is logged.
            /// </summary>
            static public bool IsValidMatsum(Melmedex.ACT.Interfaces.UserObject.IUserLoad load, ISimProperty property)
            {
                ISimProperty geometry = load.Properties.GetByName("Geometry");
                Melmedex.ACT.Interfaces.Common.ISelectionInfo selectionInfo = geometry.Value as Melmedex.ACT.Interfaces.Common.ISelectionInfo;
                if (selectionInfo != null)
                {
                    if (selectionInfo.Ids.Count != 1)
                    {
                        return false;
                    }
                }
                return selectionInfo != null;
            }

            /// <summary>
            /// Checks a reaction-force output. Only the Body Interaction location method is
            /// constrained; any other method value passes without further checks.
            /// </summary>
            static public bool IsValidRcForc(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad load, ISimProperty property)
            {
                if (load.Properties.GetByName("Location Method").ValueString == "Body Interaction")
                {
                    // With Body Interaction, the Geometry must be a selection of exactly one id,
                    // and that id must belong to a body contact tracker in the load's analysis.
                    ISimProperty geometry = load.Properties.GetByName("Geometry");
                    Melmedex.ACT.Interfaces.Common.ISelectionInfo selectionInfo = geometry.Value as Melmedex.ACT.Interfaces.Common.ISelectionInfo;
                    if (selectionInfo != null)
                    {
                        if (selectionInfo.Ids.Count != 1)
                        {
                            // A selection of zero or several ids fails here without a message.
                            // Only the tracker-membership failure below is reported.
                            return false;
                        }
                        // Body Id should be in a body contact tracker
                        bool valid = WBLSDynaModel.BodyBelongsToBodyContactTracker(selectionInfo.Ids[0], ((IMechanicalUserObject)load).Analysis);
                        if (!valid)
                        {
                            string msg = LSDynaSolverExtension.ID_InvalidRcforcBodyNotInTracker;
                            WBLSDynaModel.WriteMechanicalErrorMessage(msg, ((IMechanicalUserObject)load).Analysis);
                        }
                        return valid;
                    }
                    else
                    {
                        return false;
                    }
                }
                // Reached for every location method other than Body Interaction.
                return true;
            }

            #endregion //LS Dyna Scoping

            /// <summary>
            /// Whether object is on Rigid Body
            /// </summary>
            /// <param name="loadObj">Load Object</param>
            /// <param name="geometry">Geometry Property</param>
            /// <param name="main">Extension API</param>
            /// <returns> Booolean</returns>
            static public bool IsOnRigidBody2(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty geometry, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {
                // Starts as false and becomes true only when every condition below holds. Any
                // missing or mismatched value falls through to the logged failure, including a
                // Geometry value that is not a selection.
                bool isOnRigidBody = false;

                ISelectionInfo selInf = geometry.Value as ISelectionInfo;
                
                if (selInf != null)
                {
                    IList<int> ids = selInf.Ids;
                    
                    if (ids != null)
                    {
                        // The Any() test is already implied by Count == 1, so this passes only for
                        // single-id selections.
                        if (ids.Any() && ids.Count == 1)
                        {
                            SimulationDataAccess mechanicalDataAccess = new SimulationDataAccess(main, (Melmedex.ACT.Interfaces.Analysis.IAnalysis)(loadObj.Analysis));
                            // Only a geometry-entity selection can pass. A mesh-node selection of
                            // one id fails even when that node lies on a rigid body.
                            if (selInf.SelectionType == Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.GeometryEntities)
                            {
                                Melmedex.ACT.Interfaces.Geometry.IGeoBody geoBody = main.DataModel.GeoData.GeoEntityById(ids.First()) as Melmedex.ACT.Interfaces.Geometry.IGeoBody;
                                // The entity must be a body, and the body's idealization in the
                                // load's analysis must have Rigid stiffness.
                                if (geoBody != null && mechanicalDataAccess.ModelIdealizationByBody(geoBody).StiffnessBehavior == StiffnessTypeEnum.Rigid)
                                {
                                    isOnRigidBody = true;
                                }
                            }
                        }
                    }
                }

                if(!isOnRigidBody) { string msg = LSDynaSolverExtension.ID_Error_Boundary_NotOnSingleRigidBody + " :" + loadObj.Caption; Melmedex.ACT.Mechanical.MechanicalApplication application = main.Application as Melmedex.ACT.Mechanical.MechanicalApplication; if (application != null) { application.LogError(msg); } }
                return isOnRigidBody;
            }

            /// <summary>
            /// Whether object is on a single Rigid Body
            /// </summary>
            /// <param name="loadObj">Load Object</param>
            /// <param name="prop">Load Property</param>
            /// <param name="main">Extension API</param>
            /// <returns> Booolean</returns>
            static public bool IsOnSingleRigidBody(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimPropertyGroup prop, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {
                // Reads the selection from the property group itself rather than from
                // GetComponentIds. A value that is not a selection, or an empty selection, returns
                // false without logging.
                ISelectionInfo selInf = prop.Value as ISelectionInfo;

                if (selInf != null)
                {
                    IList<int> ids = selInf.Ids;
                    if (!(ids.Any()))
                    {
                        return false;
                    }
                    // With a non-empty list, this starts true only for a single id. Two or more
                    // ids fail at once and are logged below.
                    bool IsOnRigid = ids.Count() <= 1;
                    SimulationDataAccess mechanicalDataAccess = new SimulationDataAccess(main, (Melmedex.ACT.Interfaces.Analysis.IAnalysis)(loadObj.Analysis));
                    if (ids.Count() == 1)
                    {
                        // The selection type is not checked, so the single id is treated as a
                        // geometry entity id. If it does not resolve to a body, the check fails.
                        Melmedex.ACT.Interfaces.Geometry.IGeoBody geoBody = main.DataModel.GeoData.GeoEntityById(ids.First()) as Melmedex.ACT.Interfaces.Geometry.IGeoBody;
                        if(geoBody != null)
                        {
                            var stiffnessBehavior = mechanicalDataAccess.ModelIdealizationByBody(geoBody).StiffnessBehavior;
                            IsOnRigid = stiffnessBehavior == StiffnessTypeEnum.Rigid;
                        }
                        else
                        {
                            IsOnRigid = false;
                        }
                    }

                    // The failure message is the same single-rigid-body text used by IsOnRigidBody
                    // and IsOnRigidBody2.
                    if(!IsOnRigid) { string msg = LSDynaSolverExtension.ID_Error_Boundary_NotOnSingleRigidBody + " :" + loadObj.Caption; Melmedex.ACT.Mechanical.MechanicalApplication application = main.Application as Melmedex.ACT.Mechanical.MechanicalApplication; if (application != null) { application.LogError(msg); } }
                    return IsOnRigid;
                }
                return false;
            }

            /// <summary>
            /// whether the Additional Nodes are valid
            /// 
            /// </summary>
            /// <param name="entity">Rigid Body Additional Nodes</param>
            /// <param name="property">property</param>
            /// <param name="extApi">Api</param>
            /// <returns></returns>
            static public bool IsValidAdditionalNodes(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad entity, ISimProperty property, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI extApi)
            {
                // Fails when any node of the rigid body's Geometry is also listed among its
                // additional Nodes, so each node appears in only one of the two sets.
                HashSet<int> geomNodes = new HashSet<int>();
                HashSet<int> nodeSetNodes = new HashSet<int>();

                ISimPropertyGroup inv = entity.Properties.GetByName("Nodes") as ISimPropertyGroup ;
                ISimProperty geom = entity.Properties.GetByName("Geometry");
                // If the load lacks either the Nodes group or the Geometry property, the check is
                // skipped and the method returns true.
                if (inv != null && geom !=null)
                {
                    //Get Nodes
                    ISimProperty geometryNode = inv.Properties.GetByName("Geometry");
                    ISelectionInfo geometryNodeSelectionInfo = geometryNode.Value as ISelectionInfo;

                    ISelectionInfo geometrySelectionInfo = geom.Value as ISelectionInfo;
                    // A missing or empty selection in either property fails here with no message.
                    if (geometryNodeSelectionInfo == null)
                    {
                        return false;
                    }
                    if (geometrySelectionInfo == null)
                    {
                        return false;
                    }
                    if (!(geometryNodeSelectionInfo.Ids.Any()))
                    {
                        return false;
                    }
                    if (!(geometrySelectionInfo.Ids.Any()))
                    {
                        return false;
                    }
                    // Geometry-entity ids are expanded to node ids through the mesh region of the
                    // same id in the mesh named Global. Mesh-node ids are used as they are.
                    if (geometryNodeSelectionInfo.SelectionType == Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.GeometryEntities)
                    {

                        foreach(var id in geometryNodeSelectionInfo.Ids)
                        {
                            geomNodes.UnionWith(extApi.DataModel.MeshDataByName("Global").MeshRegionById(id).NodeIds);
                        }
                        
                    }
                    else if (geometryNodeSelectionInfo.SelectionType == Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.MeshNodes)
                    {
                        geomNodes.UnionWith(geometryNodeSelectionInfo.Ids);
                    }


                    //Get Nodes of body
                    if (geometrySelectionInfo.SelectionType == Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.GeometryEntities)
                    {
                        foreach (var id in geometrySelectionInfo.Ids)
                        {
                            nodeSetNodes.UnionWith(extApi.DataModel.MeshDataByName("Global").MeshRegionById(id).NodeIds);
                        }
                        
                    }
                    else if (geometrySelectionInfo.SelectionType == Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.MeshNodes)
                    {
                        nodeSetNodes.UnionWith(geometrySelectionInfo.Ids);
                    }

                    // Example: body nodes {1, 2, 3} and additional nodes {3, 7} overlap in {3}, so
                    // an error is logged and false is returned. Additional nodes {7, 8} give no
                    // overlap and pass.
                    var intersect = nodeSetNodes.Intersect(geomNodes);
                    if (intersect.Any())
                    {

                        // This message is a literal string rather than one of the extension's
                        // message constants.
                        string msg = "Rigid body  already contains extra nodes defined in the nodes section of it :" + entity.Caption;
                        Melmedex.ACT.Mechanical.MechanicalApplication application = extApi.Application as Melmedex.ACT.Mechanical.MechanicalApplication;
                        if (application != null)
                        {
                            application.LogError(msg);
                        }
                        return false;
                        
                    }

                }
                return true;
            }

            /// <summary>
            /// Whether object is on Eulerian Body or Multi-material formulation body
            /// </summary>
            /// <param name="loadObj">Load Object</param>
            /// <param name="loadProperty">Load Property</param>
            /// <param name="main">Extension API</param>
            /// <returns> Booolean</returns>
            static public bool IsOnEulerBodies(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {
                // Passes when either all selected bodies use an Eulerian reference frame, or all
                // of them are covered by unsuppressed Section objects with the multi-material ALE
                // formulation and ALE set to Yes.
                WBLSDynaModel.SelectionType selectionType;
                // The ids come from loadProperty rather than from the load object, so the property
                // being validated defines the bodies.
                int [] bodys = WBLSDynaModel.GetComponentIds(loadProperty, out selectionType);
                bool isOnConsistnet = true;
                bool isOnBodyWithMsMarkedAsEuler = true;
                if(!(bodys.Any()))
                {
                    return false;
                }
                SimulationDataAccess mechanicalDataAccess = new SimulationDataAccess(main, (Melmedex.ACT.Interfaces.Analysis.IAnalysis)(loadObj.Analysis));

                foreach(int bodyId in bodys)
                {
                    Melmedex.ACT.Interfaces.Geometry.IGeoBody geoBody = main.DataModel.GeoData.GeoEntityById(bodyId) as Melmedex.ACT.Interfaces.Geometry.IGeoBody;
                    if(geoBody != null)
                    {
                        var frame = mechanicalDataAccess.ModelIdealizationByBody(geoBody).ReferenceFrame;
                            // Only a per-body frame test; a non-body id ends the loop below.
                            // Either failure can still be rescued by the Section test that
                            // follows.
                            isOnConsistnet = isOnConsistnet && (frame == ReferenceFrameEnum.Eulerian);
                    }
                    else
                    {
                        isOnConsistnet = false;
                        break;
                    }
                }

                if (loadObj.Analysis != null)
                {
                    IAnalysis analysis = loadObj.Analysis;
                    // Only user objects named Section that are not suppressed are considered, so a
                    // suppressed section cannot mark a body as multi-material.
                    List<IUserObject> userObjects = analysis.UserObjects.ToList().FindAll(o => o.Name == "Section" && !(o as IMechanicalUserLoad).Suppressed);
                    HashSet<int> multiMaterialBodyIds = new HashSet<int>();
                    if (userObjects.Any())
                    {
                        foreach (IUserObject userObject in userObjects)
                        {
                            // A section counts only when both conditions hold: its Formulation
                            // equals the description of the multi-material ALE constant, and ALE
                            // equals the Yes value.
                            if ((userObject.Properties.GetByName("Formulation").ValueString == global::LSDynaSolverExtension.Constants.FormulationExtension.GetDescription(global::LSDynaSolverExtension.Constants.SolidAlelsDynaFormulation.SolidALeMultimaterial))
                                && userObject.Properties.GetByName("ALE").ValueString == LSDynaSolverExtension.ID_YesPropertyValue)
                            {
                                if (userObject.Properties.GetByName("Geometry").Value is ISelectionInfo geometry)
                                {
                                    multiMaterialBodyIds.UnionWith(geometry.Ids);
                                }
                            }
                        }
                        foreach (int id in bodys)
                        {
                            // Every selected body must be covered; one uncovered id clears the
                            // flag and stops the loop.
                            if (!multiMaterialBodyIds.Contains(id))
                            {
                                isOnBodyWithMsMarkedAsEuler = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With no active sections, or with no analysis (below), the Section route
                        // cannot pass, so only the Eulerian frame test decides.
                        isOnBodyWithMsMarkedAsEuler = false;
                    }
                }
                else
                {
                    isOnBodyWithMsMarkedAsEuler = false;
                }

                // OR of the two routes. Example: bodies {5, 6} where body 6 is Lagrangian fail the
                // frame test, but a multi-material ALE section covering {5, 6} still makes this
                // true.
                isOnConsistnet = isOnConsistnet ? true : isOnBodyWithMsMarkedAsEuler;

                if(!isOnConsistnet) { string msg = LSDynaSolverExtension.ID_Error_Boundary_OnNonEulerianBodies + " :" + loadObj.Caption; Melmedex.ACT.Mechanical.MechanicalApplication application = main.Application as Melmedex.ACT.Mechanical.MechanicalApplication; if (application != null) { application.LogError(msg); } }
                return isOnConsistnet;
            }
            

            /// <summary>
            /// Whether object object is on lagrangian bodies
            /// </summary>
            /// <param name="loadObj">Load Object</param>
            /// <param name="loadProperty">Load Property</param>
            /// <param name="main">Extension API</param>
            /// <returns> Booolean</returns>
            static public bool IsOnLagrangeBodies(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {
                // Passes only when every selected body has a Lagrangian reference frame and none
                // of them is covered by an unsuppressed Section with ALE set to Yes. Here the two
                // tests are combined with AND.
                WBLSDynaModel.SelectionType selectionType;
                int[] bodys = WBLSDynaModel.GetComponentIds(loadProperty, out selectionType);
                bool isOnConsist = true;
                bool isOnBodyWithMsMarkedAsLagrange = true;
                if (!(bodys.Any()))
                {
                    return false;
                }
                SimulationDataAccess mechanicalDataAccess = new SimulationDataAccess(main, (Melmedex.ACT.Interfaces.Analysis.IAnalysis)(loadObj.Analysis));

                foreach (int bodyId in bodys)
                {
                    Melmedex.ACT.Interfaces.Geometry.IGeoBody geoBody = main.DataModel.GeoData.GeoEntityById(bodyId) as Melmedex.ACT.Interfaces.Geometry.IGeoBody;
                    if (geoBody != null)
                    {
                        var frame = mechanicalDataAccess.ModelIdealizationByBody(geoBody).ReferenceFrame;
                        isOnConsist = isOnConsist && (frame == ReferenceFrameEnum.Lagrangian);
                    }
                    else
                    {
                        isOnConsist = false;
                        break;
                    }
                }

                if (loadObj.Analysis != null)
                {
                    IAnalysis analysis = loadObj.Analysis;
                    List<IUserObject> userObjects = analysis.UserObjects.ToList().FindAll(o => o.Name == "Section" && !(o as IMechanicalUserLoad).Suppressed);
                    HashSet<int> aleBodyIds = new HashSet<int>();
                    if (userObjects.Any())
                    {
                        foreach (IUserObject userObject in userObjects)
                        {
                            // Any ALE section is collected here, whatever its formulation, unlike
                            // the multi-material-only filter in IsOnEulerBodies.
                            if (userObject.Properties.GetByName("ALE").ValueString == LSDynaSolverExtension.ID_YesPropertyValue)
                            {
                                if (userObject.Properties.GetByName("Geometry").Value is ISelectionInfo geometry)
                                {
                                    aleBodyIds.UnionWith(geometry.Ids);
                                }
                            }
                        }
                        // Example: Lagrangian bodies {5, 6} with an ALE section on {6, 9} fail
                        // because body 6 overlaps. With no active sections at all, the flag stays
                        // true.
                        if (bodys.Any(aleBodyIds.Contains))
                        {
                            isOnBodyWithMsMarkedAsLagrange = false;
                        }
                    }
                }
                else
                {
                    // A load without an analysis always fails this check.
                    isOnBodyWithMsMarkedAsLagrange = false;
                }

                // AND of the frame test and the section test: the section result is used only when
                // the frame test has passed.
                isOnConsist = !isOnConsist ? false : isOnBodyWithMsMarkedAsLagrange;

                if(!isOnConsist) { string msg = LSDynaSolverExtension.ID_Error_Boundary_OnLagrangianBodies+ " :" + loadObj.Caption; Melmedex.ACT.Mechanical.MechanicalApplication application = main.Application as Melmedex.ACT.Mechanical.MechanicalApplication; if (application != null) { application.LogError(msg); } }
                return isOnConsist;
            }


            /// <summary>
            /// Whether object object is on Shell bodies
            /// </summary>
            /// <param name="loadObj">Load Object</param>
            /// <param name="loadProperty">Load Property</param>
            /// <param name="main">Extension API</param>
            /// <returns> Booolean</returns>
            static public bool IsOnShellBodies(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {
                // Uses only the geometric body type, not any idealization, so no data access
                // object is created. Every id must be a sheet body.
                WBLSDynaModel.SelectionType selectionType;
                int [] bodys = WBLSDynaModel.GetComponentIds(loadProperty, out selectionType);
                bool isOnConsist = true;
                if(!(bodys.Any()))
                {
                    return false;
                }

                // A non-body id fails the whole check and ends the loop; a body of another type
                // only clears the flag.
                foreach(int bodyId in bodys)
                {
                    Melmedex.ACT.Interfaces.Geometry.IGeoBody geoBody = main.DataModel.GeoData.GeoEntityById(bodyId) as Melmedex.ACT.Interfaces.Geometry.IGeoBody;
                    if(geoBody != null)
                    {
                        var bodyType = geoBody.BodyType;
                            isOnConsist = isOnConsist && (bodyType == GeoBodyTypeEnum.GeoBodySheet);
                    }
                    else
                    {
                        isOnConsist = false;
                        break;
                    }
                }

                if(!isOnConsist) { string msg = LSDynaSolverExtension.ID_Error_Boundary_OnShellBodies + " :" + loadObj.Caption; Melmedex.ACT.Mechanical.MechanicalApplication application = main.Application as Melmedex.ACT.Mechanical.MechanicalApplication; if (application != null) { application.LogError(msg); } }
                return isOnConsist;
            }


            /// <summary>
            /// Whether object object is on Beam bodies
            /// </summary>
            /// <param name="loadObj">Load Object</param>
            /// <param name="loadProperty">Load Property</param>
            /// <param name="main">Extension API</param>
            /// <returns> Booolean</returns>
            static public bool IsOnBeamBodies(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {
                // Same pattern as IsOnShellBodies, but every selected body must be a wire (line)
                // body.
                WBLSDynaModel.SelectionType selectionType;
                int [] bodys = WBLSDynaModel.GetComponentIds(loadProperty, out selectionType);
                bool isOnConsist = true;
                if(!(bodys.Any()))
                {
                    return false;
                }

                foreach(int bodyId in bodys)
                {
                    Melmedex.ACT.Interfaces.Geometry.IGeoBody geoBody = main.DataModel.GeoData.GeoEntityById(bodyId) as Melmedex.ACT.Interfaces.Geometry.IGeoBody;
                    if(geoBody != null)
                    {
                        var bodyType = geoBody.BodyType;
                            isOnConsist = isOnConsist && (bodyType == GeoBodyTypeEnum.GeoBodyWire);
                    }
                    else
                    {
                        isOnConsist = false;
                        break;
                    }
                }

                // This error text is a literal string rather than one of the extension's message
                // constants.
                if(!isOnConsist) { string msg = "This field can only be used with Line Bodies :" + loadObj.Caption; Melmedex.ACT.Mechanical.MechanicalApplication application = main.Application as Melmedex.ACT.Mechanical.MechanicalApplication; if (application != null) { application.LogError(msg); } }
                return isOnConsist;
            }

            /// <summary>
            /// Whether object is only on single Node
            /// </summary>
            /// <param name="loadObj">Load Object</param>
            /// <param name="prop">Load Property</param>
            /// <param name="main">Extension API</param>
            /// <returns> Booolean</returns>
            static public bool IsOnSingleNode(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimPropertyGroup prop, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main)
            {

                // A value that is not a selection, or an empty selection, returns false without
                // logging; only non-empty scopings are reported.
                ISelectionInfo selInf = prop.Value as ISelectionInfo;

                if (selInf != null)
                {
                    IList<int> ids = selInf.Ids;
                    if (!(ids.Any()))
                    {
                        return false;
                    }
                    // For a non-empty list this is true only for one id. Two or more ids fail at
                    // once.
                    bool onNode = ids.Count() <= 1;


                    if (ids.Count() == 1)
                    {
                        // A single mesh node passes directly. A single geometry entity passes only
                        // if it is a vertex, so a selected face or body fails.
                        if (selInf.SelectionType == Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.MeshNodes)
                        {
                            onNode = true;
                        }
                        else if (selInf.SelectionType == Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.GeometryEntities)
                        {
                            onNode = (main.DataModel.GeoData.GeoEntityById(ids.First()) as Melmedex.ACT.Interfaces.Geometry.IGeoVertex) != null;                            
                        }
                        else
                        {
                            // Any other selection type fails even with exactly one id.
                            onNode = false;
                        }
                    }

                    if(!onNode) { string msg = LSDynaSolverExtension.ID_Error_Boundary_NotOnSingleNode + " :" + loadObj.Caption; Melmedex.ACT.Mechanical.MechanicalApplication application = main.Application as Melmedex.ACT.Mechanical.MechanicalApplication; if (application != null) { application.LogError(msg); } }
                    return onNode;
                }
                return false;
            }
        } // END class IsValid

        /// <summary>
        /// On Apply scoping kind of event to set values to properties before applying changes
        /// </summary>
        static public class OnApply
        {
            /// <summary>
            /// On property Geometry changed on applied to reset Body Name
            /// </summary>
            /// <param name="loadObj">Load Object</param>
            /// <param name="loadProperty">Load Property </param>
            static public void SetBodyName(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty)
            {
                // The Body property is cleared first, so if the new scoping has no ids or its
                // first id is not a body, no stale name from an earlier scoping remains.
                loadObj.Properties.GetByName("Body").ValueString = "";
                WBLSDynaModel.SelectionType selectionType;
                int[] bodys = WBLSDynaModel.GetComponentIds(loadObj, out selectionType);
                if (bodys.Any())
                {
                    // Only the first id is used, resolved through the load's analysis; with
                    // several bodies selected, the Body property shows only the first one's name.
                    Melmedex.ACT.Interfaces.Geometry.IGeoBody geoBody = loadObj.Analysis.GeoData.GeoEntityById(bodys[0]) as Melmedex.ACT.Interfaces.Geometry.IGeoBody;
                    if (geoBody != null)
                    {
                        loadObj.Properties.GetByName("Body").ValueString = geoBody.Name;
                    }

                }
            }

            /// <summary>
            /// On property Geometry changed on applied to set shared geometry of Additional Nodes visible
            /// </summary>
            /// <param name="loadObj">Load Object</param>
            /// <param name="loadProperty">Load Property </param>
            static public void ShowAdditionalNodes(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI extAPI)
            {
                // The load's controller is cast to RigidAddController; with any other controller
                // type, nothing happens.
                RigidAddController controller = loadObj.Controller as RigidAddController;
                if (controller != null)
                {
                    // The controller's hide runs before its show, so the display is rebuilt for
                    // the newly applied scoping rather than shown on top of the old one.
                    controller.onhide(loadObj);
                    controller.onshow(loadObj);
                }

            }

            /// <summary>
            /// On property Geometry changed on applied to set shared geometry of Slave visible
            /// </summary>
            /// <param name="loadObj">Load Object</param>
            /// <param name="loadProperty">Load Property </param>
            static public void ShowSlaveBody(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad loadObj, ISimProperty loadProperty, Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI extApi)
            {
                // Same hide-then-show refresh as ShowAdditionalNodes, for loads whose controller
                // is a RigidMergeController.
                RigidMergeController controller = loadObj.Controller as RigidMergeController;
                if (controller != null)
                {
                    controller.onhide(loadObj);
                    controller.onshow(loadObj);
                }

            }
        }//OnApply
    } // END class Scoping
}
