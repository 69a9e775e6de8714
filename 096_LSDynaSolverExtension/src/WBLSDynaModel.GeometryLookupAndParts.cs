/*
 * Turns the analysis geometry and mesh into solver parts and element lists, and collects remote
 * points and point masses. ValidateDatabase walks every assembly, part and body, creates one part
 * per unsuppressed body through CreateLsDynaPart, adds it to _parts, and then wraps each mesh
 * element of that body and sorts it into the solid, shell or beam lists through StorePartElement.
 * Helper lookups turn geometry or region ids into element or node id sets without duplicates. Most
 * of them prefer the per-reference-id dictionaries of a MeshWrapper and fall back to
 * MeshRegionById. StoreRemotePoints keys each remote point by _parts.Count plus a new id, so those
 * keys depend on how many parts exist when it runs.
 */
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using MechanicalTools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LSDynaSolverExtension.Constants;
using Melmedex.SolverManager.ServerLib;

namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        #region Private Properties

        #endregion

        #region Fields






        #endregion

        #region Private methods


        /// <summary>
        /// Resolves the solver id behind a scoped object's selection. It returns 0 and false unless
        /// the selection is a remote point. If that remote point has a rigid-body prototype, the id
        /// becomes that body's part ID and isrigidbody1 becomes true.
        /// </summary>
        private void GetRemotePointInfo(ISingleScopedDataObject obj, out int rp1, out bool isrigidbody1)
        {
            rp1 = 0;
            ISelectionInfo rp1Select = obj.GeometrySelection;
            isrigidbody1 = false;

            if (rp1Select.GeometrySelectionType() == GeometrySelectionTypeEnum.RemotePoint)
            {
                var id = rp1Select.Id;
                rp1 = GetRemotePointLsdynaId(id);
                var remote1 = rp1Select as IRemotePoint;
                if (remote1 != null)
                {
                    var iDs = remote1.Prototypes;
                    // Only the first prototype with rigid-body stiffness is used. Any other
                    // prototypes are ignored.
                    var inLinked = iDs.FirstOrDefault(o => o.StiffnessBehavior == StiffnessTypeEnum.RigidBody);
                    if (inLinked != null)
                    {
                        // Looks up the part made for that body by ValidateDatabase, so parts must
                        // already be built for this lookup to succeed.
                        rp1 = (int)GetLsdynaPartByWbId((int)inLinked.BodyID).ID;
                        isrigidbody1 = true;

                    }
                }
            }
        }

        /// <summary>
        /// Reads the load's "Geometry" property and reports the type of the first selected entity
        /// only. The other entities do not affect the result. A missing property or an empty
        /// selection gives GeoBody.
        /// </summary>
        protected GeoCellTypeEnum GetGeometryType(IUserLoad obj)
        {
            var geometryProperty = obj.Properties.GetByName("Geometry");
            if (geometryProperty != null)
            {
                var selection = (geometryProperty.Value as ISelectionInfo).Ids;
                var geo_list=selection.ToList();
                if (geo_list.Count > 0)  
                {
                    return (_analysis.GeoData.GeoEntityById(geo_list[0]) as IBaseGeoEntity).Type;
                }
            }
            return GeoCellTypeEnum.GeoBody;
        }
        private GeoCellTypeEnum GetGeometryType(ISelectionInfo info)
        {
            return GetGeometryType(info, _analysis);
        }

        /// <summary>
        /// Returns a type only when every resolvable entity shares it. Two entities of the same
        /// type give that type. If one entity differs, or the selection is not made of geometry
        /// entities, or no id resolves, the result is GeoBody.
        /// </summary>
        protected static GeoCellTypeEnum GetGeometryType(ISelectionInfo info, IAnalysis analysis)
        {
            if (info.SelectionType == SelectionTypeEnum.GeometryEntities)
            {
                var geoentities = info.Ids.Select(id => analysis.GeoData.GeoEntityById(id)).ToList();
                // Ids that do not resolve to an entity are dropped, so they neither decide nor
                // break the type check.
                geoentities.RemoveAll(o => o == null);
                var types = geoentities.Select(o => o.Type).ToList();
                if (types.Any())
                {
                    var firstType = types.First();
                    // FindIndex returns -1 when no entity differs from the first, which means the
                    // selection is uniform.
                    var index = types.FindIndex(o => o != firstType);
                    if (index == -1)
                    {
                        return firstType;
                    }
                }
            }
            return GeoCellTypeEnum.GeoBody;
        }

        /// <summary>
        /// For geometry selections the node ids of all regions are merged in a set, so shared nodes
        /// count once. For example, faces of 20 and 30 nodes that share 5 nodes give 45. For any
        /// other selection the raw id count is returned.
        /// </summary>
        private int GetNumberOfNodesOfComponent(ISingleScopedDataObject dataobject)
        {
            var paramIds = dataobject.GeometrySelection.Ids;
            if (dataobject.GeometrySelection.SelectionType == SelectionTypeEnum.GeometryEntities)
            {
                var hashSet = new HashSet<int>();
                foreach (var regionId in paramIds)
                {
                    foreach (var nodeid in _analysis.MeshData.MeshRegionById(regionId).NodeIds)
                    {
                        hashSet.Add(nodeid);
                    }
                }
                return hashSet.Count;
            }
            return dataobject.GeometrySelection.Ids.Count;
        }

        /// <summary>
        /// Returns the element ids of a body. A body with no elements gives an empty list at once.
        /// </summary>
        private IEnumerable<int> GetBodyElementIds(IGeoBody body)
        {
            int id = body.Id;
            var elementcount = Access.GetElementCount(body);
            if (elementcount == 0)
            {
                return new List<int>();
            }

            var mesh = Mesh as MeshWrapper;
            // The cached list is used only if its length equals the body's element count. A cache
            // of 100 ids against a count of 120 falls through to the mesh region lookup instead.
            if (mesh != null && mesh.ElementIdsPerRefId != null)
            {
                var elelementsIdsPerRefId = mesh.ElementIdsPerRefId;
                if (elelementsIdsPerRefId.ContainsKey(id))
                {
                    if (elelementsIdsPerRefId[id].Count == elementcount)
                    {

                        return elelementsIdsPerRefId[id];
                    }
                }
            }
            return _analysis.MeshData.MeshRegionById(id).ElementIds;
        }

        /// <summary>
        /// Merges the element ids of every IGeoEntity into one set. Entries of other kinds are
        /// skipped. The returned order follows the HashSet, not the input order.
        /// </summary>
        private IEnumerable<int> GetElementsIdsFromGeoEntities(IEnumerable<IBaseGeoEntity> entities)
        {
            var set = new HashSet<int>();
            foreach (var baseEntity in entities)
            {

                var entity = baseEntity as IGeoEntity;
                if (entity != null)
                {
                    int id = entity.Id;
                    set.UnionWith(_analysis.MeshData.MeshRegionById(id).ElementIds);
                }
            }

            return set.ToList();
        }
        /// <summary>
        /// Same merge as the entity-based variant, but it takes region ids directly.
        /// </summary>
        private IEnumerable<int> GetElementsIdsFromGeoEntitiesIds(IEnumerable<int> ids)
        {
            var set = new HashSet<int>();
            foreach (var id in ids)
            {

                set.UnionWith(_analysis.MeshData.MeshRegionById(id).ElementIds);
            }

            return set.ToList();
        }
        /// <summary>
        /// Merges node ids of the given regions, removing duplicates where regions share nodes.
        /// </summary>
        private IEnumerable<int> GetNodesIdsFromGeoEntitiesIds(IEnumerable<int> ids)
        {
            var set = new HashSet<int>();
            foreach (var id in ids)
            {

                set.UnionWith(_analysis.MeshData.MeshRegionById(id).NodeIds);
            }

            return set.ToList();
        }

        /// <summary>
        /// Nodes are added only when Mesh is a MeshWrapper, so any other mesh gives an empty set.
        /// The cached ids for a region are preferred.
        /// </summary>
        private HashSet<int> GetNodesIdsFromRegionIds(IEnumerable<int> ids)
        {
            var set = new HashSet<int>();
            foreach (var region in ids)
            {
                var meshWrapper = Mesh as MeshWrapper;
                if (meshWrapper != null)
                {
                    var nodeIdsPerRefId = meshWrapper.NodeIdsPerRefId;
                    if (nodeIdsPerRefId != null && nodeIdsPerRefId.ContainsKey(region))
                    {
                        set.UnionWith(nodeIdsPerRefId[region]);
                    }
                    else
                    {
                        // Fallback for regions missing from the cache. Regions with no nodes or a
                        // null node list add nothing.
                        var nodeIds = Mesh.MeshRegionById(region);
                        if (nodeIds.NodeCount > 0)
                        {
                            IList<int> idsOfList = nodeIds.NodeIds;
                            if (idsOfList != null)
                            {
                                set.UnionWith(idsOfList);
                            }
                        }
                    }
                }
            }
            return set;
        }
        /// <summary>
        /// Uses no cache and no guards; each region's NodeIds is merged as returned.
        /// </summary>
        private HashSet<int> GetNodesIdsFromRegionIds2(IEnumerable<int> ids)
        {
            var set = new HashSet<int>();
            foreach (var region in ids)
            {
                set.UnionWith(Mesh.MeshRegionById(region).NodeIds);
            }
            return set;
        }

        /// <summary>
        /// Resolves all entity ids in one batched call on _analysis.MeshData rather than on Mesh.
        /// Non-IGeoEntity entries are filtered out, and the result is empty when MeshData is not a
        /// MeshWrapper.
        /// </summary>
        private IEnumerable<int> GetElementsIdsFromGeoEntities2(IEnumerable<IBaseGeoEntity> entities)
        {
            var set = new HashSet<int>();
            IEnumerable<int> enumerable = from entity in entities.OfType<IGeoEntity>()
                                          select entity.Id;
            var mesh = _analysis.MeshData as MeshWrapper;
            if (mesh != null)
            {
                IDictionary<int, IList<int>> elements = mesh.GetElementIdsFromRegionIds(enumerable);
                foreach (var els in elements)
                {
                    set.UnionWith(els.Value);
                }
            }

            return set.ToList();
        }

        /// <summary>
        /// Works like the node variant: it uses cached element ids when present and region ids
        /// otherwise, and gives an empty set when Mesh is not a MeshWrapper.
        /// </summary>
        private HashSet<int> GetElementsIdsFromRegionIds(List<int> ids)
        {
            var set = new HashSet<int>();
            foreach (var item in ids)
            {
                var mesh = Mesh as MeshWrapper;
                if (mesh != null)
                {
                    var elementIdsPerRefId = mesh.ElementIdsPerRefId;
                    if (elementIdsPerRefId != null && elementIdsPerRefId.ContainsKey(item))
                    {
                        set.UnionWith(elementIdsPerRefId[item]);
                    }
                    else
                    {
                        set.UnionWith(Mesh.MeshRegionById(item).ElementIds);
                    }
                }
            }
            return set;
        }


        private IElement GetElement(int elementid)
        {
            return _analysis.MeshData.ElementById(elementid);
        }

        /// <summary>
        /// Chooses the default solid ALE formulation from the first unsuppressed mechanical user
        /// load named "Eulerian Domain". Only a "Domain Type" equal to ID_SingleMaterialAndVoid
        /// gives SolidSingleMaterial. No such load, any other value, or a parent that is not a
        /// mechanical data model gives SolidALeMultimaterial.
        /// </summary>
        private SolidAlelsDynaFormulation GetDefaultAleFormulation()
        {
            var dmodel = _analysis.Parent as IMechanicalDataModel;
            if (dmodel != null)
            {
                var objs = dmodel.UserObjects.ToList();
                var edomainobjs = objs.FindAll(o =>
                {
                    var mload = o as IMechanicalUserLoad;
                    return mload != null && o.Name == "Eulerian Domain" && !mload.Suppressed;
                });
                if (!edomainobjs.Any())
                {
                    return Constants.SolidAlelsDynaFormulation.SolidALeMultimaterial;
                }
                if (edomainobjs.Any())
                {
                    var lload = edomainobjs.FirstOrDefault();
                    if (lload != null)
                    {
                        var domainsetting = lload.Properties.GetByName("Domain Type").ValueString;
                        if (domainsetting == LSDynaSolverExtension.ID_SingleMaterialAndVoid)
                        {
                            return Constants.SolidAlelsDynaFormulation.SolidSingleMaterial;
                        }
                    }
                }
            }
            return Constants.SolidAlelsDynaFormulation.SolidALeMultimaterial;
        }
        #endregion
        /// <summary>
        /// Builds the part and element tables. With no analysis it does nothing.
        /// </summary>
        private void ValidateDatabase()
        {
            if (_analysis == null)
            {
                return;
            }

            #region Parts (Bodies)

            foreach (IGeoAssembly asse in _analysis.GeoData.Assemblies)
            {
                foreach (var _part in asse.Parts)
                {
                    foreach (IBaseGeoBody _body in _part.Bodies)
                    {
                        IGeoBody body = _body as IGeoBody;

                        // Suppressed bodies get no part id and contribute no elements.
                        if (body.Suppressed)
                        {
                            continue;
                        }

                        // Part ids are taken in assembly, part and body order, so adding or
                        // suppressing a body shifts the ids of later bodies.
                        int partid = GetNewLsDynaPartId();
                        var lsdynapart = CreateLsDynaPart(body, partid);

                        lsdynapart.StiffnessBehavior = GetStiffnessBehavior(body);


                        lsdynapart.ReferenceFrame = GetReferenceFrame(body);

                        // 2D data is set only for 2D analyses; otherwise Is2D keeps whatever the
                        // part constructor gave it.
                        if (Access.Is2DAnalysis)
                        {
                            lsdynapart.Is2D = true;
                            lsdynapart.Behavior2D = Get2DBehavior(body);
                        }
                        // The part is in _parts before the body's command objects are processed
                        // with its ID.
                        _parts.Add(lsdynapart);

                        ProcessCommandObjectsForBody(body, lsdynapart.ID);

                        var partids = GetBodyElementIds(body);

                        foreach (var eltid in partids)
                        {


                            var element = GetElement(eltid);
                            // Each element is wrapped with its owning part and stored twice: in
                            // the part itself and in the model-wide list for its element kind.
                            var partelement = new PartElement(element, lsdynapart);




                            lsdynapart.RegisterElement(partelement);
                            StorePartElement(partelement);
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Picks the part class from the body type. Sheet bodies get a shell part with thickness
        /// and offset, beams get a beam part with a cross section, and wire and all other bodies
        /// get a plain LsDynaPart. ValidateDatabase passes the new part id as bodyid.
        /// </summary>
        private LsDynaPart CreateLsDynaPart(IGeoBody body, int bodyid)
        {
            var sectioninfo = body.BodyType;

            LsDynaPart lsdynapart;

            var fassemb = _analysis.GeoData.Assemblies.FirstOrDefault();

            // The unit of the first assembly, or "mm" when there is none, is used only for sheet
            // thickness. A thickness of 2 in an "mm" assembly becomes Quantity(2, "mm").
            var unittext = fassemb != null ? fassemb.Unit : "mm";
            switch (sectioninfo)
            {
                case GeoBodyTypeEnum.GeoBodyWire:

                    lsdynapart = new LsDynaPart(body, bodyid);

                    break;
                case GeoBodyTypeEnum.GeoBodySheet:
                    var thickness = body.Thickness;
                    // Any sheet body marks the whole model as surfacic. This code never sets the
                    // flag back to false.
                    IsSurfacicModel = true;

                    var thicknessquantity = new Quantity(thickness, unittext);

                    var offsetType = Access.ModelIdealizationByBody(body).ShellOffsetType;
                    var shellOffset = Access.ModelIdealizationByBody(body).ShellOffset;



                    lsdynapart = new LsDynaShellPart(body, bodyid, thicknessquantity, shellOffset, offsetType);

                    break;

                case GeoBodyTypeEnum.Beam:
                    // The section is cast to IAAPBeamSection. The same solver cross-section type
                    // is given to both the BeamSection and the beam part.
                    var section = Access.GetCrossSection(body) as IAAPBeamSection;

                    var solverCrossSectionType = Access.ModelIdealizationByBody(body).BeamSolverCrossSectionType;

                    var beamsection = new BeamSection(section, solverCrossSectionType);
                    lsdynapart = new LsDynaBeamPart(body, bodyid, beamsection, solverCrossSectionType);

                    break;
                default:
                    lsdynapart = new LsDynaPart(body, bodyid);
                    break;
            }

            return lsdynapart;
        }



        /// <summary>
        /// Element kinds that are not listed here are not put into any list.
        /// </summary>
        private void StorePartElement(PartElement partelement)
        {
            // Tet, wedge, pyramid and hex kinds go to the solid list. Tri and quad kinds,
            // including QuadTri6, go to the shell list. kBeam3 goes to the beam handling.
            switch (partelement.Type)
            {
                case ElementTypeEnum.kTet10:
                    _elementsSolid.Add(partelement);
                    break;
                case ElementTypeEnum.kTet4:
                    _elementsSolid.Add(partelement);
                    break;
                case ElementTypeEnum.kWedge15:
                    _elementsSolid.Add(partelement);
                    break;
                case ElementTypeEnum.kWedge6:
                    _elementsSolid.Add(partelement);
                    break;
                case ElementTypeEnum.QuadTri6:
                    _elementsShell.Add(partelement);
                    break;
                case ElementTypeEnum.kTri3:
                    _elementsShell.Add(partelement);
                    break;
                case ElementTypeEnum.kBeam3:
                    StoreBeamElement(partelement);
                    break;
                case ElementTypeEnum.kQuad4:
                    _elementsShell.Add(partelement);
                    break;
                case ElementTypeEnum.kQuad8:
                    _elementsShell.Add(partelement);
                    break;
                case ElementTypeEnum.kHex20:
                    _elementsSolid.Add(partelement);
                    // Only kHex20 is added to both the solid list and the H20 list.
                    _elementsSolidH20.Add(partelement);
                    break;
                case ElementTypeEnum.Hex20Large:
                    _elementsSolid.Add(partelement);
                    break;
                case ElementTypeEnum.kPyramid13:
                    _elementsSolid.Add(partelement);
                    break;
                case ElementTypeEnum.kPyramid5:
                    _elementsSolid.Add(partelement);
                    break;
                case ElementTypeEnum.kHex8:
                    _elementsSolid.Add(partelement);
                    break;

            }
        }
        /// <summary>
        /// Adds the beam to the beam list. For three-node beams it maps the third node to the
        /// element, and a later beam with the same third node replaces the earlier entry.
        /// </summary>
        private void StoreBeamElement(PartElement partelement)
        {
            _elementsBeam.Add(partelement);
            IList<int> nodeids = partelement.NodeIds;
            if (nodeids.Any() && nodeids.Count == 3) //Orientation node
            {
                _orientationNodesDict[nodeids[2]] = partelement;
            }
        }
        /// <summary>
        /// Collects unsuppressed remote points, then removes those that other analyses use but that
        /// are not available to this analysis.
        /// </summary>
        private void StoreRemotePoints()
        {
            if (Access != null)
            {
                IEnumerable<SelectionInfo> remote_points = Access.RemotePoints;
                foreach (var remote in remote_points)
                {
                    var remote1 = remote as IRemotePoint;
                    if (remote1 != null && !remote1.Suppressed)
                    {
                        var _remote = new RemotePointWrapper(remote, this);
                        // The key is offset by the part count, so with 10 parts and a new remote
                        // point id of 1 the key is 11. An existing entry with the same key is
                        // overwritten.
                        var remoteId = _parts.Count + GetNewRemotePointId();
                        _dRemotes[remoteId] = _remote;
                    }
                }
            }
            {
                // This block runs even when Access is null. It is skipped when the solver
                // extension or its API is not of the expected type.
                var wbext = Solver.Extension as Extension;
                if (wbext != null)
                {
                    var mextAPI = wbext.ExtensionAPI as MechanicalExtensionAPI;
                    if (mextAPI != null)
                    {
                        var analysisList = mextAPI.DataModel.AnalysisList;
                        foreach (var analysis_i in analysisList)
                        {
                            // Only analyses other than the current one are checked.
                            if (analysis_i.Id != _analysis.Id)
                            {
                                var simdataaccess = new SimulationDataAccess(mextAPI, analysis_i);
                                var bconds = simdataaccess.BoundaryConditions.ToList();
                                // Only displacement, remote displacement and remote force boundary
                                // conditions are scanned for remote point references.
                                var rps = bconds.FindAll(o => o.BoundaryLoadType == BoundaryLoadTypeEnum.Displacement ||
                                                              o.BoundaryLoadType == BoundaryLoadTypeEnum.RemoteDisplacement ||
                                                              o.BoundaryLoadType == BoundaryLoadTypeEnum.RemoteForce);
                                if (rps.Any())
                                {
                                    foreach (var rp in rps)
                                    {
                                        int rp1;
                                        bool isrigidbody1;
                                        GetRemotePointInfo(rp, out rp1, out isrigidbody1);
                                        // GetRemotePointInfo can return 0 or a rigid-body part ID,
                                        // so an entry is removed only when the returned id is
                                        // actually a key here.
                                        if (_dRemotes.ContainsKey(rp1))
                                        {
                                            var item = _dRemotes[rp1] as RemotePointWrapper;
                                            if (item != null)
                                            {
                                                if (!item.IsAvailableToAnalysis)
                                                {
                                                    _dRemotes.Remove(rp1);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sorts unsuppressed point masses. Distributed masses go to _distributedmasses and all
        /// others go to _masses. With no Access nothing is stored.
        /// </summary>
        private void StoreMasses()
        {
            if (Access != null)
            {
                var masses = Access.PointMasses;
                foreach (var mass in masses)
                {
                    if (!mass.Suppressed)
                    {
                        if (!mass.IsDistributedMass)
                        {
                            var type = mass.GeometrySelection.GeometrySelectionType();
                            // For a mass on a remote point, the mass and its three principal
                            // moments are added as inertia to that remote point when it can be
                            // found. The mass is still added to _masses either way.
                            if (type == GeometrySelectionTypeEnum.RemotePoint)
                            {
                                var rpid = mass.GeometrySelection.Id;
                                if (GetRemotePoint(rpid) != null)
                                {
                                    var m = mass.Mass;
                                    var i1 = mass.PrincipalMassMoments[0];
                                    var i2 = mass.PrincipalMassMoments[1];
                                    var i3 = mass.PrincipalMassMoments[2];
                                    GetRemotePoint(rpid).AddInertia(m, i1, i2, i3);
                                }
                            }
                            _masses.Add(mass);
                        }
                        else
                        {
                            _distributedmasses.Add(mass);
                        }
                    }
                }
            }
        }


    }
}
