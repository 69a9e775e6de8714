/*
 * Static helpers for scoping properties in a Mechanical extension, all reading geometry and mesh
 * through the api's DataModel with no shared state. IsSelectionValid maps a selection to a keyword
 * such as "face" or "node" via GetGeoCellType and checks it against the property's
 * "selection_filter" attribute through IsInFilter and ParseFilter. IsDefaultScoping and
 * AllBodiesSelection decide and build an all-bodies default, while the DefineBy helpers reach the
 * enclosing scoping group. GetGeoIds and FilterForSuppressedBodies sort selected ids by whether
 * their owning bodies are suppressed, the latter using the GetBodies extension.
 */
namespace LSDynaSolverExtension
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melmedex.ACT.Interfaces.Common;
    using Melmedex.ACT.Interfaces.Geometry;
    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Interfaces.Mesh;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.Common.Geometry;
    using Melmedex.ACT.Common.Mesh;
    using Melmedex.ACT.Core.SimData;
    
    internal static class ScopingTools
    {
        /// <summary>
        /// Accepts either a ready List&lt;string&gt;, which is returned as the same instance, or
        /// any other value whose string form is split on '|'; null yields null so callers can tell
        /// "no filter" apart from an empty one.
        /// </summary>
        private static IEnumerable<string> ParseFilter(object filter)
        {
            if (filter == null)
            {
                return null;
            }

            List<string> list = filter as List<string>;

            if (list != null)
            {
                return list;
            }

            // For example "face|edge" becomes ["face", "edge"]; a value with no '|' becomes a
            // one-item list.
            List<string> filters = filter.ToString().Split('|').ToList<string>();

            return filters;
        }

        /// <summary>
        /// A null value never matches. Without a filter, every keyword passes except "node" and
        /// "element", so mesh selections must be allowed explicitly.
        /// </summary>
        public static bool IsInFilter(ISimProperty prop, string value)
        {
            if (value == null)
            {
                return false;
            }

            IEnumerable<string> filters = ParseFilter(prop.Attributes["selection_filter"]);

            if (filters == null)
            {
                return value != "node" && value != "element";
            }

            return filters.Contains(value);
        }

        /// <summary>
        /// Rejects null or empty selections, accepts anything when the property has no
        /// "selection_filter" attribute, and otherwise turns the selection into one keyword and
        /// asks IsInFilter.
        /// </summary>
        public static bool IsSelectionValid(IMechanicalExtAPI api, ISimProperty prop, ISelectionInfo selection)
        {
            if (selection == null)
            {
                return false;
            }

            if (!selection.Ids.Any<int>())
            {
                return false;
            }

            if (prop.Attributes["selection_filter"] == null)
            {
                return true;
            }

            // Stays null when the selection type or geometry cell type has no keyword, and
            // IsInFilter then returns false, so such selections are rejected whenever a filter is
            // set.
            string selectionFilter = null;

            if (selection.SelectionType == SelectionTypeEnum.GeometryEntities)
            {
                GeoCellTypeEnum type = GetGeoCellType(api, selection);

                if (type == GeoCellTypeEnum.GeoBody)
                {
                    selectionFilter = "body";
                }
                else if (type == GeoCellTypeEnum.GeoFace)
                {
                    selectionFilter = "face";
                }
                else if (type == GeoCellTypeEnum.GeoEdge)
                {
                    selectionFilter = "edge";
                }
                else if (type == GeoCellTypeEnum.GeoVertex)
                {
                    selectionFilter = "vertex";
                }
            }

            if (selection.SelectionType == SelectionTypeEnum.MeshNodes)
            {
                selectionFilter = "node";
            }
            else if (selection.SelectionType == SelectionTypeEnum.MeshElements)
            {
                selectionFilter = "element";
            }

            return IsInFilter(prop, selectionFilter);
        }

        /// <summary>
        /// The whole selection is classified by the type of the first id that resolves to a
        /// geometry entity, so a mixed selection takes that first entity's type.
        /// </summary>
        internal static GeoCellTypeEnum GetGeoCellType(IMechanicalExtAPI api, ISelectionInfo selection)
        {
            if (selection.SelectionType == SelectionTypeEnum.GeometryEntities)
            {
                IGeoData geo = api.DataModel.GeoData;

                // If no id resolves, FirstOrDefault yields the enum's default value rather than
                // GeoUnknown.
                return selection.Ids
                    .Select(id => geo.GeoEntityById(id))
                    .Where(entity => entity != null)
                    .Select(entity => entity.Type)
                    .FirstOrDefault();
            }

            // Mesh and other non-geometry selections always report GeoUnknown, which makes
            // GetGeoIds return empty lists for a geometry selection of this kind.
            return GeoCellTypeEnum.GeoUnknown;
        }

        /// <summary>
        /// A property becomes the default scoping only when it is not marked "false", no ancestor
        /// group is hidden, and no other property of the entity claims "default_scoping" = "true".
        /// </summary>
        public static bool IsDefaultScoping(IUserObject entity, ISimProperty prop)
        {
            if ((string)prop.Attributes["default_scoping"] == "false")
            {
                return false;
            }

            // Walks every ancestor group up to the root; one hidden group anywhere above
            // disqualifies the property.
            for (ISimPropertyGroup parent = prop.ParentPropertyGroup; parent != null; parent = parent.ParentPropertyGroup)
            {
                if (parent.Display == PropertyDisplayEnum.Hide)
                {
                    return false;
                }
            }

            // When the properties are not a PropertyCollection the sibling check cannot run, so
            // the property is accepted.
            var simProps = entity.Properties as PropertyCollection;

            if (simProps == null)
            {
                return true;
            }

            // Another property marked "true" wins, so at most that one is chosen; the property
            // itself is skipped so it does not block itself.
            foreach (ISimProperty prop2 in simProps.AllDescendants)
            {
                if (prop2 != prop && (string)prop2.Attributes["default_scoping"] == "true")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a geometry selection holding the ids of every non-suppressed body in every part
        /// of every assembly.
        /// </summary>
        public static ISelectionInfo AllBodiesSelection(IMechanicalExtAPI api)
        {
            ISelectionInfo info = api.SelectionManager.CreateSelectionInfo(SelectionTypeEnum.GeometryEntities);
            IGeoData geoData = api.DataModel.GeoData;
            List<int> ids = new List<int>();
            foreach (IGeoAssembly assembly in geoData.Assemblies)
            {
                foreach (IGeoPart part in assembly.Parts)
                {
                    // Bodies that are not IGeoBody are dropped along with suppressed ones, because
                    // the Where needs a non-null geoBody.
                    ids.AddRange(
                        part.Bodies
                        .Select(body => new { body, geoBody = body as IGeoBody })
                        .Where(a => a.geoBody != null && !a.geoBody.Suppressed)
                        .Select(a => a.body.Id)
                    );
                }
            }
            info.Ids = ids;
            return info;
        }

        public static bool isParentScoping(ISimProperty prop)
        {
            return getParentScoping(prop) != null;
        }


        /// <summary>
        /// A property counts as part of a scoping only when it sits directly in a group named
        /// "DefineBy"; the scoping is that group's own parent, and any other placement yields null.
        /// </summary>
        public static ISimPropertyGroup getParentScoping(ISimProperty prop) 
        {
            ISimPropertyGroup parent = prop.ParentPropertyGroup;
            if(parent != null && parent.Name == "DefineBy") {
                return parent.ParentPropertyGroup;
            }
            return null;
        }
    
        /// <summary>
        /// Does nothing when there is no enclosing scoping; Validate runs only when that group is a
        /// concrete SimPropertyGroup.
        /// </summary>
        public static void callScopingOnValidate(ISimProperty prop)
        {
            ISimPropertyGroup scoping = getParentScoping(prop);
            if (scoping == null)
            {
                return;
            }
            SimPropertyGroup unwrappedScoping = scoping as SimPropertyGroup;
            if (unwrappedScoping != null)
            {
                unwrappedScoping.Validate();
            }
        }
    
        /// <summary>
        /// Reports false rather than true when the property is not inside a scoping, so a property
        /// outside a scoping never counts as valid.
        /// </summary>
        public static bool callScopingIsValid(ISimProperty prop)
        {
            ISimPropertyGroup scoping = getParentScoping(prop);
            if (scoping == null)
            {
                return false;
            }
            return scoping.IsValid;
        }


        /// <summary>
        /// Returns two lists: first the selected ids that exist in the model, then the subset of
        /// those attached to at least one body that is not suppressed. Null or empty selections
        /// give two empty lists.
        /// </summary>
        public static Tuple<IList<int>, IList<int>> GetGeoIds(IMechanicalExtAPI api, ISelectionInfo selection)
        {
            if (selection == null)
                return new Tuple<IList<int>, IList<int>>(new List<int>(), new List<int>());

            if (!selection.Ids.Any<int>())
            {
                return new Tuple<IList<int>, IList<int>>(new List<int>(), new List<int>());
            }

            IList<int> selectedIdsInAllIdsMap = null;
            IList<int> suppressedIdsInAllIdsMap = null;


            if (selection.SelectionType == SelectionTypeEnum.GeometryEntities)
            {
                GeoCellTypeEnum cellType = GetGeoCellType(api, selection);

                // The cell type comes from GetGeoCellType, so the first resolvable id decides how
                // the whole selection is matched.
                if (cellType == GeoCellTypeEnum.GeoUnknown)
                {
                    return new Tuple<IList<int>, IList<int>>(new List<int>(), new List<int>());
                }
                List<int> allIds = new List<int>();
                List<int> suppressedIdsInGeo = new List<int>();
                List<int> normalIdsInGeo = new List<int>();
                if (cellType != GeoCellTypeEnum.GeoBody)
                {
                    // It's a face or edge or vertex. We need to determine what is seleccted and whether
                    // or not the body is suppressed.
                    IGeoData iGeoData = api.DataModel.GeoData;
                    // Every assembly is searched, so faces, edges or vertices in any assembly can
                    // appear in the lists.
                    foreach (IGeoAssembly assembly in iGeoData.Assemblies)
                    {
                    foreach (IGeoPart part in assembly.Parts)
                    {
                        foreach (IBaseGeoBody body in part.Bodies)
                        {
                            // Each body contributes only the cell ids of the selected type; a cell
                            // shared by two bodies can land in both the suppressed and the normal
                            // list.
                            List<int> cellIdsToMatch = new List<int>();
                            var geoBody = body as GeoBodyWrapper;
                            if (geoBody != null)
                            {
                                if (cellType == GeoCellTypeEnum.GeoFace)
                                {
                                    cellIdsToMatch = new List<int>(geoBody.FaceIds);
                                }
                                else if (cellType == GeoCellTypeEnum.GeoEdge)
                                {
                                    cellIdsToMatch = new List<int>(geoBody.EdgeIds);
                                }
                                else if (cellType == GeoCellTypeEnum.GeoVertex)
                                {
                                    cellIdsToMatch = new List<int>(geoBody.VertexIds);
                                }
                                if (geoBody.Suppressed)
                                {
                                    suppressedIdsInGeo.AddRange(cellIdsToMatch);
                                }
                                else
                                {
                                    normalIdsInGeo.AddRange(cellIdsToMatch);
                                }
                                allIds.AddRange(cellIdsToMatch);
                            }
                        }
                    }
                    }

                    // Sets remove duplicates from cells shared between bodies before the set
                    // operations below.
                    var suppressedIdsInGeoSet = new HashSet<int>(suppressedIdsInGeo);
                    var normalIdsInGeoSet = new HashSet<int>(normalIdsInGeo);
                    var allIdsSet = new HashSet<int>(allIds);

                    // CODE FOR REMOVING SUPPRESSED BODIES FROM THE SCOPING.
                    var tempForSet = suppressedIdsInGeoSet.Except(normalIdsInGeoSet);

                    // tempForSet holds cells found only on suppressed bodies. Example: selection
                    // {1,2,9}, suppressed-body cells {1,2}, normal-body cells {2,3}: ids found are
                    // {1,2}, tempForSet is {1}, so the second list is {2}; id 9 is not on any body
                    // and is dropped from both.
                    selectedIdsInAllIdsMap = new List<int>(new HashSet<int>(selection.Ids).Intersect(allIdsSet).ToList());
                    suppressedIdsInAllIdsMap = selectedIdsInAllIdsMap.Except(tempForSet).ToList(); ;
                    // END EXCLUDE OF SUPPRESSED BODIES FROM SCOPING

                }
                else
                {
                    // It's a body. We only need to determine whether or not it's suppressed.
                    selectedIdsInAllIdsMap = new List<int>(new HashSet<int>(selection.Ids));
                    // For bodies, an id stays in the second list only if it resolves to a
                    // GeoBodyWrapper that is not suppressed; ids that do not resolve still remain
                    // in the first list.
                    suppressedIdsInAllIdsMap = selectedIdsInAllIdsMap.Where(allInId =>
                    {
                        var geoBody = api.DataModel.GeoData.GeoEntityById(allInId) as GeoBodyWrapper;
                        return geoBody != null && !geoBody.Suppressed;
                    }).ToList();

                }

            }
            else if (selection.SelectionType == SelectionTypeEnum.MeshNodes)
            {
                selectedIdsInAllIdsMap = new List<int>();
                suppressedIdsInAllIdsMap = new List<int>();

                IGeoData geoData = api.DataModel.GeoData;
                // Nodes and elements are looked up in the mesh named "Global".
                IMeshData meshData = api.DataModel.MeshDataByName("Global");

                // With no nodes meshed, nothing can be checked, so the selection ids are returned
                // unfiltered as both lists.
                if (meshData.NodeCount == 0)
                {
                    return new Tuple<IList<int>, IList<int>>(selection.Ids, selection.Ids);
                }

                foreach (int id in selection.Ids)
                {
                    INode node = meshData.NodeById(id);

                    if (node != null)
                    {
                        selectedIdsInAllIdsMap.Add(id);
                        // A node counts as unsuppressed if any of its bodies is an unsuppressed
                        // GeoBodyWrapper; a node with no bodies stays "all suppressed" and is left
                        // out of the second list.
                        bool allSuppressed = true;

                        foreach (int bodyId in node.BodyIds)
                        {
                            GeoBodyWrapper body = geoData.GeoEntityById(bodyId) as GeoBodyWrapper;

                            if (body != null && !body.Suppressed)
                            {
                                allSuppressed = false;
                                break;
                            }
                        }

                        if (!allSuppressed)
                        {
                            suppressedIdsInAllIdsMap.Add(id);
                        }
                    }
                }
            }
            else if (selection.SelectionType == SelectionTypeEnum.MeshElements)
            {
                selectedIdsInAllIdsMap = new List<int>();
                suppressedIdsInAllIdsMap = new List<int>();

                IGeoData geoData = api.DataModel.GeoData;
                IMeshData meshData = api.DataModel.MeshDataByName("Global");

                if (meshData.ElementCount == 0)
                {
                    return new Tuple<IList<int>, IList<int>>(selection.Ids, selection.Ids);
                }

                foreach (int id in selection.Ids)
                {
                    IElement element = meshData.ElementById(id);

                    if (element != null)
                    {
                        selectedIdsInAllIdsMap.Add(id);
                        // Only ElementWrapper exposes TopoRefId, so other element types are listed
                        // as found but never as unsuppressed.
                        ElementWrapper elementWrapper = element as ElementWrapper;

                        if (elementWrapper != null)
                        {
                            IGeoEntity parent = geoData.GeoEntityById(elementWrapper.TopoRefId);
                            IList<IBaseGeoBody> bodies = null;

                            // An element on a face takes the face's bodies; any other owner is
                            // treated as a single body, and a failed cast leaves a null entry that
                            // the wrapper check below skips.
                            if (parent.Type == GeoCellTypeEnum.GeoFace)
                            {
                                GeoFaceWrapper face = parent as GeoFaceWrapper;

                                if (face != null)
                                {
                                    bodies = face.Bodies;
                                }
                            }
                            else
                            {
                                bodies = new List<IBaseGeoBody> { parent as IBaseGeoBody };
                            }

                            if (bodies != null)
                            {
                                foreach (IBaseGeoBody body in bodies)
                                {
                                    GeoBodyWrapper bodyWrapper = body as GeoBodyWrapper;

                                    // One unsuppressed body is enough to add the element, and
                                    // break stops it being added twice.
                                    if (bodyWrapper != null && !bodyWrapper.Suppressed)
                                    {
                                        suppressedIdsInAllIdsMap.Add(id);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            // Selection types other than geometry, nodes and elements leave both lists null.
            return new Tuple<IList<int>, IList<int>>(selectedIdsInAllIdsMap, suppressedIdsInAllIdsMap);
        }

        /// <summary>
        /// Despite taking every id, only the ids whose entities are suppressed are kept. A body
        /// uses its own Suppressed flag; a face, edge or vertex counts as suppressed only when all
        /// its bodies are suppressed or are not GeoBodyWrapper.
        /// </summary>
        public static IEnumerable<int> FilterForSuppressedBodies(IMechanicalExtAPI api, IEnumerable<int> ids)
        {
            List<int> filteredIds = new List<int>();
            IGeoData geoData = api.DataModel.GeoData;
            foreach (var id in ids)
            {
                var geoEntity = geoData.GeoEntityById(id);
                var isSuppressed = false;

                if (geoEntity.Type == GeoCellTypeEnum.GeoBody)
                {
                    var geoBody = geoEntity as IGeoBody;
                    if (geoBody != null)
                    {
                        isSuppressed = geoBody.Suppressed;
                    }
                }
                else
                {
                    // All returns true on an empty sequence, so a sub-body entity whose body list
                    // is empty is treated as suppressed and kept.
                    var bodies = geoEntity.GetBodies();
                    isSuppressed = bodies.Select(body => body as GeoBodyWrapper)
                                         .All(geoBodyWrapper => geoBodyWrapper == null || geoBodyWrapper.Suppressed);
                }
                if (isSuppressed)
                {
                    filteredIds.Add(id);
                }
            }
            return filteredIds;
        }

        /// <summary>
        /// Extension giving the bodies that own an edge, face or vertex wrapper, or a one-item list
        /// for a body wrapper.
        /// </summary>
        public static IList<IBaseGeoBody> GetBodies(this IGeoEntity entity)
        {
            if (entity is GeoEdgeWrapper)
            {
                return (entity as GeoEdgeWrapper).Bodies;
            }
            if (entity is GeoFaceWrapper)
            {
                return (entity as GeoFaceWrapper).Bodies;
            }
            if (entity is GeoVertexWrapper)
            {
                return (entity as GeoVertexWrapper).Bodies;
            }
            if (entity is GeoBodyWrapper)
            {
                return new List<IBaseGeoBody>{(entity as GeoBodyWrapper)};
            }
            // Any other entity type, including a non-wrapper body, yields null rather than an
            // empty list.
            return null;
        }
        
    }

    
}
