/*
 * Lets the solver extension's keyword builders query and extend the LS-DYNA model, and wraps
 * remote points so they act as ISelectionInfo scopes. WBLSDynaSolverData keeps one WBLSDynaModel
 * reference and forwards every id request to that model's counters. So parts, elements, curves,
 * nodes and components created through it get ids that do not collide with ones the model writes
 * itself. RemotePointWrapper resolves a remote point's scoped nodes, clips them to its pinball
 * radius, and turns its inactive DOF flags into integer codes. Small enums and filters over user
 * objects and analyses complete the file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Melmedex.ACT.Common.Geometry;
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Material;
using Melmedex.SolverManager.ServerLib;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords.Contact;
using LSDynaSolverExtension.KeyWords.Control;
using LSDynaSolverExtension.KeyWords.Database;
using LSDynaSolverExtension.KeyWords.Define;
using LSDynaSolverExtension.KeyWords.Element;
using LSDynaSolverExtension.KeyWords.Initial;
using LSDynaSolverExtension.KeyWords.Node;
using LSDynaSolverExtension.KeyWords.Part;
using LSDynaSolverExtension.KeyWords.Section;
using LSDynaSolverExtension.Properties;
using LSDynaSolverExtension.KeyWords.Boundary;
using Microsoft.Win32;
using MechanicalTools;


namespace LSDynaSolverExtension
{
    /// <summary>
    /// Class for storing all information relative to the problem to solve.
    /// </summary>
    public partial class WBLSDynaModel
    {
        #region ISolverData Implementation

        /// <summary>
        /// Internal ISolverData
        /// </summary>
        public class WBLSDynaSolverData : ILSDynaSolverData
        {
            /// <summary>
            /// The model whose counters and collections every member below reads or advances; set
            /// once in the constructor.
            /// </summary>
            internal readonly WBLSDynaModel _model;

            /// <summary>
            /// Constructor for ILSDynaSolverData
            /// </summary>
            /// <param name="model"></param>
            internal WBLSDynaSolverData(WBLSDynaModel model)
            {
                _model = model;
            }

            /// <summary>
            /// Widens the model's element counter to ulong; each call draws a fresh id from the
            /// same sequence that CreateNewElement uses.
            /// </summary>
            public ulong GetNewElementId()
            {
                return (ulong)_model.GetNewElementId();
            }
            /// <summary>
            /// Exposes the model's dynamic-relaxation flag as it stands when read.
            /// </summary>
            public bool ContainsDynamicRelaxation { get { return _model._containsDynamicRelaxation; } }
            public ulong GetNewCurveId()
            {
                return (ulong)_model.GetNewCurveId();
            }

            public ulong GetNewVectorId()
            {
                return (ulong)_model.GetNewVectorId();
            }

            public double GetEndTime()
            {
                return _model.Endtime;
            }

            public ulong GetNewNodeId()
            {
                return (ulong)_model.GetNewNodeId();
            }

            /// <summary>
            /// Draws from the part-id counter, not from an element counter, and narrows the result
            /// to uint; this is the same counter GetNewPartId exposes as long.
            /// </summary>
            public uint GetNewElementType()
            {
                return (uint)_model.GetNewLsDynaPartId();
            }

            /// <summary>
            /// Looks the id up among the analysis coordinate systems and returns that same id as
            /// text, or "0" when no system matches. The invariant culture keeps the digits free of
            /// locale formatting.
            /// </summary>
            public string GetCoordinateSystemSolverId(int id)
            {
                var pId = 0;
                var coordinateSystems = _model._analysis.CoordinateSystems;
                var selection = coordinateSystems.FirstOrDefault(o => o.Id == id);
                if (selection != null)
                {
                    pId = selection.Id;
                }

                return pId.ToString(CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// Returns the ID of the first part whose body has this id, or "0" when no part
            /// matches. This works as a material id because CreateNewPart gives mid the same value
            /// as the part ID.
            /// </summary>
            public string GetMaterialSolverId(int bodyId)
            {
                Int64 matId = 0;

                var part = _model._parts.FirstOrDefault(o => o.Body.Id == bodyId);

                if (part != null)
                {
                    matId = part.ID;
                }

                return matId.ToString(CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// Only beam parts take user-defined integration data; a body with no part, or with a
            /// part of another kind, is ignored without error.
            /// </summary>
            public void SetUserDefinedIntegration(int bodyId, Dictionary<uint, List<int>> cells, Dictionary<uint, double[]> nodes, string unitSystem)
            {
                var part = _model._parts.FirstOrDefault(o => o.Body.Id == bodyId);
                if (part != null)
                {
                    var part1 = part as LsDynaBeamPart;
                    if (part1 != null)
                        part1.SetUserDefinedIntegration(cells, nodes, unitSystem);
                }
            }

            /// <summary>
            /// Returns 0 when the id resolves to nothing or to an object that is not an
            /// IRemotePoint.
            /// </summary>
            public int GetRemotePointNodeId(int remotePointId)
            {
                var nId = 0;
                var remotePoint = _model.Access.RemotePointById(remotePointId);
                if (remotePoint != null)
                {
                    var point = remotePoint as IRemotePoint;
                    if (point != null)
                    {
                        nId = point.NodeId;
                    }
                }
                return nId;
            }

            /// <summary>
            /// Returns the tree id unchanged as text when a contact with that id exists, otherwise
            /// "0"; GetContactTargetId gives the same answer.
            /// </summary>
            public string GetContactId(int treeId)
            {
                Int64 cId = 0;

                var contact = _model._contacts.FirstOrDefault(o => o.Id == treeId);
                if (contact != null)
                {
                    cId = contact.Id;
                }
                return cId.ToString(CultureInfo.InvariantCulture);

            }

            public string GetContactTargetId(int treeId)
            {
                return GetContactId(treeId);
            }

            /// <summary>
            /// Reports the model's current element and node counters as the maxima, not a scan of
            /// the written elements.
            /// </summary>
            public ulong MaxElementId
            {
                get { return (ulong)_model._elementindex; }
            }

            public ulong MaxNodeId
            {
                get { return (ulong)_model._nodeindex; }
            }

            /// <summary>
            /// Takes the largest part ID. At least one part must exist, because Enumerable.Max
            /// throws on an empty sequence.
            /// </summary>
            public uint MaxElementType
            {
                get
                {
                    var list = _model._parts.Select(part => part.ID).ToList();
                    return (uint)list.Max();
                }
            }


            /// <summary>
            /// Step and solve type are fixed: step 0 and a transient solve.
            /// </summary>
            public uint CurrentStep
            {
                get { return 0; }
            }


            public SolveTypeEnum SolveType
            {
                get
                {
                    return SolveTypeEnum.Transient;
                }
            }

            public long GetNewPartId()
            {
                return _model.GetNewLsDynaPartId();
            }

            /// <summary>
            /// Creates a LSDYNA part.
            /// </summary>
            /// <param name="partId">Part unique id, also used as section and material id.</param>
            /// <returns>A new LSDYNA part.</returns>
            public Part CreateNewPart(long partId)
            {
                return new Part() { ID = partId, secid = partId, mid = partId };
            }

            /// <summary>
            /// Maps a keyword name to a section object that carries secId and elform. Names that do
            /// not match return null. "*SECTION_SECTION_ALE" is handled exactly like
            /// "*SECTION_SOLID_ALE".
            /// </summary>
            public IKeyWord CreateSection(string sectionName, long secId, long elform)
            {
                switch (sectionName)
                {
                    case "*SECTION_SOLID":
                        return new SectionSolid() { ID = secId, elform = elform };
                    case "*SECTION_SOLID_ALE":
                    case "*SECTION_SECTION_ALE":
                        return new SectionSolidALE() { ID = secId, elform = elform };
                    case "*SECTION_SHELL":
                        return new SectionShell() { ID = secId, elform = elform };
                    case "*SECTION_BEAM":
                        {
                            // For beams, elform picks the class: 0 and 1 give an integrated
                            // section, 2 a resultant, 6 a discrete cable and 9 a spotweld. Any
                            // other value breaks out and reaches the null return.
                            switch (elform)
                            {
                                case 0:
                                case 1:
                                    return new SectionBeamIntegrated()
                                    {
                                        ID = secId,
                                        elform = elform
                                    };
                                case 2:
                                    return new SectionResultant()
                                    {
                                        ID = secId,
                                        elform = elform
                                    };
                                case 6:
                                    return new SectionDiscreteCable()
                                    {
                                        ID = secId,
                                        elform = elform
                                    };
                                case 9:
                                    return new SectionSpotweld()
                                    {
                                        ID = secId,
                                        elform = elform
                                    };
                            }

                            break;
                        }
                    // Matched without a leading asterisk. The value passed in as elform is stored
                    // in dro, not in elform.
                    case "SECTION_DISCRETE":
                        return new SectionDiscrete()
                        {
                            ID = secId,
                            dro = elform
                        };
                }
                return null;
            }


            public string GetSolverUnitSystem()
            {
                return _model.UnitSystem;
            }
            /// <summary>
            /// Builds a material through MaterialFactory from the given type name. Only when the
            /// result is an FEM.Material does it receive materialId and fresh curve ids; any other
            /// result is returned without them.
            /// </summary>
            public IMaterialKeyWord CreateMaterial(IMaterial materialClass, string materialType, long materialId)
            {
                var mat = MaterialFactory.CreateMaterial(materialType, materialClass);
                var material = mat as FEM.Material;
                if (material != null)
                {
                    material.ID = materialId;
                    if (material.Curves.Any())
                    {
                        var id = 0;
                        // Draws one new curve id per curve, in order, and assigns it by position.
                        // With two curves, index 0 gets the first id drawn and index 1 the second.
                        foreach (var curve in material.Curves)
                        {
                            mat.SetCurveId(_model.GetNewCurveId(), id);
                            id++;
                        }
                    }
                }
                return mat;
                
            }

            /// <summary>
            /// Same as the overload above, except that MaterialFactory chooses the material type
            /// from the material class alone.
            /// </summary>
            public IMaterialKeyWord CreateMaterial(IMaterial materialClass, long materialId)
            {
                var mat = MaterialFactory.CreateMaterial(materialClass);
                var material = mat as FEM.Material;
                if (material != null)
                {
                    material.ID = materialId;
                    if (material.Curves.Any())
                    {
                        var id = 0;
                        foreach (var curve in material.Curves)
                        {
                            mat.SetCurveId(_model.GetNewCurveId(), id);
                            id++;
                        }
                    }
                }
                return mat;
            }

            public IKeyWord CreateNewElement(string elementType)
            {
                // The element id is drawn before the type is matched, so an unrecognised type
                // still uses up an id even though null is returned.
                var doubleId = _model.GetNewElementId();

                switch (elementType)
                {
                    case "*ELEMENT_SOLID":
                        return new ElementSolid() { ID = doubleId };
                    case "*ELEMENT_SHELL":
                        return new ElementShell() { ID = doubleId };
                    case "*ELEMENT_BEAM":
                        return new ElementBeam() { ID = doubleId };
                    case "*ELEMENT_DISCRETE":
                        return new ElementDiscrete() { ID = doubleId };
                    case "*ELEMENT_INERTIA":
                        return new ElementInertia() { ID = doubleId };
                    case "*ELEMENT_MASS":
                        return new ElementMass() { ID = doubleId };
                    case "*ELEMENT_TSHELL":
                        return new ElementTShell() { ID = doubleId };
                }
                return null;
            }

            /// <summary>
            /// Creates part components.
            /// Faces give a node set and a segment set, bodies give a part set,
            /// edges and vertices give a node set, mesh regions give a node set
            /// and elements give an element set.
            /// </summary>
            /// <param name="info"></param>
            /// <param name="nsid"></param>
            /// <returns></returns>
            public string GetComponent(ISelectionInfo info, out int nsid)
            {
                // An empty selection allocates no component id: nsid is set to 0 and an empty
                // string is returned.
                var ids = info.Ids;
                if (ids.Any())
                {
                    nsid = _model.GetNewComponentId();
                    // The set keywords are written into an in-memory stream, and the text produced
                    // becomes the component returned to the caller.
                    var stream = new MemoryStream();
                    var fWriter = new StreamWriter(stream);

                    switch (info.SelectionType)
                    {
                        case Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.GeometryEntities:
                            {
                                // The geometry kind is judged only from the first id, so every id
                                // in the selection is treated as that kind.
                                var geoBody = _model._analysis.GeoData.GeoEntityById(ids[0]);
                                var aType = geoBody.Type;
                                if (aType == GeoCellTypeEnum.GeoFace)
                                {
                                    // Faces produce both a node set and a segment set, and both
                                    // use the same nsid.
                                    _model.fWriteNodeSet(fWriter, nsid, ids, Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.GeometryEntities);
                                    _model.WriteSegmentSet(fWriter, nsid, ids, ShellFaceTypeEnum.Integ);
                                }

                                if (aType == GeoCellTypeEnum.GeoBody)
                                {
                                    _model.WritePartSet(fWriter, nsid, ids);
                                }
                                if (aType == GeoCellTypeEnum.GeoEdge || aType == GeoCellTypeEnum.GeoVertex)
                                {
                                    _model.fWriteNodeSet(fWriter, nsid, ids, Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.GeometryEntities);
                                }
                            }
                            break;
                        case Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.MeshRegion:
                            {
                                _model.fWriteNodeSet(fWriter, nsid, ids, Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.MeshRegion);
                            }
                            break;
                        case Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.MeshElements:
                            {
                                _model.FwriteElementsSet(fWriter, nsid, ids);
                            }
                            break;
                    }

                    // The writer is flushed before reading because text left in its buffer would
                    // be missing from the stream. GetBuffer can be longer than the data, so only
                    // Length bytes are decoded, using UTF-8 to match StreamWriter's default
                    // encoding.
                    fWriter.Flush();
                    var component = Encoding.UTF8.GetString(stream.GetBuffer(), 0, (int)stream.Length);
                    fWriter.Close();
                    return component;
                }

                nsid = 0;
                return "";
            }

            /// <summary>
            /// Reverse lookup in the component dictionary: returns the key whose selection has the
            /// same Id, or 0 when no entry matches.
            /// </summary>
            public int GetNamedSelectionLSDYNAId(ISelectionInfo namedSelection)
            {
                return _model._dComponents.Where(selectionInfo => selectionInfo.Value.Id == namedSelection.Id).Select(selectionInfo => selectionInfo.Key).FirstOrDefault();
            }

            public IKeyWord GetNewContact()
            {
                return new Contact();
            }
        }
        #endregion // ISolverData Implementation


        #region NamedSelectionWrapper

        /// <summary>
        /// Adapts an ISelectionInfo so it can be handled as a remote point. Values that only a
        /// remote point has fall back to 0, zero lengths, null or empty lists when the wrapped
        /// object is not an IRemotePoint. Inertia and dual connections are stored here in the
        /// wrapper, not on the wrapped object.
        /// </summary>
        internal class RemotePointWrapper : ISelectionInfo
        {
            private int _dsId;
            private Quantity _mass, _ixx, _iyy, _izz;
            private bool _isInertia;
            /// <summary>
            /// Dual-scoped objects attached through AddDualConnection; the only thing read from
            /// this list is whether it is empty.
            /// </summary>
            private readonly List<IDualScopedDataObject> _connectedConnections = new List<IDualScopedDataObject>();
            private readonly ISelectionInfo _internalObj;
            private readonly WBLSDynaModel _parent;
            #region Implement ISelectionInfo

            /// <summary>
            /// Both DSId and Id take the wrapped object's id at construction, so a later change to
            /// that id is not seen.
            /// </summary>
            internal RemotePointWrapper(ISelectionInfo info, WBLSDynaModel parent)
            {
                _dsId = info.Id;
                id = info.Id;
                _internalObj = info;
                _parent = parent;
            }

            public int DSId
            {
                get
                {
                    return _dsId;
                }
            }
            public int NodeId
            {
                get
                {
                    var point = _internalObj as IRemotePoint;
                    if (point != null)
                        return point.NodeId;
                    return 0;
                }
            }
            private int id;

            public int Id
            {
                get { return id; }
            }

            /// <summary>
            /// The setter discards the value; Ids always reads through to the wrapped selection.
            /// </summary>
            public System.Collections.Generic.IList<int> Ids
            {
                get
                {
                    return _internalObj.Ids;
                }
                set
                {

                }
            }

            public string Name
            {
                get
                {
                    return _internalObj.Name;
                }
                set
                {
                    _internalObj.Name = value;
                }
            }

            /// <summary>
            /// Mass and inertias are unset until this is called; IsInertia reports whether it has
            /// been called.
            /// </summary>
            public void AddInertia(Quantity mass, Quantity ixx, Quantity iyy, Quantity izz)
            {
                _mass = mass;
                _ixx = ixx;
                _iyy = iyy;
                _izz = izz;
                _isInertia = true;
            }

            public bool IsInertia
            {
                get { return _isInertia; }
            }

            /// <summary>
            /// Returns the point's X location, or a zero quantity with a Length unit when the
            /// wrapped object is not a remote point; GetYc and GetZc work the same way.
            /// </summary>
            public Quantity GetXc()
            {
                var zero = new Quantity(0, "Length");
                if (_internalObj is IRemotePoint point)
                    return point.LocationX;
                return zero;
            }
            public Quantity GetYc()
            {
                var zero = new Quantity(0, "Length");
                if (_internalObj is IRemotePoint point)
                    return point.LocationY;
                return zero;
            }
            public Quantity GetZc()
            {
                var zero = new Quantity(0, "Length");
                if (_internalObj is IRemotePoint point)
                    return point.LocationZ;
                return zero;
            }
            public Quantity GetMass()
            {
                return _mass;
            }

            public Quantity GetIxx()
            {
                return _ixx;
            }

            public Quantity GetIyy()
            {
                return _iyy;
            }

            public Quantity GetIzz()
            {
                return _izz;
            }

            /// <summary>
            /// Recomputes the whole node list, including the pinball filtering, every time it is
            /// read.
            /// </summary>
            public int NumberOfNodes
            {
                get { return NodesIds.Count; }
            }
            public IList<int> NodesIds
            {
                get
                {
                    // A HashSet removes nodes that appear in more than one scoped region.
                    var nodeSet = new HashSet<int>();
                    if (_internalObj is IRemotePoint point)
                    {
                        var x = point.SelectionType;
                        var ySet = Ids;
                        // For geometry scoping, each id is looked up as a mesh region and all of
                        // that region's nodes are collected. For mesh-region scoping, the ids are
                        // taken as node ids directly. Any other selection type yields no nodes.
                        if (x == SelectionTypeEnum.GeometryEntities)
                        {
                            foreach (var y in ySet)
                            {
                                var region = _parent.Analysis.MeshData.MeshRegionById(y);
                                foreach (var id in region.NodeIds)
                                {
                                    nodeSet.Add(id);
                                }
                            }
                        }else if (x == SelectionTypeEnum.MeshRegion)
                        {
                            foreach (var nodeId in ySet)
                            {
                                nodeSet.Add(nodeId);
                            }
                        }

                    }

                    var nodes = nodeSet.ToList();
                    var filteredNodes = FilterByPinBall(nodes);
                    return filteredNodes;
                }
            }

            /// <summary>
            /// Encodes the inactive translational DOFs as one code. Only X gives 1, only Y gives 2,
            /// only Z gives 3, X and Y give 4, Y and Z give 5, X and Z give 6, and all three give
            /// 7. No inactive DOF gives 0. The conditions exclude each other, so their order does
            /// not matter.
            /// </summary>
            internal long GetTranslationalConstraint()
            {
                if (_internalObj is IRemotePoint point)
                {
                    var result = 0;
                    if (point.DOFXInactive && point.DOFYInactive && point.DOFZInactive)
                    {
                        result = 7;
                    }
                    if (point.DOFXInactive && !point.DOFYInactive && point.DOFZInactive)
                    {
                        result = 6;
                    }
                    if (!point.DOFXInactive && point.DOFYInactive && point.DOFZInactive)
                    {
                        result = 5;
                    }
                    if (point.DOFXInactive && point.DOFYInactive && !point.DOFZInactive)
                    {
                        result = 4;
                    }
                    if (!point.DOFXInactive && !point.DOFYInactive && point.DOFZInactive)
                    {
                        result = 3;
                    }
                    if (!point.DOFXInactive && point.DOFYInactive && !point.DOFZInactive)
                    {
                        result = 2;
                    }
                    if (point.DOFXInactive && !point.DOFYInactive && !point.DOFZInactive)
                    {
                        result = 1;
                    }
                    return result;
                }

                return 0L;
            }

            /// <summary>
            /// Uses the same coding as GetTranslationalConstraint, applied to the rotational DOF
            /// flags. For example, RotX and RotZ inactive with RotY active gives 6.
            /// </summary>
            internal long GetRotationalConstraint()
            {
                if (_internalObj is IRemotePoint point)
                {
                    var result = 0;
                    if (point.DOFRotXInactive && point.DOFRotYInactive && point.DOFRotZInactive)
                    {
                        result = 7;
                    }
                    if (point.DOFRotXInactive && !point.DOFRotYInactive && point.DOFRotZInactive)
                    {
                        result = 6;
                    }
                    if (!point.DOFRotXInactive && point.DOFRotYInactive && point.DOFRotZInactive)
                    {
                        result = 5;
                    }
                    if (point.DOFRotXInactive && point.DOFRotYInactive && !point.DOFRotZInactive)
                    {
                        result = 4;
                    }
                    if (!point.DOFRotXInactive && !point.DOFRotYInactive && point.DOFRotZInactive)
                    {
                        result = 3;
                    }
                    if (!point.DOFRotXInactive && point.DOFRotYInactive && !point.DOFRotZInactive)
                    {
                        result = 2;
                    }
                    if (point.DOFRotXInactive && !point.DOFRotYInactive && !point.DOFRotZInactive)
                    {
                        result = 1;
                    }
                    return result;
                }

                return 0L;
            }

            public ICoordinateSystem CoordinateSystem
            {
                get
                {
                    if (_internalObj is IRemotePoint point)
                        return point.CoordinateSystem;
                    return null;
                }

            }

            public List<IModelIdealization> Prototypes
            {
                get
                {
                    if (_internalObj is IRemotePoint point)
                        return point.Prototypes;
                    return new List<IModelIdealization>();
                }

            }

            /// <summary>
            /// True when any prototype attached to the point has rigid stiffness behaviour.
            /// </summary>
            public bool IsConnectedToRigidBodies
            {
                get
                {
                    var prototypes = Prototypes;
                    var obj = prototypes.Find(o => o.StiffnessBehavior == StiffnessTypeEnum.Rigid);
                    return obj != null;
                }
            }

            public bool IsConnectedToRemoteBoundaryConditions { get; set; }

            /// <summary>
            /// Available when the wrapped object is a remote point that is global or has been
            /// flagged as connected to remote boundary conditions.
            /// </summary>
            public bool IsAvailableToAnalysis
            {
                get
                {
                    return _internalObj is IRemotePoint point && (IsConnectedToRemoteBoundaryConditions || point.IsGlobal);

                }

            }

            public bool IsUsedForDirectScoping
            {
                get
                {
                    return _internalObj is IRemotePoint point && point.IsUsedForDirectScoping;
                }
            }

            public SelectionTypeEnum SelectionType
            {
                get
                {
                    if (_internalObj is IRemotePoint point)
                        return point.SelectionType;
                    return SelectionTypeEnum.GeometryEntities;
                }
                // The setter writes to the wrapped object even when it is not a remote point,
                // while the getter then still returns GeometryEntities.
                set
                {
                    _internalObj.SelectionType = value;

                }
            }

            public void AddDualConnection(IDualScopedDataObject connection)
            {
                // Null connections are ignored, so they never make IsConnectedToDualConnections
                // true.
                if (connection == null)
                    return;
                _connectedConnections.Add(connection);
            }

            public bool IsConnectedToDualConnections
            {
                get
                {
                    return _connectedConnections.Any();
                }
            }

            /// <summary>
            /// Keeps only nodes within the pinball radius of the remote point's node in the
            /// independent mesh. The list is returned unchanged when the mesh is not a MeshWrapper
            /// or the object is not a remote point.
            /// </summary>
            private IList<int> FilterByPinBall(IList<int> nodeIds)
            {
                if (_parent.Mesh is MeshWrapper wrapper)
                {
                    var independentNode = wrapper.IndependentMesh.NodeById(NodeId);
                    if (_internalObj is IRemotePoint point)
                    {
                        var pinBallRadius = point.PinballRadius;

                        // The radius is converted to the unit system's length unit. unitScale
                        // brings mesh coordinates into that same unit, so distance and radius are
                        // compared in one unit.
                        var truncatedPinBall = pinBallRadius.GetConvertedValue(_parent.GetLengthUnitForUnitSystem());

                        var unitScale = UnitsManager.ConvertUnit(1.0, _parent.Mesh.Unit, _parent.GetLengthUnitForUnitSystem());
                        // A radius below 1E-10 counts as no pinball, and every node is kept.
                        if (truncatedPinBall < 1E-10)
                            return nodeIds;
                        var newIds = new List<int>();
                        foreach (var id in nodeIds)
                        {
                            var node = _parent.Mesh.NodeById(id);
                            // Example: with the mesh in mm and the unit system in m, unitScale is
                            // 0.001. A node 30 mm away measures 0.03, so it is kept under a 0.05
                            // radius.
                            var x = (independentNode.X - node.X) * unitScale;
                            var y = (independentNode.Y - node.Y) * unitScale;
                            var z = (independentNode.Z - node.Z) * unitScale;
                            var dist = Math.Sqrt(x * x + y * y + z * z);
                            if (dist <= truncatedPinBall)
                            {
                                newIds.Add(id);
                            }
                        }
                        return newIds;
                    }
                }

                return nodeIds;
            }

            #endregion
        }

        #endregion

        #region ComponentType enum

        /// <summary>
        /// NodeComponent is an alias with the same value as NodalComponent.
        /// </summary>
        public enum ComponentType
        {
            NodalComponent,
            ElementComponent,
            SegmentComponent,
            PartComponent,
            Part,
            NodeComponent = NodalComponent,
        }

        public enum RestartTypeEnum
        {
            SimpleRestart,
            SmallRestart,
            FullRestart,
            None,
            ConsecutiveRestart,
            EzRestart,
            /// <summary>
            /// Full is an alias with the same value as FullRestart.
            /// </summary>
            Full = FullRestart,
        }

        /// <summary>
        /// Explicit values fix each member's integer, so the order can be changed without
        /// renumbering.
        /// </summary>
        public enum SelectionType
        {
            GeometrySelection = 0,
            NamedSelection = 1,
            RemotePoint = 2
        }

        #endregion

        #region Helper functions

        /// <summary>
        /// Decides by analysis Id alone, not by object identity.
        /// </summary>
        private bool IsOtherAnalysis(IAnalysis analysis)
        {
            return !(analysis.Id == _analysis.Id);
        }

        private static bool IsUserResult(IUserObject o)
        {
            return o is IUserResult;
        }

        private static bool IsUserSolver(IUserObject o)
        {
            return o is IUserSolver;
        }

        private static bool IsSuppressedLoad(IUserObject o)
        {
            var load = o as IUserLoad;
            return load != null && load.Suppressed;
        }

        /// <summary>
        /// False for objects that are not mechanical user objects or that have no analysis; true
        /// only when the analysis Id differs from this model's.
        /// </summary>
        private bool BelongsToOtherAnalysis(IUserObject o)
        {
            var mechanicalUserObject = o as IMechanicalUserObject;
            return mechanicalUserObject != null && (mechanicalUserObject.Analysis != null && !(mechanicalUserObject.Analysis.Id == _analysis.Id));
        }

        #endregion
    }
}
