/*
 * Translates boundary conditions, joints, couplings and springs into LS-DYNA keyword blocks and
 * writes them to an open StreamWriter. Each Write method walks one instance collection
 * (_rotations, _simpleSupports, _joints, _couplings or _springs) and skips items that are
 * suppressed or inactive. It then writes, in order, the node sets or nodes that later keywords
 * refer to, followed by the constraint, material, part, section or element. Node, set, part,
 * element and curve ids come from shared counters, so every call consumes fresh ids. Joints that
 * cannot be mapped or that have separated ends are collected in _unsupportedjoints and
 * _noncoincidentsjoints and reported as errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.Core.Units;
using MechanicalTools;
using LSDynaSolverExtension.Constants;
using LSDynaSolverExtension.KeyWords.Section;
using LSDynaSolverExtension.KeyWords.Part;
using LSDynaSolverExtension.KeyWords.Mat;
using LSDynaSolverExtension.KeyWords.Node;
using LSDynaSolverExtension.KeyWords.Element;
using LSDynaSolverExtension.KeyWords.Boundary;
using LSDynaSolverExtension.KeyWords.Constrained;
using LSDynaSolverExtension.KeyWords.Set;
using LSDynaSolverExtension.KeyWords.Define;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension
{
    /// <remarks>
    /// Maintains an LS-DYNA model of a Workbench-based Melmedex Mechanical DataModel structure within LS-DYNA solver extension.
    /// </remarks>
    public partial class WBLSDynaModel
    {
        #region 3h. Generate Boundary Conditions Blocks for LS-DYNA
        /// <summary>
        /// For each unsuppressed rotation, writes its scoped nodes as a node set and then a
        /// *BOUNDARY_SPC_SET on that set. Only rotational DOFs are constrained, and only those
        /// whose component key exists in LoadVariation. For example, keys RotationComponentX and
        /// RotationComponentZ give dofrx=1, dofry=0 and dofrz=1, and all translations stay free.
        /// </summary>
        private void WriteRotations(StreamWriter file)
        {
            foreach (IBoundaryLoadDataObject rotation in _rotations)
            {
                if (!rotation.Suppressed)
                {
                    int nsidRotX;
                    // The node set has to be written and its id obtained before the SPC is built,
                    // because the SPC card only refers to the set by nsid.
                    WriteSingleComponentForDataObject(
                        rotation, file, ComponentType.NodalComponent, out nsidRotX);

                    // Only the presence of each key is tested; the value stored under it is never
                    // read, so a key with any value still constrains that axis.
                    Dictionary<string, object> properties = rotation.LoadVariation;

                    long dofrx = 0;
                    long dofry = 0;
                    long dofrz = 0;

                    if (properties.ContainsKey("RotationComponentX"))
                    {
                        dofrx = 1;
                    }
                    if (properties.ContainsKey("RotationComponentY"))
                    {
                        dofry = 1;
                    }
                    if (properties.ContainsKey("RotationComponentZ"))
                    {
                        dofrz = 1;
                    }

                    // Starts from the Id of the load's own coordinate system, so rotations can be
                    // given in a local frame.
                    int cid = rotation.CoordinateSystem.Id;

                    // LS-DYNA reads cid 0 as the global system, so a global coordinate system is
                    // written as 0 whatever its own Id is.
                    if (MechanicalTools.MeshDataExtensionMethods.IsGlobal(rotation.CoordinateSystem))
                    {
                        cid = 0;
                    }

                    BoundarySpc boundarySpc = new BoundarySpc()
                    {
                        nsid = nsidRotX,
                        dofrx = dofrx,
                        dofry = dofry,
                        dofrz = dofrz,
                        cid = cid,
                    };

                    // Adding the SET option makes the card *BOUNDARY_SPC_SET, so nsid is read as a
                    // node set id and not as a single node.
                    boundarySpc.Options.Add("SET");
                    file.Write(boundarySpc);
                }
            }

        }

        /// <summary>
        /// For each unsuppressed simple support, writes its nodes as a node set and a
        /// *BOUNDARY_SPC_SET that fixes x, y and z translation while leaving all three rotations
        /// free.
        /// </summary>
        private void WriteSimplySupported(StreamWriter file)
        {
            foreach (IBoundaryLoadDataObject simpleSupport in _simpleSupports)
            {
                if (!simpleSupport.Suppressed)
                {
                    int nsid;
                    // As in WriteRotations, the set is written first so that the SPC below can
                    // refer to the returned nsid.
                    WriteSingleComponentForDataObject(simpleSupport, file, ComponentType.NodalComponent, out nsid);

                    BoundarySpc boundarySpc = new BoundarySpc()
                    {
                        nsid = nsid,
                        dofx = 1,
                        dofy = 1,
                        dofz = 1
                    };
                    // The SET option is needed here too; without it the nsid would be taken as a
                    // node id.
                    boundarySpc.Options.Add("SET");
                    file.Write(boundarySpc);
                }
            }
        }
        #endregion

        #region 3j. Generate MECHANICAL BASE END CONNECTIONS Block for LS-DYNA

        /// <summary>
        /// For each active joint, picks the *CONSTRAINED_JOINT option for its type. Supported
        /// joints get two extra nodes at each end, placed along two axes of the reference
        /// coordinate system. These nodes are bound to the rigid parts on each side and written as
        /// the six joint nodes. Bearing, None and any type not listed leave the string empty, so
        /// the joint is added to _unsupportedjoints and an error is reported. Joints with a zero
        /// part id on either side are skipped without any message.
        /// </summary>
        private void WriteJoints(StreamWriter file)
        {
            foreach (IJointDataObject joint in _joints)
            {
                // Active() is used here where loads test Suppressed, so joints that are not active
                // produce no output and no error.
                if (joint.Active())
                {
                    JointTypeEnum jointType = joint.JointType;
                    string jointLSDYNATypeString = "";

                    // The chosen string becomes the keyword option. For example, Slider gives
                    // *CONSTRAINED_JOINT_TRANSLATIONAL and Fixed gives *CONSTRAINED_JOINT_LOCKING.
                    switch (jointType)
                    {
                        case JointTypeEnum.Fixed:
                            jointLSDYNATypeString = "LOCKING";
                            break;
                        case JointTypeEnum.Revolute:
                            jointLSDYNATypeString = "REVOLUTE";
                            break;
                        case JointTypeEnum.Slider:
                            jointLSDYNATypeString = "TRANSLATIONAL";
                            break;
                        case JointTypeEnum.Cylindrical:
                            jointLSDYNATypeString = "CYLINDRICAL";
                            break;
                        case JointTypeEnum.Universal:
                            jointLSDYNATypeString = "UNIVERSAL";
                            break;
                        case JointTypeEnum.Spherical:
                            jointLSDYNATypeString = "SPHERICAL";
                            break;
                        case JointTypeEnum.Planar:
                            jointLSDYNATypeString = "PLANAR";
                            break;
                        // Bearing and None leave the string empty on purpose, which sends them to
                        // the unsupported branch below.
                        case JointTypeEnum.Bearing:
                            break;
                        case JointTypeEnum.None:
                            break;
                    }


                    if (jointLSDYNATypeString != "")
                    {

                        ConstrainedJoint joint2 = new ConstrainedJoint()
                        {
                            MainOption = jointLSDYNATypeString,
                        };

                        ICoordinateSystem refCS = joint.ReferenceCoordinateSystem;
                        ICoordinateSystem moCS = joint.MobileCoordinateSystem;
                        int pid;
                        int pid2;
                        bool isrefFaceless;
                        bool ismoFaceless;
                        // Returns the LS-DYNA part ids of the reference and mobile sides. Zero
                        // means that side could not be resolved. The faceless flags are not used
                        // by joints.
                        GetConnectionInfo(joint, out pid, out pid2, out isrefFaceless, out ismoFaceless);
                        // Both sides need a part id, because each offset node set must be bound to
                        // a real part by *CONSTRAINED_EXTRA_NODES_SET.
                        if ((pid!=0) && (pid2!=0))
                        {

                            // Lines that begin with $ are comments in an LS-DYNA keyword file.
                            // They bracket the joint's cards so its output can be found by name.
                            string comment = "$*********** Create Joint " + joint.Name + " ***********\n";
                            file.Write(comment);

                            // The base positions of the joint on each side, taken from the
                            // reference and mobile coordinate systems. They become n1 and n2.
                            Node refnode = GetConnectionNode(joint, refCS, LocationEnum.Reference);
                            Node mobilenode = GetConnectionNode(joint, moCS, LocationEnum.Mobile);

                            // Always two direction vectors. Which axis of the reference system
                            // comes first depends on the joint type (see GetJointAxes).
                            QuantityVector3f[] axeistocreate = GetJointAxes(joint);
                            QuantityVector3f vector1 = axeistocreate[0];
                            QuantityVector3f vector2 = axeistocreate[1];
                            // Four new nodes: the reference and mobile base nodes, each offset
                            // once along the first axis and once along the second. Each pair that
                            // shares an axis gets the same offset, so the pair is coincident
                            // whenever the two base nodes coincide.
                            Node node1w1 = GetNewNodeOffsetByVector(refnode, vector1);
                            Node node1w2 = GetNewNodeOffsetByVector(mobilenode, vector1);
                            Node node2w1 = GetNewNodeOffsetByVector(refnode, vector2);
                            Node node2w2 = GetNewNodeOffsetByVector(mobilenode, vector2);

                            // The nodes must be in the file before the node sets and the joint
                            // that refer to their ids.
                            file.Write(node1w1);
                            file.Write(node1w2);
                            file.Write(node2w1);
                            file.Write(node2w2);


                            // The first set holds both reference-side offset nodes. Below it is
                            // attached to part pid as extra nodes, so these nodes follow that body
                            // rigidly.
                            SetNodeList nodeWorld1CommandObject = new SetNodeList()
                            {
                                ID = GetNewComponentId(),
                            };

                            nodeWorld1CommandObject.AddNode(node1w1);
                            nodeWorld1CommandObject.AddNode(node2w1);
                            file.Write(nodeWorld1CommandObject);

                            SetNodeList nodeWorld2CommandObject = new SetNodeList()
                            {
                                ID = GetNewComponentId(),
                            };

                            nodeWorld2CommandObject.AddNode(node1w2);
                            nodeWorld2CommandObject.AddNode(node2w2);
                            file.Write(nodeWorld2CommandObject);

                            // Binding each set to its own part is what lets the offset nodes carry
                            // the orientation of their body into the joint definition.
                            ConstrainedExtraNodSet extraWDefinitionRef = new ConstrainedExtraNodSet()
                            {
                                pid = pid,
                                nsid = nodeWorld1CommandObject.ID
                            };
                            file.Write(extraWDefinitionRef);

                            ConstrainedExtraNodSet extraWDefinitionMob = new ConstrainedExtraNodSet()
                            {
                                pid = pid2,
                                nsid = nodeWorld2CommandObject.ID
                            };
                            file.Write(extraWDefinitionMob);

                            // Reference-side nodes go in the odd slots and mobile-side nodes in
                            // the even slots, so each pair (n1,n2), (n3,n4) and (n5,n6) joins the
                            // two bodies at matching positions.
                            joint2.n1 = refnode.ID;
                            joint2.n2 = mobilenode.ID;
                            joint2.n3 = node1w1.ID;
                            joint2.n4 = node1w2.ID;
                            joint2.n5 = node2w1.ID;
                            joint2.n6 = node2w2.ID;

                            //In LSDYNA Joint Axes are prescribed differently for
                            //Universal Joint.
                            if (joint.JointType == JointTypeEnum.Universal)
                            {
                                // After the swap, n3 (reference, first axis) pairs with n4
                                // (mobile, second axis), and n5 (reference, second axis) pairs
                                // with n6 (mobile, first axis).
                                joint2.n4 = node2w2.ID;
                                joint2.n6 = node1w2.ID;
                            }


                            // The joint card is written last, after all six nodes, both sets and
                            // both extra-node bindings it depends on.
                            file.Write(joint2);

                            string comment2 = "$*********** End of Create Joint " + joint.Name + " ***********\n";
                            file.Write(comment2);

                            // Compares the two base nodes, not the offset nodes. For example,
                            // nodes at (0,0,0) and (0,0,0.001) are 0.001 apart.
                            double dist = GetDistanceBetweenNodes(refnode, mobilenode);

                            // The tolerance is an absolute 0.0001 in model length units. The joint
                            // above is still written, but separated ends are recorded and
                            // reported.
                            if (dist > 0.0001)
                            {
                                StoreNonCoincidentJoint(joint);
                            }
                        }

                    }

                    else
                    {
                        // The joint is recorded so it can be dealt with later, and a message
                        // combining the invalid-joint text with the joint name is written.
                        _unsupportedjoints.Add(joint);
                        string errorMessage = LSDynaSolverExtension.ID_InvalidJoint + joint.Name;
                        WriteMechanicalErrorMessage(errorMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Plain Euclidean distance between the node coordinates. For example, (0,0,0) and (3,4,0)
        /// give sqrt(25) = 5.
        /// </summary>
        private double GetDistanceBetweenNodes(Node node1, Node node2)
        {
            double distance = ((node1.x - node2.x) * (node1.x - node2.x) +
                               (node1.y - node2.y) * (node1.y - node2.y) +
                               (node1.z - node2.z) * (node1.z - node2.z));
            return Math.Sqrt(distance);
                
        }

        /// <summary>
        /// Adds the joint to _noncoincidentsjoints and writes the non-coincident error through the
        /// overload that also takes _analysis. The joint name is not part of the message.
        /// </summary>
        private void StoreNonCoincidentJoint(IJointDataObject joint)
        {
            _noncoincidentsjoints.Add(joint);
            string errorMessage = LSDynaSolverExtension.ID_ErrorInvalidNonCoincidentReferenceAndMobile;
            WriteMechanicalErrorMessage(errorMessage, _analysis);
        }

        /// <summary>
        /// Creates, but does not write, a node at node + offset * vector with a fresh node id. The
        /// offset is one fiftieth of the largest side of the assembly bounding box. For a 200 x 100
        /// x 50 box the offset is 200/50 = 4, so a unit X axis moves the node 4 length units in x.
        /// Each call makes a new node, so the four calls per joint give four distinct ids.
        /// </summary>
        private Node GetNewNodeOffsetByVector(Node node, QuantityVector3f vector)
        {
            // The array is read as min/max pairs for x, y and z in that order. Any other order
            // would give wrong extents.
            Quantity[] valuesarray = Access.GetAssemblyBoundingBox();
            Quantity minx = valuesarray[0];
            Quantity maxx = valuesarray[1];
            Quantity miny = valuesarray[2];
            Quantity maxy = valuesarray[3];
            Quantity minz = valuesarray[4];
            Quantity maxz = valuesarray[5];
            // The extents and vector components are converted to the same length unit, so the
            // offset and the node coordinates agree.
            string unitCharacter = GetLengthUnitForUnitSystem();
            double offsetx = (maxx - minx).GetConvertedValue(unitCharacter);
            double offsety = (maxy - miny).GetConvertedValue(unitCharacter);
            double offsetz = (maxz - minz).GetConvertedValue(unitCharacter);

            double maxoffset = Math.Max(offsetx, offsety);
            maxoffset = Math.Max(maxoffset, offsetz);

            // Scaling to the model size keeps the offset nodes clearly apart from the base node on
            // both small and large assemblies.
            double offsetValue = maxoffset/50;

            Node node1w1 = new Node()
            {
                x = (node.x + offsetValue * vector.X.GetConvertedValue(unitCharacter)),
                y = (node.y + offsetValue * vector.Y.GetConvertedValue(unitCharacter)),
                z = (node.z + offsetValue * vector.Z.GetConvertedValue(unitCharacter)),
                ID = GetNewNodeId(),
            };
            return node1w1;
        }

        /// <summary>
        /// Returns two axes of the reference coordinate system. Revolute, Cylindrical and Planar
        /// return Z then X. Slider, Universal, Spherical and any other type return X then Z. The
        /// first axis feeds n3/n4 and the second feeds n5/n6 in WriteJoints, so swapping them
        /// changes which direction the joint treats as its main axis.
        /// </summary>
        private QuantityVector3f[] GetJointAxes(IJointDataObject joint)
        {
            ICoordinateSystem cs = joint.ReferenceCoordinateSystem;
            JointTypeEnum jointType = joint.JointType;
            // This first array is replaced by every branch of the switch, so the method always
            // returns a two-element array.
            QuantityVector3f[] axes=new QuantityVector3f[2];
            switch (jointType)
            {
                case JointTypeEnum.Revolute:
                case JointTypeEnum.Cylindrical:
                    axes = new QuantityVector3f[]
                    {
                        new QuantityVector3f(cs.ZAxis.ToArray(), "mm"),
                        new QuantityVector3f(cs.XAxis.ToArray(), "mm")
                    };
                    break;
                case JointTypeEnum.Slider:
                case JointTypeEnum.Universal:
                case JointTypeEnum.Spherical:
                    axes = new QuantityVector3f[]
                    {
                        new QuantityVector3f(cs.XAxis.ToArray(), "mm"),
                        new QuantityVector3f(cs.ZAxis.ToArray(), "mm")
                    };
                    break;
                case JointTypeEnum.Planar:
                    axes = new QuantityVector3f[]
                    {
                        new QuantityVector3f(cs.ZAxis.ToArray(), "mm"),
                        new QuantityVector3f(cs.XAxis.ToArray(), "mm")
                    };
                    break;
                default:
                    axes = new QuantityVector3f[]
                    {
                        new QuantityVector3f(cs.XAxis.ToArray(), "mm"),
                        new QuantityVector3f(cs.ZAxis.ToArray(), "mm")
                    };
                    break;
            }



            return axes;


        }

        /// <summary>
        /// For each unsuppressed coupling, writes its scoped nodes as a node set and then a
        /// *CONSTRAINED_NODE_SET that couples the DOFs selected by the DOFSelection property.
        /// </summary>
        private void WriteCouplings(StreamWriter file)
        {
            foreach (ISingleScopedDataObject coupling in _couplings)
            {
                if (!coupling.Suppressed)
                {
                    int nsidCouplingX;

                    // The set is written before the constraint, which refers to it by nsid.
                    WriteSingleComponentForDataObject(coupling, file, ComponentType.NodalComponent,
                        out nsidCouplingX);

                    long dof = 0;
                    ConstrainedNodSet constrainedNodSetCoupling = new ConstrainedNodSet();
                    // If DOFSelection is absent (null), dof stays 0 and the constraint is still
                    // written with that value.
                    if (coupling.PropertyValue("DOFSelection")!=null )
                    {
                        // This is an unboxing cast, so the property value must be a boxed long. A
                        // boxed value of any other numeric type throws InvalidCastException.
                        dof = (long) coupling.PropertyValue("DOFSelection");
                    }

                    constrainedNodSetCoupling.nsid = nsidCouplingX;
                    constrainedNodSetCoupling.dof = dof;
                    file.Write(constrainedNodSetCoupling);
                }
            }

        }

        #endregion

        #region 3w. Generate SPRING DEFINITION Block for LS-DYNA

        /// <summary>
        /// For each active spring whose two sides both have a part id, resolves each end to a node
        /// id and then writes the material (with a curve where needed), the part, the section, a
        /// discrete element between the two nodes and the damping. Each end is resolved inline,
        /// based on the number of nodes in its remote point and on whether the end is faceless.
        /// </summary>
        private void WriteSprings2(StreamWriter file)
        {
            foreach (ISpringDataObject spring in _springs)
            {
                // Springs that are not active are skipped without any output or message.
                if (spring.Active())
                {
                    ICoordinateSystem refcs = spring.ReferenceCoordinateSystem;
                    ICoordinateSystem movcs = spring.MobileCoordinateSystem;

                    bool isrefFaceless;
                    bool ismoFaceless;
                    int pid;
                    int pid2;
                    // Supplies both part ids and whether each end is faceless. The faceless flag
                    // decides whether the end is looked up by LS-DYNA part id or by geometry id.
                    GetConnectionInfo(spring, out pid, out pid2, out isrefFaceless, out ismoFaceless);

                    // Both ids start at 0. An end that none of the branches below resolves keeps 0
                    // as its element node.
                    long node1id = 0;
                    long node2id = 0;

                    // Springs where either side's part id is 0 are skipped entirely.
                    if (pid!=0 && pid2!=0)
                    {
                        // Write Connections of Reference End

                        if (!isrefFaceless)
                        {
                            // The remote point registered under this LS-DYNA part id tells how
                            // many nodes the reference end spans.
                            RemotePointWrapper RemotePointConn1 = GetRemotePointByLsDynaId(pid);

                            // An end spread over several nodes is linked through
                            // LinkConnectionNode, which only returns the node id through its out
                            // parameter; nothing is written here.
                            if (RemotePointConn1.NumberOfNodes > 1)
                            {
                                LinkConnectionNode(spring, refcs, LocationEnum.Reference, out node1id);
                            }
                            else
                            {
                                // With one node or fewer, the count of the node id list picks the
                                // case: exactly one node is linked directly, and no nodes means a
                                // new grounding node is created.
                                IList<int> nodeIdsConn1 = RemotePointConn1.NodesIds;
                                if (nodeIdsConn1.Count==1)
                                {
                                    // Passes the single existing node id, so the spring end is
                                    // attached to that one mesh node.
                                    WriteAndLinkConnectionNodeToSingleEntity(spring, refcs, pid, file, LocationEnum.Reference, out node1id, nodeIdsConn1.First());
                                }
                                else if (nodeIdsConn1.Count == 0)
                                {
                                    // With no mesh node, a connection node is made at the
                                    // reference location and written to the file.
                                    Node node1 = GetConnectionNode(spring, refcs, LocationEnum.Reference);
                                    node1id = node1.ID;
                                    file.Write(node1);
                                    // All six DOFs of the new node are fixed, so the reference end
                                    // of the spring is anchored to ground.
                                    BoundarySpc boundarySpc = new BoundarySpc()
                                    {
                                        nsid = node1id,
                                        dofx = 1,
                                        dofy = 1,
                                        dofz = 1,
                                        dofrx = 1,
                                        dofry = 1,
                                        dofrz = 1
                                    };

                                    // The NODE option makes the card *BOUNDARY_SPC_NODE, so nsid
                                    // is read here as the single node id and not as a set.
                                    boundarySpc.Options.Add("NODE");
                                    file.Write(boundarySpc);
                                }
                            }

                        }

                        else
                        {
                            // A faceless end is found by its geometry id, and the first node of
                            // that remote point is used. If no remote point is found, node1id
                            // stays 0.
                            int geoID = spring.ReferenceGeometry.Id;
                            var vertexId = GetRemotePointByWbId(geoID);
                            // Only a null result is handled here. If a remote point is found, it
                            // needs at least one node id for First() to succeed.
                            if (vertexId != null)
                            {
                                IList<int> ids = vertexId.NodesIds;
                                WriteAndLinkConnectionNodeToSingleEntity(spring, refcs, pid, file, LocationEnum.Reference, out node1id, ids.First());
                            }

                        }
                        // Write Connections of Mobile End

                        if (!ismoFaceless)
                        {
                            // The mobile end follows the same node-count cases as the reference
                            // end, using pid2.
                            RemotePointWrapper RemotePointConn2 = GetRemotePointByLsDynaId(pid2);

                            if (RemotePointConn2.NumberOfNodes > 1)
                            {
                                LinkConnectionNode(spring, movcs, LocationEnum.Mobile, out node2id);
                            }
                            else
                            {
                                IList<int> nodeIdsConn2 = RemotePointConn2.NodesIds;

                                // Exactly one node links the mobile end directly to that mesh
                                // node.
                                if (nodeIdsConn2.Count==1)
                                {
                                    WriteAndLinkConnectionNodeToSingleEntity(spring, movcs, pid2, file, LocationEnum.Mobile, out node2id, nodeIdsConn2.First());
                                }
                                else if (nodeIdsConn2.Count == 0)
                                {
                                    // With no mesh node, a new mobile node is written. Unlike the
                                    // reference end, it gets no *BOUNDARY_SPC card.
                                    Node node2 = GetConnectionNode(spring, movcs, LocationEnum.Mobile);
                                    node2id = node2.ID;

                                    // The node's own tc and rc fields are set to 1.0 before
                                    // writing; this replaces the full SPC used at the reference
                                    // end.
                                    node2.tc = 1.0;
                                    node2.rc = 1.0;

                                    file.Write(node2);
                                }
                            }

                        }
                        else
                        {
                            // As for the reference end, a faceless mobile end uses the first node
                            // of the remote point found by geometry id and stays 0 if none is
                            // found.
                            int geoID = spring.MobileGeometry.Id;
                            var vertexId = GetRemotePointByWbId(geoID);
                            if (vertexId!=null)
                            {
                                IList<int> ids = vertexId.NodesIds;
                                WriteAndLinkConnectionNodeToSingleEntity(spring, movcs, pid2, file, LocationEnum.Mobile,  out node2id, ids.First());
                            }

                        }



                        // Spring Component

                        SpringPart sdpart = new SpringPart();
                        // The section is filled with the part, material and section ids before any
                        // card is written.
                        SectionDiscrete sdsec = new SectionDiscrete();

                        // One new part id is also used as the section id and the material id, so
                        // the part, section and material cards all point at each other through
                        // this one number.
                        long matid = GetNewLsDynaPartId();
                        sdpart.ID = matid;
                        sdpart.secid = matid;
                        sdpart.mid = matid;
                        sdsec.ID = matid;

                        //write Command Objects
                        processCommandObjectsForSpring(spring, matid, sdpart);

                        // Element ids come from their own counter, separate from the part id
                        // above.
                        long elementid = GetNewElementId();
                        ElementDiscrete sdElement = new ElementDiscrete()
                        {
                            ID = elementid
                        };

                        // The spring type picks the section's dro value and the spring behaviour
                        // picks the material card.
                        SpringTypeEnum springtype = spring.SpringType;
                        SpringBehaviorEnum springbehavior2 = spring.SpringBehavior;

                        // Axial springs use dro 0 and torsional springs dro 1; any other type keeps
                        // the section's default.
                        if (springtype == SpringTypeEnum.Axial)
                        {
                            sdsec.dro = 0;
                        }

                        if (springtype == SpringTypeEnum.Torsional)
                        {
                            sdsec.dro = 1;
                        }

                        // processCommandObjectsForSpring has already run on sdpart, so a material
                        // already present on the part is written unchanged. No material is then
                        // generated from the spring's behaviour.
                        if (sdpart.Material == null)
                        {
                            // A linear spring needs only a constant stiffness, written as K of an
                            // elastic spring material.
                            if (springbehavior2 == SpringBehaviorEnum.LinearElastic)
                            {
                                MatSpringElastic matlinear = new MatSpringElastic()
                                {
                                    ID = matid
                                };
                                // The cast with as gives null when Stiffness is not a Quantity.
                                // The value is converted to the user's unit system before it is
                                // written.
                                var kr = UnitConverter.ConvertToUserUnitSystem(spring.Stiffness as Quantity);
                                matlinear.K = kr;
                                file.Write(matlinear);
                            }

                            else if (springbehavior2 == SpringBehaviorEnum.NonlinearTensionOnly ||
                                     springbehavior2 == SpringBehaviorEnum.NonlinearCompressionOnly)
                            {
                                // Tension-only and compression-only springs use an inelastic
                                // spring material driven by a force curve, with ctf choosing the
                                // active direction.
                                MatSpringInelastic matinelastic = new MatSpringInelastic()
                                {
                                    ID = matid
                                };

                                // Curve ids come from their own counter. The curve is referenced
                                // by lcfd and written before the material.
                                int forcefunctionid = GetNewCurveId();

                                DefineCurve configurationpoints = new DefineCurve();

                                CurvePoint curvept1 = new CurvePoint();
                                CurvePoint curvept2 = new CurvePoint();

                                configurationpoints.ID = forcefunctionid;

                                // A constant stiffness becomes a straight two-point curve from
                                // (0,0) to (L0, k*L0). For example, k = 10 and an initial length
                                // of 50 give the points (0,0) and (50,500).
                                if (spring.Stiffness is Quantity)
                                {
                                    var kr = UnitConverter.ConvertToUserUnitSystem((Quantity) (object) spring.Stiffness);
                                    var initiallength = UnitConverter.ConvertToUserUnitSystem(spring.InitialLength);
                                    var period = Endtime;

                                    // The curve starts at the origin, so the force is zero when
                                    // there is no deflection.
                                    curvept1.X = 0;
                                    curvept1.Y = 0;
                                    curvept2.X = initiallength;
                                    curvept2.Y = kr * initiallength;


                                    configurationpoints.AddPoint(curvept1);
                                    configurationpoints.AddPoint(curvept2);

                                }
                                else
                                {
                                    // Otherwise the stiffness is read as a tabular variation. Each
                                    // key becomes a displacement (X) and each value a force (Y),
                                    // added in the dictionary's enumeration order.
                                    IVariation variation = spring.Stiffness as IVariation;
                                    Dictionary<Quantity, Quantity> variations = variation.Values();
                                    foreach (KeyValuePair<Quantity, Quantity> forceConfiguration in variations)
                                    {
                                        CurvePoint newCurvePt = new CurvePoint();
                                        var displacement = UnitConverter.ConvertToUserUnitSystem(forceConfiguration.Key);
                                        var forcevalue = UnitConverter.ConvertToUserUnitSystem(forceConfiguration.Value);

                                        newCurvePt.X = displacement;
                                        newCurvePt.Y = forcevalue;
                                        configurationpoints.AddPoint(newCurvePt);
                                    }
                                }
                                // Connects the material to the force curve built above.
                                matinelastic.lcfd = forcefunctionid;

                                // ctf is -1.0 for tension-only and 1.0 for compression-only
                                // behaviour.
                                if (springbehavior2 == SpringBehaviorEnum.NonlinearTensionOnly)
                                {
                                    matinelastic.ctf = -1.0;
                                }
                                else if (springbehavior2 == SpringBehaviorEnum.NonlinearCompressionOnly)
                                {
                                    matinelastic.ctf = 1.0;
                                }

                                // The curve is written first, then the material that refers to it.
                                file.Write(configurationpoints);
                                file.Write(matinelastic);
                            }

                            else if (springbehavior2 == SpringBehaviorEnum.NonlinearGeneral)
                            {

                                // A general nonlinear spring uses a nonlinear elastic material
                                // whose force curve comes only from the tabular variation.
                                MatSpringNonlinearElastic matnonlinear = new MatSpringNonlinearElastic()
                                {
                                    ID = matid
                                };

                                int forcefunctionid = GetNewCurveId();

                                DefineCurve configurationpoints = new DefineCurve();

                                configurationpoints.ID = forcefunctionid;

                                // Here Stiffness is read only as an IVariation; no branch for a
                                // constant Quantity exists.
                                IVariation variation = spring.Stiffness as IVariation;
                                Dictionary<Quantity, Quantity> variations = variation.Values();
                                foreach (KeyValuePair<Quantity, Quantity> forceConfiguration in variations)
                                {
                                    CurvePoint newCurvePt = new CurvePoint();
                                    var displacement = UnitConverter.ConvertToUserUnitSystem(forceConfiguration.Key);
                                    var forcevalue = UnitConverter.ConvertToUserUnitSystem(forceConfiguration.Value);

                                    newCurvePt.X = displacement;
                                    newCurvePt.Y = forcevalue;
                                    configurationpoints.AddPoint(newCurvePt);
                                }

                                // The curve id goes in lcd, where the inelastic material uses
                                // lcfd.
                                matnonlinear.lcd = forcefunctionid;

                                file.Write(configurationpoints);
                                file.Write(matnonlinear);
                            }
                        }
                        else
                        {
                            // A material supplied through the part is written in place of the
                            // generated one.
                            file.Write(sdpart.Material);
                        }

                        // The element uses part matid and joins the two end nodes resolved above,
                        // with n1 as the reference end and n2 as the mobile end.
                        sdElement.pid = matid;
                        sdElement.n1 = node1id;
                        sdElement.n2 = node2id;

                        // Part, section and element are written in that order, after the material
                        // and any curve.
                        file.Write(sdpart);
                        file.Write(sdsec);
                        file.Write(sdElement);
                        // Damping is written last, using the same two node ids and the part.
                        writeSpringDamping(file, node1id, node2id, spring, sdpart);
                    }
                }
               
            }
        }

        /// <summary>
        /// Writes springs with the same material, part, section, element and damping logic as
        /// WriteSprings2. Each end is resolved by writeConnectionEnd, which receives the end's
        /// coordinate system, part id, location and faceless flag and returns the node id.
        /// </summary>
        private void WriteSprings(StreamWriter file)
        {
            foreach (ISpringDataObject spring in _springs)
            {
	            if (spring.Active())
	            {
		            ICoordinateSystem refcs = spring.ReferenceCoordinateSystem;
		            ICoordinateSystem movcs = spring.MobileCoordinateSystem;

					bool isrefFaceless;
					bool ismoFaceless;
		            int pid;
		            int pid2;
					// The faceless flags are passed on to writeConnectionEnd, which decides how
					// each end is resolved.
					GetConnectionInfo(spring, out pid, out pid2, out isrefFaceless, out ismoFaceless);

		            // These are not initialised because writeConnectionEnd assigns them through
		            // out parameters, which C# requires before that call returns.
		            long node1id;
		            long node2id;

		            // Springs with a zero part id on either side are skipped without output.
		            if (pid != 0 && pid2 != 0)
		            {
			            // Write Connections of Reference End

			            writeConnectionEnd(file, spring, out node1id, refcs, pid, LocationEnum.Reference,
				            isrefFaceless);

			            // Write Connections of Mobile End

			            writeConnectionEnd(file, spring, out node2id, movcs, pid2, LocationEnum.Mobile, ismoFaceless
			            );


			            // Spring Component

			            SpringPart sdpart = new SpringPart();
			            // As in WriteSprings2, the section is filled with ids before the cards are
			            // written.
			            SectionDiscrete sdsec = new SectionDiscrete();

			            // One id serves as part, section and material id, which links the three
			            // cards together.
			            long matid = GetNewLsDynaPartId();
			            sdpart.ID = matid;
			            sdpart.secid = matid;
			            sdpart.mid = matid;
			            sdsec.ID = matid;

			            //write Command Objects
			            processCommandObjectsForSpring(spring, matid, sdpart);

			            // The discrete element takes its id from the separate element counter.
			            long elementid = GetNewElementId();
			            ElementDiscrete sdElement = new ElementDiscrete()
			            {
				            ID = elementid
			            };

			            // The spring type picks the section's dro value and the behaviour picks
			            // the material card, with the same rules as WriteSprings2.
			            SpringTypeEnum springtype = spring.SpringType;
			            SpringBehaviorEnum springbehavior2 = spring.SpringBehavior;

			            // Axial springs write dro 0 and torsional springs write dro 1. Any other
			            // type keeps the section's default.
			            if (springtype == SpringTypeEnum.Axial)
			            {
				            sdsec.dro = 0;
			            }

			            if (springtype == SpringTypeEnum.Torsional)
			            {
				            sdsec.dro = 1;
			            }

			            // A material already set on the part after the command-object step is
			            // written unchanged, and the branches below are skipped.
			            if (sdpart.Material == null)
			            {
				            // Linear springs write the converted constant stiffness as K.
				            if (springbehavior2 == SpringBehaviorEnum.LinearElastic)
				            {
					            MatSpringElastic matlinear = new MatSpringElastic()
					            {
						            ID = matid
					            };
					            var kr = UnitConverter.ConvertToUserUnitSystem(spring.Stiffness as Quantity);
					            matlinear.K = kr;
					            file.Write(matlinear);
				            }

				            else if (springbehavior2 == SpringBehaviorEnum.NonlinearTensionOnly ||
				                     springbehavior2 == SpringBehaviorEnum.NonlinearCompressionOnly)
				            {
					            MatSpringInelastic matinelastic = new MatSpringInelastic()
					            {
						            ID = matid
					            };

					            int forcefunctionid = GetNewCurveId();

					            DefineCurve configurationpoints = new DefineCurve();

					            CurvePoint curvept1 = new CurvePoint();
					            CurvePoint curvept2 = new CurvePoint();

					            configurationpoints.ID = forcefunctionid;

					            // A constant stiffness gives the two-point curve (0,0) to (L0,
					            // k*L0). For example, k = 2 and L0 = 100 give (100,200) as the
					            // second point.
					            if (spring.Stiffness is Quantity)
					            {
						            var kr =
							            UnitConverter.ConvertToUserUnitSystem((Quantity) (object) spring.Stiffness);
						            var initiallength = UnitConverter.ConvertToUserUnitSystem(spring.InitialLength);
								    var period = Endtime;

						            curvept1.X = 0;
						            curvept1.Y = 0;
						            curvept2.X = initiallength;
						            curvept2.Y = kr * initiallength;


						            configurationpoints.AddPoint(curvept1);
						            configurationpoints.AddPoint(curvept2);

					            }
					            else
					            {
						            // A tabular stiffness adds one curve point per entry, with
						            // displacement as X and force as Y, in dictionary order.
						            IVariation variation = spring.Stiffness as IVariation;
						            Dictionary<Quantity, Quantity> variations = variation.Values();
						            foreach (KeyValuePair<Quantity, Quantity> forceConfiguration in variations)
						            {
							            CurvePoint newCurvePt = new CurvePoint();
							            var displacement =
								            UnitConverter.ConvertToUserUnitSystem(forceConfiguration.Key);
							            var forcevalue =
								            UnitConverter.ConvertToUserUnitSystem(forceConfiguration.Value);

							            newCurvePt.X = displacement;
							            newCurvePt.Y = forcevalue;
							            configurationpoints.AddPoint(newCurvePt);
						            }
					            }

					            // Connects the inelastic material to its curve. ctf below is -1.0
					            // for tension-only and 1.0 for compression-only behaviour.
					            matinelastic.lcfd = forcefunctionid;

					            if (springbehavior2 == SpringBehaviorEnum.NonlinearTensionOnly)
					            {
						            matinelastic.ctf = -1.0;
					            }
					            else if (springbehavior2 == SpringBehaviorEnum.NonlinearCompressionOnly)
					            {
						            matinelastic.ctf = 1.0;
					            }

					            // The curve is written before the material that refers to it by
					            // lcfd.
					            file.Write(configurationpoints);
					            file.Write(matinelastic);
				            }

				            else if (springbehavior2 == SpringBehaviorEnum.NonlinearGeneral)
				            {

					            // General nonlinear behaviour uses a nonlinear elastic material
					            // driven through lcd by a curve built from the tabular variation.
					            MatSpringNonlinearElastic matnonlinear = new MatSpringNonlinearElastic()
					            {
						            ID = matid
					            };

					            int forcefunctionid = GetNewCurveId();

					            DefineCurve configurationpoints = new DefineCurve();

					            configurationpoints.ID = forcefunctionid;

					            // This branch reads Stiffness only as an IVariation, with one
					            // point per entry.
					            IVariation variation = spring.Stiffness as IVariation;
					            Dictionary<Quantity, Quantity> variations = variation.Values();
					            foreach (KeyValuePair<Quantity, Quantity> forceConfiguration in variations)
					            {
						            CurvePoint newCurvePt = new CurvePoint();
						            var displacement =
							            UnitConverter.ConvertToUserUnitSystem(forceConfiguration.Key);
						            var forcevalue = UnitConverter.ConvertToUserUnitSystem(forceConfiguration.Value);

						            newCurvePt.X = displacement;
						            newCurvePt.Y = forcevalue;
						            configurationpoints.AddPoint(newCurvePt);
					            }

					            matnonlinear.lcd = forcefunctionid;

					            file.Write(configurationpoints);
					            file.Write(matnonlinear);
				            }
			            }
			            else
			            {
				            // A material supplied through the part replaces the generated one.
				            file.Write(sdpart.Material);
			            }

			            // The element joins the reference-end node (n1) to the mobile-end node
			            // (n2) under part matid.
			            sdElement.pid = matid;
			            sdElement.n1 = node1id;
			            sdElement.n2 = node2id;

			            // Part, section and element follow the material so that every id they
			            // refer to has already been written.
			            file.Write(sdpart);
			            file.Write(sdsec);
			            file.Write(sdElement);
			            // Damping comes last and uses the same node ids and part as the element.
			            writeSpringDamping(file, node1id, node2id, spring, sdpart);
		            }

	            }
	           
            }
        }

        #endregion
    }

}
