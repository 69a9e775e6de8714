/*
 * Writes solver keyword records to an open StreamWriter for sliding-plane boundaries, Eulerian/ALE
 * domains, Euler-Lagrange coupling, multi-material groups and imported external loads. Settings
 * come from user loads and user objects, looked up by display name, with each ValueString compared
 * against ID_ constants to pick numeric codes. The Eulerian path has a fixed order. The
 * multi-material part sets are written first, when the first domain's type asks for them. Each
 * domain follows, and then the couplings, which receive the material-name-to-set-id map built in
 * the first step. Part sets, reference-system records and switch records take ids from the shared
 * GetNewComponentId and GetNewCurveId counters, so every call advances them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Common;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.EngineeringData.Material;
using MechanicalTools;
using static LSDynaSolverExtension.LSDynaSolverExtension;

using LSDynaSolverExtension.KeyWords.ALE;
using LSDynaSolverExtension.KeyWords.Boundary;
using LSDynaSolverExtension.KeyWords.Constrained;
using LSDynaSolverExtension.KeyWords.Define;
using LSDynaSolverExtension.KeyWords.Initial;
using LSDynaSolverExtension.KeyWords.Mat;


namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        #region Sliding Plane

        /// <summary>
        /// For each unsuppressed load in _slidingplanes whose "Coordinate System" property holds an
        /// ICoordinateSystem, writes the load's nodal component and then a BoundarySlidingPlane
        /// record on that node set. Loads without such a property, or whose value is not a
        /// coordinate system, produce no output at all, not even the component.
        /// </summary>
        private void WriteSlidingPlanes(StreamWriter file)
        {
            foreach (IUserLoad load in _slidingplanes)
            {
                if (load.Suppressed) continue;

                ISimProperty coordinateSystemSimProperty = load.Properties.GetByName("Coordinate System");
                if (coordinateSystemSimProperty != null)
                {
                    ICoordinateSystem coordinateSystem = coordinateSystemSimProperty.Value as ICoordinateSystem;
                    if (coordinateSystem != null)
                    {
                        // Only the Z axis of the chosen system is used, and its first three
                        // entries become the plane vector vx, vy, vz.
                        double[] cs = coordinateSystem.ZAxis.ToArray();

                        int other_id;
                        // The component is written first because its id, returned in other_id, is
                        // the nsid the sliding-plane record refers to.
                        WriteSingleComponentForDataObject(load, file, ComponentType.NodalComponent,
                                                          out other_id);

                        var slidingplane = new BoundarySlidingPlane
                                               {
                                                   nsid = other_id,
                                                   vx = cs[0],
                                                   vy = cs[1],
                                                   vz = cs[2]
                                               };

                        // copt becomes 1 only when Type equals ID_NodeMovesOnlyInVectorDirection.
                        // A missing Type property, or any other value, leaves copt as
                        // BoundarySlidingPlane sets it.
                        if (load.Properties.GetByName("Type") != null)
                        {
                            var id = load.Properties.GetByName("Type").ValueString;
                            if (id == ID_NodeMovesOnlyInVectorDirection)
                            {
                                slidingplane.copt = 1;
                            }
                        }
                        // StreamWriter.Write(object) writes the record's text form, so the card
                        // layout is produced by the record type, not here.
                        file.Write(slidingplane);
                    }
                }

            }
        }

        #endregion

        #region Euler Domain
        /// <summary>
        /// Entry point for the Eulerian output. It collects unsuppressed "Eulerian Domain" loads
        /// from the mechanical data model. If the first one's type is multi-material, it writes the
        /// material groups, then writes every domain, and finally the Euler-Lagrange couplings.
        /// </summary>
        void WriteEulerianDomain(StreamWriter file)
        {
            IMechanicalDataModel mdm = _analysis.Parent as IMechanicalDataModel;
            if (mdm != null)
            {
                List<IUserObject> uosList = mdm.UserObjects.ToList();
                List<IUserObject> lse = uosList.FindAll(o => o is IMechanicalUserLoad && o.Name == "Eulerian Domain" && !(o as IMechanicalUserLoad).Suppressed);
                // The early return means no coupling records are written either when no active
                // domain exists, even if "Euler Lagrange Interface" objects are present.
                if (!lse.Any()) return;

                Dictionary<string, long> setIds = null;
                // Only the first domain's Domain Type decides whether multi-material groups are
                // written for the whole model.
                string idae = lse.First().Properties.GetByName("Domain Type").ValueString;

                if (idae == ID_MultiMaterial)
                {
                    // When this branch is not taken, setIds stays null. The coupling writer checks
                    // for null before its lookup, so every coupling then keeps mcoup at 0.
                    WriteMultiMaterialGroups(file, out setIds);
                }

                foreach (IUserObject uso in lse)
                {
                    // The list was filtered to IMechanicalUserLoad, so the cast hands each domain
                    // to the per-load overload below.
                    WriteEulerianDomain(uso as IUserLoad, file);
                }

                // Runs after the domains, so the coupling records follow the domain and part-set
                // records in the file.
                WriteConstrainedLagrangeInSolids(file, setIds);

            }
        }

        /// <summary>
        /// Writes one domain. There is an optional void part set with an InitialVoidPart record,
        /// then a part set of all Lagrangian bodies plus the bodies of ALE sections. After that
        /// come any reference-system node or switch records and finally an AleReferenceSystemGroup
        /// on that set. prtype and prid for the group are derived from the Reference System Type
        /// chosen under Domain Type.
        /// </summary>
        void WriteEulerianDomain(IUserLoad load, StreamWriter file)
        {
            ISimProperty ide = load.Properties.GetByName("Domain Type");
            string ideId = ide.ValueString;
            // Void parts are written only for the single-material-and-void domain type.
            if (ideId == ID_SingleMaterialAndVoid)
            {
                ISimProperty sp = load.Properties.GetByName("Domain Type/Void");
                // The id is taken before the selection is checked, so it advances the counter even
                // when no part set is written with it.
                int psid = GetNewComponentId();
                ISelectionInfo selInfo = sp.Value as ISelectionInfo;
                if (selInfo != null)
                {
                    if (selInfo.Ids.Any())
                    {

                        WritePartSet(file, psid, selInfo.Ids);

                        var initialVoidPart = new InitialVoidPart
                        {
                            psid = psid
                        };
                        file.Write(initialVoidPart);
                    }
                }
            }

            //write out ALE meshes for all lagrangian parts
            var idArbids = new HashSet<int>();
            // Lagrangian is judged from the body's model idealization, and suppressed bodies are
            // left out. The HashSet keeps a body that is also named by an ALE section from
            // appearing twice in the set.
            foreach (var part in _parts)
            {
                var body = part.Body;
                if (body != null && Access.ModelIdealizationByBody(body).ReferenceFrame == ReferenceFrameEnum.Lagrangian)
                {
                    if (!body.Suppressed)
                    {
                        idArbids.Add(body.Id);
                    }
                }
            }

            #region Add bodies from those sections that have the ALE property set

            var mul = load as IMechanicalUserLoad;
            if (mul != null && mul.Analysis != null)
            {
                IAnalysis analysis = mul.Analysis;
                // Sections are searched among the analysis's own user objects, not the data
                // model's, and only unsuppressed ones named "Section" count.
                var allSections = analysis.UserObjects.ToList().FindAll(o => o is IMechanicalUserLoad && o.Name == "Section" && !(o as IMechanicalUserLoad).Suppressed);
                if (allSections.Any())
                {
                    foreach (var uo in allSections)
                    {
                        // Only sections whose ALE property equals ID_YesPropertyValue contribute,
                        // and their Geometry ids are merged into the same set. For example,
                        // Lagrangian bodies {4, 9} and an ALE section on {9, 11} give {4, 9, 11}.
                        if (uo.Properties.GetByName("ALE").ValueString == ID_YesPropertyValue)
                        {
                            var data = uo.Properties.GetByName("Geometry").Value as ISelectionInfo;
                            if (data != null)
                            {
                                idArbids.UnionWith(data.Ids);
                            }

                        }
                    }
                }
            }
            #endregion

            // idpalinel is used as the group's sid below. The part set with that id is written
            // only when idArbids has entries.
            int idpalinel = GetNewComponentId();
            if (idArbids.Any())
            {
                WritePartSet(file, idpalinel, idArbids);
            }

            // Domain Type is also a property group, and its child "Reference System Type" chooses
            // the reference mode. If Domain Type is not a group, neither reference records nor the
            // group record are written.
            var lep = ide as ISimPropertyGroup;
            if (lep != null)
            {
                string lieid = lep.Properties.GetByName("Reference System Type").ValueString;

                // These defaults stand when the Reference System Type text matches none of the
                // branches below: prtype 0 and prid 0.
                int prtype = 0;
                long prid = 0;

                // GetNodes3 reads Point1 to Point3 under "Domain Type/Reference System
                // Type/Points". It resolves each to one mesh node, either the node with the first
                // selected id when the selection is mesh nodes, or else the first node of the mesh
                // region with that id. It returns all three nodes only when every selection exists
                // and has ids, and an empty list otherwise. For example, Point1 selecting nodes
                // {12, 40} yields node 12.
                Func<IUserLoad, List<INode>> GetNodes3 = delegate(IUserLoad o)
                                                            {
                                                                var refPointsGp = o.Properties.GetByName("Domain Type/Reference System Type/Points") as ISimPropertyGroup;
                                                                if (refPointsGp != null)
                                                                {
                                                                    var point1 = refPointsGp.Properties.GetByName("Point1");
                                                                    var point2 = refPointsGp.Properties.GetByName("Point2");
                                                                    var point3 = refPointsGp.Properties.GetByName("Point3");

                                                                    var p1 = point1.Value as ISelectionInfo;
                                                                    var p2 = point2.Value as ISelectionInfo;
                                                                    var p3 = point3.Value as ISelectionInfo;

                                                                    if (p1 != null && p1.Ids.Any() && p2 != null && p2.Ids.Any() && p3 != null && p3.Ids.Any())
                                                                    {
                                                                        INode node1 = p1.SelectionType == SelectionTypeEnum.MeshNodes ? Mesh.NodeById(p1.Ids.First()) : Mesh.MeshRegionById(p1.Ids.First()).Nodes.First();
                                                                        INode node2 = p2.SelectionType == SelectionTypeEnum.MeshNodes ? Mesh.NodeById(p2.Ids.First()) : Mesh.MeshRegionById(p2.Ids.First()).Nodes.First();
                                                                        INode node3 = p3.SelectionType == SelectionTypeEnum.MeshNodes ? Mesh.NodeById(p3.Ids.First()) : Mesh.MeshRegionById(p3.Ids.First()).Nodes.First();
                                                                        return new List<INode> { node1, node2, node3 };
                                                                    }
                                                                }

                                                                return new List<INode>();
                                                            };

                // Reference System Type maps to prtype: Eulerian 0, Lagrangian 1, normal mesh
                // smoothing 2, mass-weighted velocity motion 4, three user nodes 5, time switching
                // 6.
                if (lieid == ID_Eulerian)
                {
                    prtype = 0;
                }
                else if (lieid == ID_Lagrangian)
                {
                    prtype = 1;
                }
                else if (lieid == ID_Normal_ALE_mesh_smoothing)
                {
                    prtype = 2;
                }
                else if (lieid == ID_Motion_following_Mass_weighted_average_velocity_in_Mesh)
                {
                    prtype = 4;
                }
                else if (lieid == ID_Motion_defined_by_three_user_defined_nodes)
                {
                    prtype = 5;

                    // With three nodes, an AleReferenceSystemNode record is written and its id
                    // becomes prid. If any point is missing, no node record is written and prid
                    // stays 0.
                    var nodes = GetNodes3(load);
                    if (nodes.Any())
                    {
                        var r1 = new AleReferenceSystemNode
                        {
                            id = GetNewComponentId(),
                            nid1 = nodes[0].Id,
                            nid2 = nodes.Count > 1 ? nodes[1].Id : 0,
                            nid3 = nodes.Count > 2 ? nodes[2].Id : 0
                        };

                        prid = r1.id;

                        file.Write(r1);
                    }
                }
                else if (lieid == ID_Switching_in_time_between_different_reference_system_types)
                {
                    prtype = 6;

                    var children = load.Children.ToList();
                    // Only the first unsuppressed child named "Reference Frame Switch" is used.
                    // Without one, the group gets prtype 6 with prid 0.
                    var rfs = children.FirstOrDefault(o => o is IUserLoad && o.Name == "Reference Frame Switch" && !(o as IUserLoad).Suppressed);

                    if (rfs != null)
                    {
                        // The node record is written first, and its id is kept in nodeRefId below
                        // before prid is replaced by the switch id.
                        var nodes = GetNodes3(load);
                        if (nodes.Any())
                        {
                            var r1 = new AleReferenceSystemNode
                            {
                                id = GetNewComponentId(),
                                nid1 = nodes[0].Id,
                                nid2 = nodes.Count > 1 ? nodes[1].Id : 0,
                                nid3 = nodes.Count > 2 ? nodes[2].Id : 0
                            };

                            prid = r1.id;

                            file.Write(r1);
                        }

                        var uso = rfs as IUserLoad;
                        if (uso != null)
                        {
                            // The curve's points are read below with X as the switch time and Y as
                            // the reference frame type code.
                            DefineCurve curve = GetReferenceFrameSwitchCurve(uso, "Reference Frames", "Time", "Reference Frame", "Time");

                            // The switch id comes from the curve id counter, not the component
                            // counter. prid now points the group at the switch record instead of
                            // the node record.
                            var aleswitch = new AleReferenceSystemSwitch { id = GetNewCurveId() };
                            long nodeRefId = prid;
                            prid = aleswitch.id;

                            // With an empty curve, the switch record is still written but carries
                            // only its id, with type1 and every slot left as the record type sets
                            // them.
                            if (curve.Count > 0)
                            {
                                var lieProp = uso.Properties.GetByName("Initial Reference System Type");
                                long type1Value = 0;

                                // Same text-to-code mapping as prtype above, without the switching
                                // case. An unmatched value gives type1 0.
                                if (lieProp.ValueString == ID_Eulerian)
                                {
                                    type1Value = 0;
                                }
                                else if (lieProp.ValueString == ID_Lagrangian)
                                {
                                    type1Value = 1;
                                }
                                else if (lieProp.ValueString == ID_Normal_ALE_mesh_smoothing)
                                {
                                    type1Value = 2;
                                }
                                else if (lieProp.ValueString == ID_Motion_following_Mass_weighted_average_velocity_in_Mesh)
                                {
                                    type1Value = 4;
                                }
                                else if (lieProp.ValueString == ID_Motion_defined_by_three_user_defined_nodes)
                                {
                                    type1Value = 5;
                                }

                                aleswitch.type1 = type1Value;

                                int numPoints = curve.Count;

                                // The node reference id saved before prid was overwritten is
                                // copied into id1, so type 5 entries can still refer
                                // to the node record written above.
                                if (type1Value == 5)
                                {
                                    aleswitch.id1 = nodeRefId;
                                }

                                // Point i fills t(i+1), type(i+2) and id(i+2), because type1 and
                                // id1 hold the initial state. For example, points (0.0, 0) and
                                // (0.002, 5) give t1=0, type2=0, id2=0, then t2=0.002, type3=5 and
                                // id3=nodeRefId.
                                for (int i = 0; i < numPoints; i++)
                                {
                                    if (i >= 7) break; //drop any points beyond 7

                                    // The cast truncates the Y value, so 4.9 becomes type 4.
                                    long type = (long)curve[i].Y;
                                    double time = curve[i].X;
                                    long id = (long)0;
                                    // Only type 5 entries get a node reference. nodeRefId is 0
                                    // when no node record was written above.
                                    if (type == 5) id = nodeRefId;

                                    switch (i)
                                    {
                                        case 0:
                                            aleswitch.t1 = time;
                                            aleswitch.type2 = type;
                                            aleswitch.id2 = id;
                                            break;
                                        case 1:
                                            aleswitch.t2 = time;
                                            aleswitch.type3 = type;
                                            aleswitch.id3 = id;
                                            break;
                                        case 2:
                                            aleswitch.t3 = time;
                                            aleswitch.type4 = type;
                                            aleswitch.id4 = id;
                                            break;
                                        case 3:
                                            aleswitch.t4 = time;
                                            aleswitch.type5 = type;
                                            aleswitch.id5 = id;
                                            break;
                                        case 4:
                                            aleswitch.t5 = time;
                                            aleswitch.type6 = type;
                                            aleswitch.id6 = id;
                                            break;
                                        case 5:
                                            aleswitch.t6 = time;
                                            aleswitch.type7 = type;
                                            aleswitch.id7 = id;
                                            break;
                                        case 6:
                                            aleswitch.t7 = time;
                                            aleswitch.type8 = type;
                                            aleswitch.id8 = id;
                                            break;
                                    }
                                }
                            }

                            // The switch record is written whenever the switch child is an
                            // IUserLoad, whether or not the curve had points.
                            file.Write(aleswitch);
                        }
                    }
                }
                // The group record ties the chosen reference mode to the part set idpalinel. stype
                // 0 goes with sid being a part set id, and prid is 0, the node record id or the
                // switch id depending on the branch taken.
                var aleRefGp = new AleReferenceSystemGroup()
                {
                    prtype = prtype,
                    sid = idpalinel,
                    stype = 0,
                    prid = prid,
                };
                file.Write(aleRefGp);
            }
        }
        #endregion

        #region Constrained Lagrange in Solids

        /// <summary>
        /// For each unsuppressed "Euler Lagrange Interface" in the data model, writes slave and
        /// master part sets and one ConstrainedLagarangeInSolid record. Its coupling codes come
        /// from the interface's properties, and setIds links a chosen Eulerian material to its
        /// multi-material set.
        /// </summary>
        private void WriteConstrainedLagrangeInSolids(StreamWriter file, Dictionary<string, long> setIds)
        {
            IMechanicalDataModel mdm = _analysis.Parent as IMechanicalDataModel;
            if (mdm != null)
            {
                List<IUserObject> uosList = mdm.UserObjects.ToList();
                List<IUserObject> cls = uosList.FindAll(o => o is IMechanicalUserLoad && o.Name == "Euler Lagrange Interface" && !(o as IMechanicalUserLoad).Suppressed);
                if (!cls.Any()) return;

                foreach (IUserObject uso in cls)
                {
                    //get list of parts for slave bodies and part set for master bodies
                    ISimProperty sbp = uso.Properties.GetByName("Slave Bodies");
                    // Both set ids are taken before the selections are checked. Each set is
                    // written as soon as its own selection exists, independently of the other.
                    int psid_slave = GetNewComponentId();
                    ISelectionInfo sbpSel = sbp.Value as ISelectionInfo;
                    if (sbpSel != null)
                    {
                        WritePartSet(file, psid_slave, sbpSel.Ids);
                    }

                    ISimProperty mbp = uso.Properties.GetByName("Master Bodies");
                    int psid_master = GetNewComponentId();
                    ISelectionInfo mbpSel = mbp.Value as ISelectionInfo;
                    if (mbpSel != null)
                    {
                        WritePartSet(file, psid_master, mbpSel.Ids);
                    }

                    string typeId = uso.Properties.GetByName("Fluid Structure coupling method").ValueString;
                    // Coupling method maps to ctype 1, 2, 3 or 5. Any other text leaves 0.
                    long fsiType_ctype = 0;

                    if (typeId == ID_Constrained_Acceleration)
                    {
                        fsiType_ctype = 1;
                    }

                    if (typeId == ID_Constrained_Acceleration_and_Velocity)
                    {
                        fsiType_ctype = 2;
                    }
                    else if (typeId == ID_Constrained_Acceleration_and_Velocity_in_Normal_Direction_only)
                    {
                        fsiType_ctype = 3;
                    }
                    else if (typeId == ID_Penalty_Coupling_allowing_erosion_in_the_Lagrangian_entities)
                    {
                        fsiType_ctype = 5;
                    }

                    string coupdId = uso.Properties.GetByName("Coupling Direction").ValueString;
                    // Coupling Direction maps to direc 1, 2 or 3. Any other text leaves 0.
                    long couplingDirection_direc = 0;

                    if (coupdId == ID_Normal_direction__compression_and_tension)
                    {
                        couplingDirection_direc = 1;
                    }
                    if (coupdId == ID_Normal_direction__compression_only)
                    {
                        couplingDirection_direc = 2;
                    }
                    if (coupdId == ID_All_Directions)
                    {
                        couplingDirection_direc = 3;
                    }

                    double pfac = System.Convert.ToDouble(uso.Properties.GetByName("Stiffness Scale factor").ValueString);

                    double frcmin = System.Convert.ToDouble(uso.Properties.GetByName("frcmin").ValueString);

                    // Leakage Control maps None to 0, Weak to 1 and Strong to 2. Any other text
                    // also stays 0.
                    long leakageControl_ileak = 0;

                    string ilId = uso.Properties.GetByName("Leakage Control").ValueString;

                    if (ilId == ID_None)
                    {
                        leakageControl_ileak = 0;
                    }
                    if (ilId == ID_Weak)
                    {
                        leakageControl_ileak = 1;
                    }
                    if (ilId == ID_Strong)
                    {
                        leakageControl_ileak = 2;
                    }

                    // norm is 1 when Normals equals ID_NoPropertyValue, and 0 for any other value.
                    int normals_norm = uso.Properties.GetByName("Normals").ValueString == ID_NoPropertyValue ? 1 : 0;

                    //Friction
                    double friction_fric = GetValue(uso as IUserLoad, "Friction", "Dimensionless");

                    //Start of Coupling
                    double start = GetValue(uso as IUserLoad, "Birth Time", "Dimensionless");

                    //End of Coupling
                    double end = GetValue(uso as IUserLoad, "Death Time", "Dimensionless");

                    //NC number of coupling points per structural shell/solid element for tied contacts
                    int nquad = System.Convert.ToInt32(uso.Properties.GetByName("Number of Coupling Points").ValueString);

                    //mcoup = 0 if none selected ... else the id of the Multi-material assignment (as Id of SET_PART_LIST)
                    long mcoup = 0;

                    // mcoup changes only for single-Eulerian-material coupling whose Material name
                    // is a key in setIds. It is then the negated set id, for example set 17 gives
                    // mcoup -17.
                    var multiMaterialOption_Material = uso.Properties.GetByName("Multi-material Option").ValueString;
                    if (multiMaterialOption_Material == ID_Coupling_with_Single_Eulerian_Material)
                    {
                        var mSp = uso.Properties.GetByName("Multi-material Option/Material");
                        if (mSp != null)
                        {
                            var mId = mSp.ValueString;
                            //find the matching part set id 
                            if (setIds != null && setIds.ContainsKey(mId))
                            {
                                mcoup = -setIds[mId];
                            }
                        }
                    }

                    // The record is written only when both body selections exist. Otherwise any
                    // set already written above stands alone.
                    if (sbpSel != null && mbpSel != null)
                    {
                        // sstyp and mstyp 0 go with slave and master being part set ids. The
                        // record id is the user object's Id, and pleak is fixed at 0.1.
                        var con = new ConstrainedLagarangeInSolid
                                      {
                                          ID = uso.Id,
                                          slave = psid_slave,
                                          master = psid_master,
                                          sstyp = 0,
                                          mstyp = 0,
                                          ctype = fsiType_ctype,
                                          nquad = nquad,
                                          direc = couplingDirection_direc,
                                          fric = friction_fric,
                                          start = start,
                                          end = end,
                                          mcoup = mcoup,
                                          pfac = pfac,
                                          frcmin = frcmin,
                                          norm = normals_norm,
                                          ileak = leakageControl_ileak,
                                          pleak = 0.1
                                      };

                        file.Write(con);
                    }
                }
            }
        }
        #endregion

        #region MultiMaterialGroups
        /// <summary>
        /// Groups the body ids of Lagrangian or ALE parts by material NameInSource and writes one
        /// part set per material. It then writes a multi-material group block and a group-list
        /// block per set. setIds returns material name to set id for the coupling writer and is
        /// always non-null on return.
        /// </summary>
        private void WriteMultiMaterialGroups(StreamWriter file, out Dictionary<string, long> setIds)
        {
            setIds = new Dictionary<string, long>();

            //find all parts of the LS material
            var allAleMaterialBodies = new Dictionary<string, List<int>>();

            foreach (var part in _parts)
            {
                // Parts whose body material is not an IMaterial are skipped and belong to no
                // group.
                var mtrl = part.Body.Material as IMaterial;
                if (mtrl != null)
                {
                    // Here the part's own ReferenceFrame and IsALE flags decide membership, rather
                    // than the body idealization used in the domain writer.
                    if (part.ReferenceFrame == ReferenceFrameEnum.Lagrangian || part.IsALE)
                    {
                        var mtrlName = mtrl.NameInSource;
                        // Bodies sharing a material name share one list. For example, bodies 3 and
                        // 8 made of "Air" give "Air" → [3, 8].
                        if (allAleMaterialBodies.ContainsKey(mtrlName))
                        {
                            allAleMaterialBodies[mtrlName].Add(part.Body.Id);
                        }
                        else
                        {
                            var list = new List<int> { part.Body.Id };
                            allAleMaterialBodies[mtrlName] = list;
                        }
                    }
                }
            }

            //write part lists for each material
            foreach (var keyValuePair in allAleMaterialBodies)
            {
                // One new component id per material. The sets are written in the dictionary's
                // enumeration order, which is also the order of the block lines below.
                int pid = GetNewComponentId();
                WritePartSet(file, pid, keyValuePair.Value);
                setIds[keyValuePair.Key] = pid;
            }

            if (setIds.Any())
            {
                // Each line is the set id right-aligned in 10 columns followed by 0 in 10 columns.
                // For example, set 25 gives "        25         0". The invariant culture keeps
                // digit formatting independent of locale.
                file.WriteLine("*ALE_MULTI-MATERIAL_GROUP");
                foreach (var keyValuePair in setIds)
                {
                    string line = keyValuePair.Value.ToString("D", CultureInfo.InvariantCulture).PadLeft(10) +
                                 0.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
                    file.WriteLine(line);
                }
            }

            //write multi-material
            if (setIds.Any())
            {
                foreach (var kvp in setIds)
                {
                    // Each set gets its own header. The card line is the set id in the first 10
                    // columns padded with 70 spaces to 80 characters, and it is written twice.
                    file.WriteLine("*SET_MULTI-MATERIAL_GROUP_LIST");

                    string line = kvp.Value.ToString("D", CultureInfo.InvariantCulture).PadLeft(10) +
                                          "".PadLeft(70);

                    file.WriteLine(line);
                    file.WriteLine(line);
                }
            }
        }
        #endregion

        #region External Loads
        /// <summary>
        /// When Access is set, sends imported Temperature and Convection loads to
        /// WriteExternalTemperatures and Pressure loads to WriteExternalPressures. All
        /// temperature-type loads are written before any pressure load, each group in
        /// Access.ExternalLoads order, and other load types are ignored.
        /// </summary>
        private void WriteExternalLoads(StreamWriter file)
        {
            if (Access != null)
            {
                var extLoads = Access.ExternalLoads.ToList();
                var extTemp = extLoads.FindAll(
                    o => o.ExternalLoadType == ExternalLoadTypeEnum.Temperature || o.ExternalLoadType == ExternalLoadTypeEnum.Convection);
                var extPre = extLoads.FindAll(o => o.ExternalLoadType == ExternalLoadTypeEnum.Pressure);

                if (extTemp.Any())
                {
                    foreach (var load in extTemp)
                    {
                        WriteExternalTemperatures(file, load);
                    }
                }
                if (extPre.Any())
                {
                    foreach (var load in extPre)
                    {
                        WriteExternalPressures(file, load);
                    }
                }
            }
        }
        #endregion
    }
}
