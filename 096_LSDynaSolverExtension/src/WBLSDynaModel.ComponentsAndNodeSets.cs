/*
 * Writes LS-DYNA set keywords for loads, contacts and reinforcement, and builds the connection
 * nodes that tie remote points into the model. Most methods allocate an id with GetNewComponentId,
 * write a part, node, element or segment set under it through WritePartSet, fWriteNodeSet,
 * FwriteElementsSet or WriteSegmentSet, and hand the id back through an out parameter so the
 * caller can cite it in the keyword it writes next. Named selections instead reuse an existing id
 * from GetComponentLsdynaId and write nothing. Connection nodes take a remote point's local
 * offsets, rotate them through a coordinate system's axes, add its origin and convert the result
 * to the unit system's length unit.
 */
namespace LSDynaSolverExtension
{
    using Melmedex.ACT.Interfaces.Analysis;
    using Melmedex.ACT.Interfaces.Common;
    using Melmedex.ACT.Interfaces.Geometry;
    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Interfaces.Mesh;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.Core.Units;
    using global::LSDynaSolverExtension.KeyWords.Constrained;
    using global::LSDynaSolverExtension.KeyWords.Contact;
    using global::LSDynaSolverExtension.KeyWords.Control;
    using global::LSDynaSolverExtension.KeyWords.Database;
    using global::LSDynaSolverExtension.KeyWords.Define;
    using global::LSDynaSolverExtension.KeyWords.Element;
    using global::LSDynaSolverExtension.KeyWords.Initial;
    using global::LSDynaSolverExtension.KeyWords.Load;
    using global::LSDynaSolverExtension.KeyWords.Node;
    using global::LSDynaSolverExtension.KeyWords.Part;
    using global::LSDynaSolverExtension.KeyWords.Section;
    using MechanicalTools;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;

    #region Main model

    public partial class WBLSDynaModel
    {
        /// <summary>
        /// Splits bodies into two part sets: wire bodies go to sid1 and solid bodies to sid2. Both
        /// ids are allocated on entry, but a set is written only when its list is non-empty, so the
        /// caller may get an id with no set behind it.
        /// </summary>
        private void WriteReinforcementComponentForDataObject(ISingleScopedContactDataObject obj, StreamWriter file, out int sid1, out int sid2)
        {
            sid1 = GetNewComponentId();
            sid2 = GetNewComponentId();
            var rebars = obj.GeometrySelection.Ids.ToList();
            List<int> plates = new List<int>();
            List<int> bodies = new List<int>();
            // An empty selection makes every body of every part in every assembly a candidate; the
            // type filter below then splits them into wires and solids.
            if (!rebars.Any())
            {
                foreach (var asmb in _analysis.GeoData.Assemblies)
                {
                    foreach (var prt in asmb.Parts)
                    {
                        foreach (var bdy in prt.Bodies)
                        {
                            var currentPart = bdy as IGeoEntity;
                            if (null != currentPart)
                                rebars.Add(currentPart.Id);
                        }
                    }
                }
            }
            else
            {
                // With a selection, each non-wire body in the whole model is added whatever was
                // selected, so solids always become plate candidates. Wire bodies are added only
                // when their id is already in the selection.
                foreach (var asmb in _analysis.GeoData.Assemblies)
                {
                    foreach (var prt in asmb.Parts)
                    {
                        foreach (var bdy in prt.Bodies)
                        {
                            var b = bdy as IGeoEntity;
                            {
                                if (null != b)
                                {
                                    if (bdy.BodyType == GeoBodyTypeEnum.GeoBodyWire)
                                    {
                                        if (rebars.Contains(b.Id))
                                            rebars.Add(b.Id);
                                    }
                                    else
                                        rebars.Add(b.Id);
                                }
                            }
                        }
                    }
                }
            }
            // Ids that do not resolve to a body are dropped, and so are suppressed bodies. Bodies
            // that are neither wire nor solid fall into neither list.
            foreach (var _id in rebars)
            {
                var comp = _analysis.GeoData.GeoEntityById(_id) as IGeoBody;
                if (null != comp)
                {
                    if (comp.BodyType == GeoBodyTypeEnum.GeoBodyWire && comp.Suppressed == false)
                    {
                        bodies.Add(_id);
                    }
                    if (comp.BodyType == GeoBodyTypeEnum.GeoBodySolid && comp.Suppressed == false)
                    {
                        plates.Add(_id);
                    }
                }
            }
            if (plates.Any())
            {
                WritePartSet(file, sid2, plates);
            }
            if (bodies.Any())
            {
                WritePartSet(file, sid1, bodies);
            }
        }

        /// <summary>
        /// Resolves a load's scoping to an LS-DYNA set id in nsid. Before a new run or a full
        /// restart, a named selection reuses the id of its already-written set. Any other scoping
        /// writes a fresh set of the kind named by ctype. For Part, no set is written: nsid is the
        /// part id of the first component.
        /// </summary>
        protected void WriteSingleComponentForDataObject(IUserLoad obj, StreamWriter file, ComponentType ctype, out int nsid)
        {
            SelectionType stype;
            int[] ComponentIds = GetComponentIds(obj, out stype);
            nsid = 0;
            // Under other restart types a named selection falls through to the code below, and a
            // new set is written from its component ids as for a direct geometry pick.
            if (stype == SelectionType.NamedSelection)
            {
                if ((this.RestartType == RestartTypeEnum.None) || (this.RestartType == RestartTypeEnum.FullRestart))
                {
                    // A named selection that resolves to no component ids throws
                    // InvalidProgramException instead of yielding set id 0.
                    if ((ComponentIds != null) && (ComponentIds.Length > 0))
                    {
                        int NamedSelectionId;
                        // Walks the property tree Geometry, then DefineBy, then NamedSelection. If
                        // any group along the way is missing or of the wrong type, the method
                        // returns with nsid still 0.
                        ISimProperty property = obj.Properties.GetByName("Geometry");
                        if (property != null)
                        {
                            ISimPropertyGroup group = property as ISimPropertyGroup;
                            if (group == null)
                            {
                                return;
                            }
                            ISimProperty property2 = group.Properties.GetByName("DefineBy");
                            if (property2 == null)
                            {
                                return;
                            }
                            ISimPropertyGroup group2 = property2 as ISimPropertyGroup;
                            if (group2 == null)
                            {
                                return;
                            }
                            ISimProperty property3 = group2.Properties.GetByName("NamedSelection");
                            ISelectionInfo info = property3.Value as ISelectionInfo;
                            if (info == null)
                            {
                                return;
                            }
                            nsid = GetComponentLsdynaId(info.Id);
                            return;
                        }
                        else
                        {
                            // Without a Geometry property, the "Named Selection" property value is
                            // converted to an int and used directly as the selection id.
                            NamedSelectionId = Convert.ToInt32(obj.Properties.GetByName("Named Selection").Value);
                            nsid = GetComponentLsdynaId(NamedSelectionId);
                            return;
                        }
                    }
                    throw new InvalidProgramException();
                }
            }
            nsid = 0;
            // The ctype checks are independent ifs, and each match allocates its own id. A ctype
            // matching none of them leaves nsid at 0 and writes nothing to the file.
            if (ctype == ComponentType.NodeComponent)
            {
                nsid = GetNewComponentId();
                fWriteNodeSet(file, nsid, ComponentIds, SelectionTypeEnum.GeometryEntities);
            }
            if (ctype == ComponentType.ElementComponent)
            {
                nsid = GetNewComponentId();
                FwriteElementsSet(file, nsid, ComponentIds);
            }
            if (ctype == ComponentType.SegmentComponent)
            {
                nsid = GetNewComponentId();
                // Segment sets are written with ShellFaceTypeEnum.SchedulePinball instead of a
                // face taken from the object.
                this.WriteSegmentSet(file, nsid, ComponentIds, MechanicalTools.ShellFaceTypeEnum.SchedulePinball);
            }
            if (ctype == ComponentType.PartComponent)
            {
                nsid = GetNewComponentId();
                WritePartSet(file, nsid, ComponentIds);
            }
            // An empty id list leaves nsid at 0. Otherwise only the first id is used, and any
            // further parts are ignored.
            if (ctype == ComponentType.Part)
            {
                if (ComponentIds.Length > 0)
                {
                    nsid = GetPartLsdynaId(ComponentIds[0]);
                }
            }
        }

        /// <summary>
        /// Property-group version of the load overload above. It has no restart check, reads the
        /// selection straight from the Geometry property's value, and has no element-set branch.
        /// </summary>
        protected void WriteSingleComponentForDataObject(ISimPropertyGroup obj, StreamWriter file, ComponentType ctype, out int nsid)
        {
            SelectionType stype;
            int[] ComponentIds = GetComponentIds(obj, out stype);
            // For a named selection, nsid becomes 0 when the Geometry value is not an
            // ISelectionInfo. An empty id list throws, as in the other overload.
            if (stype == SelectionType.NamedSelection)
            {
                if ((ComponentIds != null) && (ComponentIds.Length > 0))
                {
                    ISimProperty property = obj.Properties.GetByName("Geometry");
                    ISelectionInfo info = property.Value as ISelectionInfo;
                    if (info != null)
                    {
                        int NamedSelectionId = info.Id;
                        nsid = GetComponentLsdynaId(NamedSelectionId);
                    }
                    else
                    {
                        nsid = 0;
                    }
                    return;
                }
                throw new InvalidProgramException();
            }
            nsid = 0;
            if (ctype == ComponentType.NodeComponent)
            {
                nsid = GetNewComponentId();
                fWriteNodeSet(file, nsid, ComponentIds, SelectionTypeEnum.GeometryEntities);
            }
            if (ctype == ComponentType.SegmentComponent)
            {
                nsid = GetNewComponentId();
                this.WriteSegmentSet(file, nsid, ComponentIds, MechanicalTools.ShellFaceTypeEnum.SchedulePinball);
            }
            if (ctype == ComponentType.PartComponent)
            {
                nsid = GetNewComponentId();
                WritePartSet(file, nsid, ComponentIds);
            }
            if (ctype == ComponentType.Part)
            {
                if (ComponentIds.Length > 0)
                {
                    nsid = GetPartLsdynaId(ComponentIds[0]);
                }
            }
        }

        /// <summary>
        /// Writes the mobile (sid1) and reference (sid2) sets of a two-sided contact. It also
        /// returns the set-type codes sstyp and mstyp, which tell the contact keyword how to read
        /// each set.
        /// </summary>
        private void WriteContactComponentsForDataObject(IDualScopedContactDataObject obj, StreamWriter file, out int sid1, out int sid2, out int sstyp, out int mstyp)
        {
            var msel = obj.MobileGeometry;
            var rsel = obj.ReferenceGeometry;
            var msel_type = obj.MobileGeometry.GeometrySelectionType();
            var rsel_type = obj.ReferenceGeometry.GeometrySelectionType();
            var msel_gtype = GetGeometryType(obj.MobileGeometry);
            var rsel_gtype = GetGeometryType(obj.ReferenceGeometry);
            var contactshell = obj.ContactShellFace;
            var targetshell = obj.TargetShellFace;
            // The reference type code follows the set written further down: faces get 0 with a
            // segment set, bodies get 2 with a part set, and any other geometry also gets 0.
            switch (rsel_gtype)
            {
                case Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoFace: mstyp = 0; break;
                case Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoBody: mstyp = 2; break;
                default: mstyp = 0; break;
            }
            // For a mobile face, one-way or asymmetric behaviour, or a set breakability, gives
            // code 0 and the segment set is used. Otherwise code 4 selects the node set. Bodies
            // give 2 for a part set; edges and anything else give 4 for a node set.
            switch (msel_gtype)
            {
                case Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoFace:
                    if (obj.ContactBehavior == ContactBehaviorEnum.ForceOneWayContact || obj.ContactBehavior == ContactBehaviorEnum.TreatAsAsymmetric)
                        sstyp = 0;
                    else if (obj.ContactBreakability != null)
                        sstyp = 0;
                    else sstyp = 4;
                    break;
                case Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoBody: sstyp = 2; break;
                case Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoEdge: sstyp = 4; break;
                default: sstyp = 4; break;
            }
            // A selection of type Unknown maps its own Id to an existing set through
            // GetComponentLsdynaId, and no set is written for it.
            if (msel_type == GeometrySelectionTypeEnum.Unknown)
            {
                sid1 = msel.Id;
                sid1 = this.GetComponentLsdynaId(sid1);
            }
            else
            {
                sid1 = this.GetNewComponentId();
                // One-way and asymmetric contacts write exactly one set whose kind matches the
                // geometry: segments for faces, nodes for edges, parts for bodies.
                if (obj.ContactBehavior == ContactBehaviorEnum.ForceOneWayContact | obj.ContactBehavior == ContactBehaviorEnum.TreatAsAsymmetric)
                {
                    switch (msel_gtype)
                    {
                        case Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoFace:
                            this.WriteSegmentSet(file, sid1, msel.Ids, contactshell);
                            break;

                        case Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoEdge:
                            this.fWriteNodeSet(file, sid1, msel.Ids, SelectionTypeEnum.GeometryEntities);
                            break;

                        case Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoBody:
                            this.WritePartSet(file, sid1, msel.Ids);
                            break;

                        default: this.fWriteNodeSet(file, sid1, msel.Ids, SelectionTypeEnum.GeometryEntities); break;
                    }
                }
                else
                {
                    if (msel_gtype != Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoBody)
                    {
                        // A face with breakability gets only a segment set, which matches sstyp 0
                        // chosen above.
                        if (msel_gtype == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoFace & obj.ContactBreakability != null)
                        {
                            this.WriteSegmentSet(file, sid1, msel.Ids, contactshell);
                        }
                        else
                        {
                            // Symmetric face contact without breakability writes a node set and a
                            // segment set under the same sid1, and sstyp 4 points the keyword at
                            // the node set. Edges and other geometry get only the node set.
                            this.fWriteNodeSet(file, sid1, msel.Ids, SelectionTypeEnum.GeometryEntities);
                            if (msel_gtype == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoFace)
                            {
                                this.WriteSegmentSet(file, sid1, msel.Ids, contactshell);
                            }
                        }

                    }
                    else
                    {
                        this.WritePartSet(file, sid1, msel.Ids);
                    }
                }
            }
            if (rsel_type == GeometrySelectionTypeEnum.Unknown)
            {
                sid2 = rsel.Id;
                sid2 = this.GetComponentLsdynaId(sid2);
            }
            else
            {
                sid2 = this.GetNewComponentId();
                // Reference faces and edges become a node set in 2D and a segment set with the
                // target shell face in 3D. Reference bodies become a part set.
                if (rsel_gtype != Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoBody)
                {
                    if (this.Is2DAnalysis)
                    {
                        this.fWriteNodeSet(file, sid2, rsel.Ids, SelectionTypeEnum.GeometryEntities);
                    }
                    else
                    {
                        this.WriteSegmentSet(file, sid2, rsel.Ids, targetshell);
                    }
                }
                else
                {
                    this.WritePartSet(file, sid2, rsel.Ids);
                }
            }
        }

        /// <summary>
        /// Only runs for 3D analyses, and only checks active contacts. Each rejected contact is
        /// added to _badcontacts and reported through WriteMechanicalErrorMessage. The edge/vertex
        /// test needs a non-body reference, while the bonded test needs a body reference, so a
        /// contact is added at most once.
        /// </summary>
        private void CheckUnsupportedContacts()
        {
            if (!this.Is2DAnalysis)
            {
                string message;
                foreach (var s in this._contacts)
                {
                    if (s.Active())
                    {
                        var ctype = s.ContactType;
                        var msel = s.MobileGeometry;
                        var rsel = s.ReferenceGeometry;
                        var msel_gtype = GetGeometryType(s.MobileGeometry);
                        var rsel_gtype = GetGeometryType(s.ReferenceGeometry);
                        if ((rsel_gtype == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoEdge) || (rsel_gtype == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoVertex))
                        {
                            if (rsel_gtype == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoEdge)
                            {
                                message = LSDynaSolverExtension.ID_BadEdgeContacts;
                                this._badcontacts.Add(s);
                                this.WriteMechanicalErrorMessage(message);
                            }
                            else if (rsel_gtype == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoVertex)
                            {
                                message = LSDynaSolverExtension.ID_BadVertexContacts;
                                this._badcontacts.Add(s);
                                this.WriteMechanicalErrorMessage(message);
                            }
                        }
                        // A bonded contact with bodies on both sides is rejected. A bonded contact
                        // between a body and a face passes.
                        if (ctype == ContactTypeEnum.Bonded && msel_gtype == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoBody && rsel_gtype == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoBody)
                        {
                            message = LSDynaSolverExtension.ID_BadBodyBodyBondedContacts;
                            this.WriteMechanicalErrorMessage(message);
                            this._badcontacts.Add(s);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Computes the connection node only to get its id, which is the remote point's NodeId or
        /// 0. Nothing is written to the file.
        /// </summary>
        private void LinkConnectionNode(IDualScopedDataObject obj, ICoordinateSystem csys, Constants.LocationEnum location, out long nodeid)
        {
            Node cn = GetConnectionNode(obj, csys, location);
            nodeid = cn.ID;
        }

        /// <summary>
        /// Writes the connection node, then a node set that pairs it with firstnodeid. The out
        /// nodeid is firstnodeid, not the connection node's id.
        /// </summary>
        private void WriteAndLinkConnectionNodeToSingleEntity(IDualScopedDataObject obj, ICoordinateSystem csys, int remotid, StreamWriter file, Constants.LocationEnum location, out long nodeid, int firstnodeid)
        {
            Node cn = GetConnectionNode(obj, csys, location);
            file.Write(cn);
            nodeid = firstnodeid;
            int nsid = GetNewComponentId();
            List<int> list = new List<int> { (int)cn.ID, firstnodeid };
            fWriteNodeSet(file, nsid, list, SelectionTypeEnum.MeshNodes);
            // Attachment defaults to rigid when the object carries no attachment info or the
            // location is neither reference nor mobile.
            AttachmentTypeEnum att = AttachmentTypeEnum.Rigid;
            var jo = obj as IDualAttachedDataObject;
            if (null != jo)
            {
                switch (location)
                {
                    case Constants.LocationEnum.Reference:
                        {
                            att = jo.ReferenceGeometryAttachment;
                            break;
                        }
                    case Constants.LocationEnum.Mobile:
                        {
                            att = jo.MobileGeometryAttachment;
                            break;
                        }
                }
            }
            // A nodal-set constraint with dof 7 is written only for a rigid attachment whose first
            // node does not already belong to a rigid-behaviour body. Otherwise the node set stays
            // without a constraint.
            if (!IsNodePartOfRigidBody(firstnodeid) && att == AttachmentTypeEnum.Rigid)
            {
                ConstrainedNodSet cn1 = new ConstrainedNodSet { nsid = nsid, dof = 7 };
                file.Write(cn1);
            }
        }

        /// <summary>
        /// Returns true as soon as any body that owns the node has an idealization with
        /// RigidBehavior stiffness. Ids that are not bodies are skipped. A node with no bodies
        /// gives false.
        /// </summary>
        private bool IsNodePartOfRigidBody(int nodeid)
        {
            var node = Mesh.NodeById(nodeid);
            var bindies = node.BodyIds;
            foreach (var b in bindies)
            {
                var body = _analysis.GeoData.GeoEntityById(b) as IGeoBody;
                if (null != body)
                {
                    var mod = Access.ModelIdealizationByBody(body);
                    if (mod.StiffnessBehavior == StiffnessTypeEnum.RigidBehavior)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the node at the remote point on the chosen side. If that side is not an
        /// IRemotePoint, the offsets stay zero and the node id stays 0, so the node sits at the
        /// csys origin, or at zero without a csys.
        /// </summary>
        private Node GetConnectionNode(IDualScopedDataObject obj, ICoordinateSystem csys, Constants.LocationEnum location)
        {
            Quantity[] remote_comp = new Quantity[] {
                new Quantity(0, "mm"),
                new Quantity(0, "mm"),
                new Quantity(0, "mm") };
            long remote_nodeid = 0;
            if (location == Constants.LocationEnum.Reference)
            {
                var remote = obj.ReferenceGeometry as IRemotePoint;
                remote_comp = GetRemotePointQuantityComponents(remote);
                if (remote != null)
                {
                    remote_nodeid = remote.NodeId;
                }
            }
            else if (location == Constants.LocationEnum.Mobile)
            {
                var remote = obj.MobileGeometry as IRemotePoint;
                remote_comp = GetRemotePointQuantityComponents(remote);
                if (remote != null)
                {
                    remote_nodeid = remote.NodeId;
                }
            }
            var unit = GetCurrentUnitFromQuantityName("Length");
            var lengthunit = GetLengthUnitForUnitSystem();
            var x1 = remote_comp[0];
            var y1 = remote_comp[1];
            var z1 = remote_comp[2];

            var x = new Quantity(0, unit);
            var y = new Quantity(0, unit);
            var z = new Quantity(0, unit);

            // With a csys, each global component is the sum of the local offsets times that
            // component of the X, Y and Z axes. Example: origin (10,0,0), X axis (0,1,0), Y axis
            // (-1,0,0), Z axis (0,0,1) and offsets (2,3,0) give x1 = -3, y1 = 2, z1 = 0, so the
            // node lands at (7,2,0). Without a csys, the offsets are used as global coordinates.
            if (csys != null)
            {
                // The origin's raw numbers are read in the current length unit, while the offsets
                // keep their own Quantity units. The additions below rely on Quantity arithmetic
                // to reconcile the two.
                var origin = csys.Origin.ToArray();
                x = new Quantity(origin[0], unit);
                y = new Quantity(origin[1], unit);
                z = new Quantity(origin[2], unit);

                var ha = remote_comp;
                x1 = ha[0] * csys.XAxis.ToArray()[0] + ha[1] * csys.YAxis.ToArray()[0] + ha[2] * csys.ZAxis.ToArray()[0];
                y1 = ha[0] * csys.XAxis.ToArray()[1] + ha[1] * csys.YAxis.ToArray()[1] + ha[2] * csys.ZAxis.ToArray()[1];
                z1 = ha[0] * csys.XAxis.ToArray()[2] + ha[1] * csys.YAxis.ToArray()[2] + ha[2] * csys.ZAxis.ToArray()[2];
            }
            // Coordinates are converted to the unit system's length unit, which is the unit the
            // keyword file is written in.
            Node cn = new Node()
            {
                x = (x + x1).GetConvertedValue(lengthunit),
                y = (y + y1).GetConvertedValue(lengthunit),
                z = (z + z1).GetConvertedValue(lengthunit),
                ID = remote_nodeid
            };
            return cn;
        }

        /// <summary>
        /// A null remote point yields zero offsets in millimetres, and these add to the origin
        /// without moving it.
        /// </summary>
        private static Quantity[] GetRemotePointQuantityComponents(IRemotePoint remote)
        {
            Quantity[] components = new Quantity[] {
                new Quantity(0, "mm"),
                new Quantity(0, "mm"),
                new Quantity(0, "mm") };
            if (remote != null)
            {
                components[0] = remote.LocationX;
                components[1] = remote.LocationY;
                components[2] = remote.LocationZ;
            }
            return components;
        }

        /// <summary>
        /// Same zero default as above, but the offsets come from the wrapper's GetXc, GetYc and
        /// GetZc.
        /// </summary>
        private static Quantity[] GetRemotePointQuantityComponents(RemotePointWrapper remote)
        {
            Quantity[] components = new Quantity[] {
                new Quantity(0, "mm"),
                new Quantity(0, "mm"),
                new Quantity(0, "mm") };
            if (remote != null)
            {
                components[0] = remote.GetXc();
                components[1] = remote.GetYc();
                components[2] = remote.GetZc();
            }
            return components;
        }

        /// <summary>
        /// A remote point used for direct scoping that has mesh nodes returns its first node in
        /// place. That node's coordinates are scaled by _lengthfac rather than converted through
        /// Quantity. Otherwise the node is built as in the other overload, using the wrapper's own
        /// coordinate system.
        /// </summary>
        private Node GetConnectionNode(RemotePointWrapper remotePoint)
        {
            if (remotePoint.IsUsedForDirectScoping)
            {
                if (remotePoint.NodesIds != null && remotePoint.NodesIds.Any())
                {
                    var nodeid = remotePoint.NodesIds.First();
                    var node = Mesh.NodeById(nodeid);
                    var hh = new Node();
                    hh.ID = nodeid;
                    hh.x = node.X * _lengthfac;
                    hh.y = node.Y * _lengthfac;
                    hh.z = node.Z * _lengthfac;
                    return hh;
                }
            }
            Quantity[] remote_comp = GetRemotePointQuantityComponents(remotePoint);
            var unit = GetCurrentUnitFromQuantityName("Length");
            var lengthunit = GetLengthUnitForUnitSystem();
            var x1 = remote_comp[0];
            var y1 = remote_comp[1];
            var z1 = remote_comp[2];
            var remote_nodeid = remotePoint.NodeId;
            var csys = remotePoint.CoordinateSystem;

            var x = new Quantity(0, unit);
            var y = new Quantity(0, unit);
            var z = new Quantity(0, unit);

            if (csys != null)
            {
                var origin = csys.Origin.ToArray();
                x = new Quantity(origin[0], unit);
                y = new Quantity(origin[1], unit);
                z = new Quantity(origin[2], unit);

                var ha = remote_comp;
                x1 = ha[0] * csys.XAxis.ToArray()[0] + ha[1] * csys.YAxis.ToArray()[0] + ha[2] * csys.ZAxis.ToArray()[0];
                y1 = ha[0] * csys.XAxis.ToArray()[1] + ha[1] * csys.YAxis.ToArray()[1] + ha[2] * csys.ZAxis.ToArray()[1];
                z1 = ha[0] * csys.XAxis.ToArray()[2] + ha[1] * csys.YAxis.ToArray()[2] + ha[2] * csys.ZAxis.ToArray()[2];
            }
            Node cn = new Node()
            {
                x = (x + x1).GetConvertedValue(lengthunit),
                y = (y + y1).GetConvertedValue(lengthunit),
                z = (z + z1).GetConvertedValue(lengthunit),
                ID = remote_nodeid
            };
            return cn;
        }

        /// <summary>
        /// Writes *SET_NODE_LIST, then the set id right-aligned in 10 columns, then the unique node
        /// ids, ten columns each and eight to a line. The ids come out in HashSet enumeration
        /// order, not sorted.
        /// </summary>
        private void WriteNodeSet(StreamWriter file, int nsid, IEnumerable<int> ids, SelectionTypeEnum type)
        {
            int k = 0;
            string components = "";
            file.WriteLine("*SET_NODE_LIST");
            var aa = nsid.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
            file.WriteLine(aa);
            HashSet<int> nodeids = new HashSet<int>();
            if (type == SelectionTypeEnum.GeometryEntities)
            {
                foreach (var id in ids)
                {
                    // Regions with no nodes are skipped. A node shared by several regions is
                    // written only once.
                    IMeshRegion region = this.Mesh.MeshRegionById(id);
                    if (region.NodeCount > 0)
                    {
                        var nodeids_ = region.NodeIds;
                        if (nodeids_ != null)
                            foreach (var nod in nodeids_)
                            {
                                nodeids.Add(nod);
                            }
                    }
                }
            }
            // Mesh-node ids are taken as they are, with duplicates removed.
            if (type == SelectionTypeEnum.MeshNodes)
            {
                nodeids.UnionWith(ids);
            }
            // k counts written columns, so a newline follows every eighth id, when k reaches a
            // multiple of 80.
            foreach (var i in nodeids)
            {
                k += 10;
                components += i.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
                if ((k % 80) == 0) { components += "\n"; }
            }
            // When the id count is a multiple of eight, the last line already ends in a newline,
            // so plain Write is used. Otherwise WriteLine closes the partial line. Example: 10 ids
            // make k = 100, a break after the eighth id, and WriteLine ends the second line. An
            // empty set gives k = 0 and writes no data line.
            if ((k % 80) == 0)
            {
                file.Write(components);
            }
            else
            {
                file.WriteLine(components);
            }
        }

        /// <summary>
        /// Same output as WriteNodeSet, but builds the id text in a StringBuilder. For geometry
        /// entities, the node set is replaced by the one GetNodesIdsFromRegionIds returns.
        /// </summary>
        private void fWriteNodeSet(StreamWriter file, int nsid, IEnumerable<int> ids, SelectionTypeEnum type)
        {
            int k = 0;
            var components = new StringBuilder();
            file.WriteLine("*SET_NODE_LIST");
            var aa = nsid.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
            file.WriteLine(aa);
            var nodeids = new HashSet<int>();
            if (type == SelectionTypeEnum.GeometryEntities)
            {
                nodeids = GetNodesIdsFromRegionIds(ids.ToList());
            }
            if (type == SelectionTypeEnum.MeshNodes)
            {
                nodeids.UnionWith(ids);
            }
            foreach (var i in nodeids)
            {
                k += 10;

                components.Append(i.ToString("D", CultureInfo.InvariantCulture).PadLeft(10));

                if ((k % 80) == 0) { components.Append("\n"); }
            }
            // Same line-ending rule as WriteNodeSet: a count that is a multiple of eight,
            // including zero, already ends with a newline.
            if ((k % 80) == 0)
            {
                file.Write(components.ToString());
            }
            else
            {
                file.WriteLine(components.ToString());
            }
        }
    }
    #endregion
}
