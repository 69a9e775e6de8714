/*
 * Manages an Eulerian domain user load for the LSDYNA solver: at most one can be added per model,
 * and it is valid only when its domain type and reference system type agree with whether an
 * unsuppressed "Reference Frame Switch" child load exists. isvalid logs a Mechanical error through
 * WriteMechanicalErrorMessage before returning false. onshow sets the load's default selection to
 * the bodies idealized as the reference frame and, for the point-based reference system types,
 * draws markers at three chosen nodes. The removal for those markers is queued in _markerRemovals,
 * which onhide runs and then empties.
 */
using System.Collections.Generic;
using System.Linq;
using MechanicalTools;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Mechanical;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Controller instance bound to one Eulerian domain object; the graphics callbacks keep state
    /// between onshow and onhide calls on the same instance.
    /// </summary>
    public class EulerDomainController
    {
        #region Private members

        /// <summary>
        /// Entry point for the data model, analyses, mesh and graphics scene used by validation and
        /// drawing.
        /// </summary>
        private IMechanicalExtAPI _extApi;
        private readonly IMechanicalUserObject _entity;
        /// <summary>
        /// Each entry removes the three markers drawn by one onshow call; onshow can add several
        /// before onhide runs them all.
        /// </summary>
        private readonly List<System.Action> _markerRemovals = new List<System.Action>();

        #endregion

        #region Constructor

        public EulerDomainController(IMechanicalExtAPI api, IMechanicalUserObject entity)
        {
            _extApi = api;
            _entity = entity;
        }

        /// <summary>
        /// Walks Extension, then ExtensionAPI, then Application through casts to reach the
        /// application log; if any cast fails, the message is dropped without an error.
        /// </summary>
        protected static void WriteMechanicalErrorMessage(IMechanicalUserObject entity, string msg)
        {
            var extension = entity.Extension as Melmedex.ACT.Core.Extension;
            if (extension != null) 
            {
                var extensionApi = extension.ExtensionAPI as Melmedex.ACT.Mechanical.MechanicalExtensionAPI;
                if (extensionApi != null)
                {
                    var application =
                        extensionApi.Application as
                        Melmedex.ACT.Mechanical.MechanicalApplication;
                    if (application != null) 
                    {
                        application.LogError(msg);
                    }
                }
            }
        }

        #endregion

        #region Me

        /// <summary>
        /// Static form of canadd with the same result, delegating the one-per-model check to
        /// InterfaceController with this load's unique-entity identifier.
        /// </summary>
        public static bool CanAdd(IDataModelObject model, string loadName)
        {
            var ID = LSDynaSolverExtension.ID_EulerianDomainOnce;
            return InterfaceController.CanAddUniqueAtModelLevel(model,loadName, ID);
        }

        /// <summary>
        /// Returns false if the entity breaks the single-instance rule or if the domain type and
        /// reference frame switch child disagree; other entities and other domain types pass.
        /// </summary>
        public bool isvalid(IUserObject entity)
        {
            var ID = LSDynaSolverExtension.ID_EulerianDomainOnce;
            var validEntity = InterfaceController.ContainsOnlyEntity(entity, ID,_extApi);
            if (!validEntity)
                return false;

            // Only a UserLoad can carry child loads; for any other entity the reference frame
            // checks are skipped and the result is true.
            var load = entity as Melmedex.ACT.Core.UserObject.UserLoad;
            if (load != null)
            {
                var children = load.Children.ToList();
                // The first child load named "Reference Frame Switch" that is not suppressed; a
                // suppressed switch counts as absent.
                var referencesysmt =
                    children.FirstOrDefault(
                        o =>
                        {
                            var lo = o as IUserLoad;
                            return lo != null && lo.Name == "Reference Frame Switch" && !lo.Suppressed;
                        });
                var property = entity.Properties.GetByName("Domain Type");
                if (property.ValueString == LSDynaSolverExtension.ID_MultiMaterial)
                {
                    var eulerdmt = property as ISimPropertyGroup;
                    if (eulerdmt != null)
                    {
                        var refsysType = eulerdmt.Properties.GetByName("Reference System Type").ValueString;
                        // Time-switching reference systems need a switch child, while every other
                        // multi-material reference system type must have none.
                        if (refsysType ==
                            LSDynaSolverExtension.ID_Switching_in_time_between_different_reference_system_types)
                        {
                            if (referencesysmt == null)
                            {
                                var output = LSDynaSolverExtension.ID_ReferenceFrameMustBeDefined;
                                WriteMechanicalErrorMessage(entity as IMechanicalUserObject, output);
                                return false;
                            }
                        }
                        else
                        {
                            if (referencesysmt != null)
                            {
                                var output = LSDynaSolverExtension.ID_BadReferenceFrameSwitch;
                                WriteMechanicalErrorMessage(entity as IMechanicalUserObject, output);
                                return false;
                            }
                        }
                    }
                }
                else if (property.ValueString == LSDynaSolverExtension.ID_SingleMaterialAndVoid)
                {
                    if (referencesysmt != null)
                    {
                        var output = LSDynaSolverExtension.ID_SingleMaterialWithMultiMaterial;
                        WriteMechanicalErrorMessage(entity as IMechanicalUserObject, output);
                        return false;
                    }
                }
            }

            return true;

        }

        /// <summary>
        /// Instance form called by the framework; same single-instance rule as CanAdd.
        /// </summary>
        public bool canadd(IDataModelObject model, string loadName)
        {
            var ID = LSDynaSolverExtension.ID_EulerianDomainOnce;
            return InterfaceController.CanAddUniqueAtModelLevel(model, loadName, ID);
        }

        #endregion

        #region Graphics
        /// <summary>
        /// Runs when the object is shown; first sets its default selection, then draws node markers
        /// if the domain settings call for them.
        /// </summary>
        public void onshow(IUserObject load)
        {
            // Only the first analysis whose solver name is "LSDYNA@LSDYNA" is used; with none,
            // nothing is selected or drawn.
            var analysislist = _extApi.DataModel.AnalysisList.ToList();

            // Find the LSDYNA Analysis.
            var analysis = analysislist.FirstOrDefault(o => o.SolverName == "LSDYNA@LSDYNA");
            if (analysis == null)
                return;

            var sda = new SimulationDataAccess(_extApi, analysis);

            // Ids of the geometry bodies that will become the load's default selection.
            var referenceSystemBodies = new List<int>();

            var assemblies = _extApi.DataModel.GeoData.Assemblies;
            foreach (var assembly in assemblies)
            {
                var parts = assembly.Parts;
                foreach (var part in parts)
                {
                    var bodies = part.Bodies;
                    foreach (var gbody in bodies)
                    {
                        var body = gbody as Melmedex.ACT.Interfaces.Geometry.IGeoBody;
                        // A body is kept only if the analysis idealizes it as the reference frame
                        // and it is not suppressed.
                        if (body != null && sda.ModelIdealizationByBody(gbody).ReferenceFrame == ReferenceFrameEnum.Reference && !body.Suppressed)
                            referenceSystemBodies.Add(gbody.Id);
                    }
                }
            }

            var selInfo = new SelectionInfo()
                              {
                                  SelectionType = SelectionTypeEnum.GeometryEntities,
                                  Ids = referenceSystemBodies.AsReadOnly()
                              };

            // The default selection can only be set on a Mechanical user load; for other objects
            // this step is skipped and drawing continues.
            var mechLoad = load as IMechanicalUserLoad;
            if (mechLoad != null)
                mechLoad.SetDefaultSelection(selInfo, false);

            var graph = _extApi.Graphics;
            var scene = graph.Scene;
            var dt = load.Properties.GetByName("Domain Type");
            if (dt.ValueString == LSDynaSolverExtension.ID_MultiMaterial)
            {
                var volbg = dt as ISimPropertyGroup;
                if (volbg != null)
                {
                    var refsystype = volbg.Properties.GetByName("Reference System Type");
                    // Only these two reference system types define the frame by three points, so
                    // only they get markers.
                    if (refsystype.ValueString == LSDynaSolverExtension.ID_Motion_defined_by_three_user_defined_nodes ||
                        refsystype.ValueString == LSDynaSolverExtension.ID_Switching_in_time_between_different_reference_system_types)
                    {
                        var volume1data = refsystype as ISimPropertyGroup;
                        if (volume1data != null)
                        {
                            var pointsgroup = volume1data.Properties.GetByName("Points") as ISimPropertyGroup;
                            if (pointsgroup != null)
                            {
                                var pt1 = pointsgroup.Properties.GetByName("Point1");
                                var pt2 = pointsgroup.Properties.GetByName("Point2");
                                var pt3 = pointsgroup.Properties.GetByName("Point3");
                                var pt1seinfo = pt1.Value as ISelectionInfo;
                                var pt2seinfo = pt2.Value as ISelectionInfo;
                                var pt3seinfo = pt3.Value as ISelectionInfo;
                                // All three points need a non-empty selection; if any is missing,
                                // no markers are drawn and no removal is queued.
                                if (
                                    pt1seinfo != null && pt1seinfo.Ids.Any() &&
                                    pt2seinfo != null && pt2seinfo.Ids.Any() &&
                                    pt3seinfo != null && pt3seinfo.Ids.Any()
                                    )
                                {
                                    // A node selection uses its first node id directly; any other
                                    // selection type is read as a mesh region and its first node
                                    // is used. For example, a MeshNodes selection with ids 12 and
                                    // 40 places the marker at node 12.
                                    var pt1Node = pt1seinfo.SelectionType == SelectionTypeEnum.MeshNodes
                                                     ? _extApi.DataModel.MeshDataByName("Global").NodeById(pt1seinfo.Ids.First())
                                                     : _extApi.DataModel.MeshDataByName("Global").MeshRegionById(
                                                         pt1seinfo.Ids.First()).Nodes.First();
                                    var pt2Node = pt2seinfo.SelectionType == SelectionTypeEnum.MeshNodes
                                                      ? _extApi.DataModel.MeshDataByName("Global").NodeById(pt2seinfo.Ids.First())
                                                      : _extApi.DataModel.MeshDataByName("Global").MeshRegionById(
                                                          pt2seinfo.Ids.First()).Nodes.First();
                                    var pt3Node = pt3seinfo.SelectionType == SelectionTypeEnum.MeshNodes
                                                      ? _extApi.DataModel.MeshDataByName("Global").NodeById(pt3seinfo.Ids.First())
                                                      : _extApi.DataModel.MeshDataByName("Global").MeshRegionById(
                                                          pt3seinfo.Ids.First()).Nodes.First();
                                    // Each point is drawn at size 10 at the node's world
                                    // coordinates.
                                    var wp1 = graph.CreateWorldPoint(pt1Node.X, pt1Node.Y, pt1Node.Z);
                                    var ge1 = graph.Scene.Factory3D.CreatePoint(wp1, 10);
                                    ge1.Color = 0X00FF0000;
                                    var wp2 = graph.CreateWorldPoint(pt2Node.X, pt2Node.Y, pt2Node.Z);
                                    var ge2 = graph.Scene.Factory3D.CreatePoint(wp2, 10);
                                    ge2.Color = 0X00FF0000;
                                    var wp3 = graph.CreateWorldPoint(pt3Node.X, pt3Node.Y, pt3Node.Z);
                                    var ge3 = graph.Scene.Factory3D.CreatePoint(wp3, 10);
                                    ge3.Color = 0X00FF0000;
                                    // The closure keeps the three graphics objects so onhide can
                                    // remove exactly these markers later.
                                    _markerRemovals.Add(() => { scene.Remove(ge1); scene.Remove(ge2); scene.Remove(ge3); });

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the markers drawn by onshow when the object is hidden, so they do not stay behind.
        /// </summary>
        public void onhide(IUserObject load)
        {
            var graph = _extApi.Graphics;
            var scene = graph.Scene;
            // Runs every queued removal, so markers from repeated onshow calls all go; clearing
            // afterwards stops a later hide from removing them again.
            foreach (var removeMarkers in _markerRemovals)
                removeMarkers();
            _markerRemovals.Clear();
        }
        #endregion
    }
}
