/*
 * Writes the LS-DYNA keywords for remote points, rigid-body merges, extra nodes attached to rigid
 * bodies and initial velocities to the deck stream. WriteRemotePoints walks _dRemotes. Each remote
 * becomes one of these: a nodal rigid body, a spot weld, extra nodes on a rigid part, a point
 * mass, or an error entry in _emptyRemotes. WriteConstrainedRigidBodies and WriteMergeRigidBodies
 * fill _partsToMasters. WriteInitialVelocities reads that map through
 * CanWriteInitialVelocityRigidBody, so both writers must run first for merged bodies to be
 * detected. Remotes written as nodal rigid bodies are also queued in _dRemotesToInitialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Core.Math;
using System.Globalization;
using System.IO;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Units;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACTLSDYNA.Interfaces;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.Utilities;
using LSDynaSolverExtension.KeyWords.Control;
using LSDynaSolverExtension.KeyWords.Hourglass;
using LSDynaSolverExtension.KeyWords.Initial;
using LSDynaSolverExtension.KeyWords.Mat;
using LSDynaSolverExtension.KeyWords.Set;
using LSDynaSolverExtension.KeyWords.Initial;
using LSDynaSolverExtension.KeyWords.Constrained;
using LSDynaSolverExtension.KeyWords.Contact;
using LSDynaSolverExtension.KeyWords.Part;
using LSDynaSolverExtension.KeyWords.Damping;
using LSDynaSolverExtension.KeyWords.Define;
using LSDynaSolverExtension.KeyWords.Node;
using LSDynaSolverExtension.KeyWords.Element;
using LsDynaNode = LSDynaSolverExtension.KeyWords.Node.Node;

namespace LSDynaSolverExtension
{
    #region Preferences
    public partial class WBLSDynaModel
    {


        /// <summary>
		 /// Solver UserObject
		 /// </summary>


        private void WriteRemotePoints(StreamWriter file)
        {
            // Remotes with an empty Ids list are skipped entirely: they produce no keyword and no
            // empty-remote error.
            foreach (var x in this._dRemotes)
            {
                int[] ids = x.Value.Ids.ToArray();

                if (ids.Length > 0)
                {
                    // NumberOfNodes picks the branch: above 1 gives a rigid link, 0 gives an
                    // error, and exactly 1 is handled only through the inertia branch below.
                    int numberofnodes = ((RemotePointWrapper)x.Value).NumberOfNodes;
                    RemotePointWrapper remote = x.Value as RemotePointWrapper;
                    LsDynaNode node = GetConnectionNode(remote);
                    bool lDirectScoping = remote.IsUsedForDirectScoping;
                    // This is not an else chain with the checks below. A remote with several nodes
                    // and inertia gets both the nodal rigid body and, if it is not tied to remote
                    // boundary conditions, a separate mass or inertia element on its connection
                    // node.
                    if (numberofnodes > 1)
                    {
                        WriteNodalRigidBody(file, remote, ids, node, x);
                    }
                    if (numberofnodes == 0)
                    {
                        StoreEmptyRemotePoint(x.Value);
                    }
                    else if(remote.IsInertia && !remote.IsConnectedToRemoteBoundaryConditions) 
                    {
                        long eltId = GetNewElementId();
                        Quantity mass = remote.GetMass();
                        Quantity ixx = remote.GetIxx();
                        Quantity iyy = remote.GetIyy();
                        Quantity izz = remote.GetIzz();
                        // For a plain single-node remote, the connection node and the one mesh
                        // node are grouped into a fresh node set. The connection node's *NODE line
                        // is written here because WriteNodalRigidBody is not called for one node.
                        if (numberofnodes == 1 && !remote.IsConnectedToDualConnections && !remote.IsUsedForDirectScoping)
                        {
                            int cmpId = GetNewComponentId();
                            List<int> nlst = new List<int> { (int)node.ID, remote.NodesIds.First() };
                            fWriteNodeSet(file, cmpId, nlst, SelectionTypeEnum.MeshNodes);
                            string bufinerstrFixed = GetNodeString(node);
                            file.WriteLine(bufinerstrFixed);
                            //Now define a node constrain on this newly created Node and set
                            ConstrainedNodSet fixedxyz = new ConstrainedNodSet
                            {
                                nsid = cmpId,
                                dof = 7
                            };
                            file.Write(fixedxyz);
                        }
                        // Without direct scoping, a full inertia element with mass and the
                        // diagonal moments is written. With direct scoping, only a lumped mass
                        // element is written, and the moments are discarded.
                        if (!lDirectScoping)
                        {
                            ElementInertia elemD = new ElementInertia
                            {
                                nid = node.ID,
                                ID = eltId,
                                mass = UnitConverter.ConvertToUserUnitSystem(mass),
                                ixx = UnitConverter.ConvertToUserUnitSystem(ixx),
                                iyy = UnitConverter.ConvertToUserUnitSystem(iyy),
                                izz = UnitConverter.ConvertToUserUnitSystem(izz)
                            };
                            file.Write(elemD);
                        }
                        else
                        {
                            ElementMass elemD = new ElementMass
                            {
                                nid = node.ID,
                                ID = eltId,
                                mass = UnitConverter.ConvertToUserUnitSystem(mass)
                            };
                            file.Write(elemD);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Records a remote point that has no nodes so it can be reported later, and raises the
        /// empty-remote-point error on the analysis right away.
        /// </summary>
        private void StoreEmptyRemotePoint(ISelectionInfo remote)
		{
			_emptyRemotes.Add(remote);
			string id_message = LSDynaSolverExtension.ID_EmptyRemotePointError;
			WriteMechanicalErrorMessage(id_message, _analysis);
		}

        private void WriteNodalRigidBody(StreamWriter file, RemotePointWrapper remote,
            int[] ids,LsDynaNode node,KeyValuePair<int, ISelectionInfo> x)
        {

            // Lines starting with $ are comments in an LS-DYNA deck, so these banners only bracket
            // the keywords of one remote for readability.
            string comment = "$*********** Create Remote Point " + remote.Name + " ***********\n";
            file.Write(comment);
            //Create node set based on the ids of the selection
            int cmpId = this.GetNewComponentId();

            SelectionTypeEnum lSelectionType = remote.SelectionType;
            // This set holds the raw selection ids with the remote's own selection type, so
            // geometry and node selections are both written as given.
            fWriteNodeSet(file, cmpId, ids, lSelectionType);



            //Write the connection node of the remote point
            long drflag = remote.GetTranslationalConstraint();
            long rrflag = remote.GetRotationalConstraint();
            // The connection (anchor) node is written before any keyword that references it by id.
            string nodeBuffinerstr = GetNodeString(node);
            file.WriteLine(nodeBuffinerstr);

            # region Case Connected to Rigid bodies

            //If the remote Points belongs to a point that is connected to a rigid body we find the rigid body , get the DynaPart associated with the master of the rigid body
            // And create a nodeset Components that is associated with that remote + add the anchor point that was just created
            if (remote.IsConnectedToRigidBodies)
            {
                // Only prototypes with rigid stiffness count. Any count other than exactly one
                // falls to the error below.
                List<IModelIdealization> lQueryNodes = remote.Prototypes.FindAll(o => o.StiffnessBehavior == StiffnessTypeEnum.Rigid);
                if (lQueryNodes.Count == 1)
                {
                    int bodyid = (int)lQueryNodes.First().BodyID;
                    LsDynaPart lpart = GetLsdynaPartByWbId(bodyid);
                    long partid = lpart.ID;
                    // These are the node ids already owned by the rigid part's mesh region. They
                    // are removed because extra nodes must not already belong to the part.
                    IList<int> AllPartsNodesIds = this._analysis.MeshData.MeshRegionById(lpart.RefId).NodeIds;
                    IList<int> remoteNodesIds = remote.NodesIds;
                    List<int> nlst = new List<int> { (int)node.ID };
                    nlst.AddRange(remoteNodesIds.ToList());
                    // Except also drops duplicates. Example: connection node 900, remote nodes
                    // {10,11,12}, part nodes {11,12,13} give the extra-node set {900,10}.
                    List<int> difference = nlst.Except(AllPartsNodesIds).ToList();

                    int cmpIdWithout = this.GetNewComponentId();
                    fWriteNodeSet(file, cmpIdWithout, difference, SelectionTypeEnum.MeshNodes);

                    // Attaches the remaining nodes, including the anchor, to the rigid part so
                    // they move with it.
                    ConstrainedExtraNodSet YieldBody = new ConstrainedExtraNodSet
                    {
                        pid = partid,
                        nsid = cmpIdWithout,
                    };
                    file.Write(YieldBody);
                }
                else
                {
                    string id_message = LSDynaSolverExtension.ID_Error_Scoping_ToMore_Than_One_Rigid_Body;
                    this.WriteMechanicalErrorMessage(id_message);
                }
            }
            #endregion
            # region Case Not Connected to Rigid Bodies
            else
            {
                ///Case 1 are we connected to accelerations and velocities  .. if yes we form a node based constraint with the imported nodes and one node 
                IList<int> remotenodesIds = remote.NodesIds;
                // The connection node is placed first, followed by every remote node, and the set
                // is written before the choice below. As a result, it appears in the deck even
                // when the spot-weld branch ends up not referencing it.
                List<int> lstWithNode = new List<int> { (int)node.ID };
                lstWithNode.AddRange(remotenodesIds.ToList());
                int cmpIdWith = this.GetNewComponentId();
                fWriteNodeSet(file, cmpIdWith, lstWithNode, SelectionTypeEnum.MeshNodes);
                // pid uses the _dRemotes key as the rigid-body id. drflag and rrflag carry the
                // remote's translational and rotational constraint codes.
                ConstrainedNodalRigidBody cNodalBody = new ConstrainedNodalRigidBody
                {
                    pid = x.Key,
                    nsid = cmpIdWith,
                    drflag = drflag,
                    rrflag = rrflag
                };
                ///Case 2 We are not connected to acceleration And velocities in case only two nodes are in play we can create a spotweld as a link 
                ///Case 3 if above two sceanrios are not true the node based approach above will be taken
                if (!remote.IsConnectedToRemoteBoundaryConditions)
                {
                    // Two nodes with no dual connections become a spot weld between exactly those
                    // two mesh nodes. The connection node is not part of the weld.
                    if(remotenodesIds.Count == 2 && !remote.IsConnectedToDualConnections)
                    {
                        List<int> nlst = remotenodesIds.ToList();
                        ConstrainedSpotWeldId spotweld = new ConstrainedSpotWeldId
                        {
                            ID = remote.Id,
                            n1 = nlst[0],
                            n2 = nlst[1]
                        };
                        file.Write(spotweld);
                    }
                    else
                    {
                        file.Write(cNodalBody);
                        // Only remotes written as nodal rigid bodies are queued for
                        // initialization; spot-weld remotes are not.
                        _dRemotesToInitialize.Add(x.Key, x.Value);
                    }
                }
                else
                {
                    // When remote boundary conditions act on the body, its mass and inertia are
                    // computed from the nodes in the set, including the connection node. They are
                    // written explicitly with the inertia variant of the keyword.
                    Quantity plumpMass = GetTranslationalMass(lstWithNode);
                    Quantity ixx;
                    Quantity iyy;
                    Quantity izz;
                    Quantity ixy;
                    Quantity iyz;
                    Quantity ixz;
                    GetInertiaMomentOfMass(remote, lstWithNode,out ixx, out iyy, out izz,out ixy, out iyz, out ixz);

                    // The remote's own mass and diagonal moments are added on top of the computed
                    // values. The off-diagonal products Ixy, Iyz and Ixz stay as computed.
                    if (remote.IsInertia)
                    {
                         Quantity translational = remote.GetMass();
                        Quantity pIxx = remote.GetIxx();
                        Quantity pIyy = remote.GetIyy();
                        Quantity pIzz = remote.GetIzz();
                        plumpMass = plumpMass + translational;
                         ixx = ixx + pIxx;
                         iyy = iyy + pIyy;
                         izz = izz + pIzz;
                    }
                    double plumpInConverUserSystem = UnitConverter.ConvertToUserUnitSystem(plumpMass);
                    ConstrainedNodalRigidBodyInertia cNodalBodyInertia = new ConstrainedNodalRigidBodyInertia
                    {
                        nodeid = node.ID,
                        tm = plumpInConverUserSystem,
                        Ixx = UnitConverter.ConvertToUserUnitSystem(ixx),
                        Iyy = UnitConverter.ConvertToUserUnitSystem(iyy),
                        Izz = UnitConverter.ConvertToUserUnitSystem(izz),
                        Ixy = UnitConverter.ConvertToUserUnitSystem(ixy),
                        Iyz = UnitConverter.ConvertToUserUnitSystem(iyz),
                        Ixz = UnitConverter.ConvertToUserUnitSystem(ixz),
                    };
                    // cNodalBody itself is never written on this branch. DeepCloneFields is the
                    // only link between the settings built in it and the inertia keyword written
                    // next.
                    cNodalBodyInertia.DeepCloneFields(cNodalBody);
                    file.Write(cNodalBodyInertia);
                    _dRemotesToInitialize.Add(x.Key, x.Value);
                }
            }
            #endregion
            string comment1 = "$*********** End Of Create Remote Point " + remote.Name + " ***********\n";
            file.Write(comment1);
        }

        /// <summary>
        /// Returns a *NODE header plus one fixed-width card without a trailing newline, so callers
        /// use WriteLine. The id uses 8 columns and each coordinate 16 columns, followed by 24
        /// blank columns. Example: node 5 at x = 1 gives "       5" then "      1.00000000".
        /// Invariant culture keeps the decimal point a dot whatever the machine locale is.
        /// </summary>
        private string GetNodeString(LsDynaNode node,string format = "F8")
        {
            long nid = node.ID;
            double x = node.x;
            double y = node.y;
            double z = node.z;
            // PadLeft only pads and never truncates, so a value longer than its field widens the
            // card instead of being cut.
            string bufinerstrCnv = "*NODE\n" + nid.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) + x.ToString(format, CultureInfo.InvariantCulture).PadLeft(16) + y.ToString(format, CultureInfo.InvariantCulture).PadLeft(16) + z.ToString(format, CultureInfo.InvariantCulture).PadLeft(16) + "".PadLeft(8) + "".PadLeft(8) + "".PadLeft(8);
            return bufinerstrCnv;
        }

        // Gets topo nodeIds from mesh region ids
        private HashSet<int> GetTopoNodeIds(int[] ids)
        {

            // The hash set merges nodes shared by neighbouring regions. Example: regions with
            // nodes {1,2,3} and {3,4} give {1,2,3,4}.
            HashSet<int> res = new HashSet<int>();

            foreach (int i in ids)
            {

                foreach (int j in Mesh.MeshRegionById(i).NodeIds)
                {

                    res.Add(j);

                }

            }

            return res;

        }

        /// <summary>
        /// Only removes duplicate ids, with no mesh lookup. The set gives no ordering guarantee.
        /// </summary>
        private HashSet<int> GetUniqueNodeIds(int[] ids)
        {

            HashSet<int> res = new HashSet<int>();

            foreach (int i in ids)
            {

                res.Add(i);

            }

            return res;

        }

        // Gets topo nodeIds from a geometry or node selection
        private HashSet<int> GetTopoNodeIds(ISelectionInfo info)
        {
            HashSet<int> res = new HashSet<int>();
            IList<int> ids = info.Ids;
            // Geometry selections are expanded through their mesh regions, and node selections are
            // taken as they are. Any other selection type yields an empty set.
            if (info.SelectionType == SelectionTypeEnum.GeometryEntities)
            {
                foreach (int i in ids)
                {
                    foreach (int j in Mesh.MeshRegionById(i).NodeIds)
                    {
                        res.Add(j);
                    }
                }
            }
            else if (info.SelectionType == SelectionTypeEnum.MeshNodes)
            {
                res.UnionWith(info.Ids);
            }
            return res;
        }

        private void WriteConstrainedRigidBodies(StreamWriter file)
        {
            foreach (IGeoAssembly assembly in this._analysis.GeoData.Assemblies)
                foreach (IGeoPart part in assembly.Parts)
                {
                    // Single-body parts need no coupling and are skipped.
                    if (part.Bodies.Count > 1)
                    {
                        IBaseGeoBody globalmasterbody = null;
                        IBaseGeoBody masterbody = null;
                        long masterid = 0;
                        IGeoBody body;
                        LsDynaPart lDynaPart;
                        //first we walk to get the global master body
                        globalmasterbody = part.Bodies.FirstOrDefault(geo => geo.MasterEntity == null);
                        // A body listed in _masterBodies takes precedence over the first body that
                        // has no master entity.
                        masterbody = part.Bodies.FirstOrDefault(o => _masterBodies.Contains(o.Id));
                        if (masterbody != null)
                        {
                            globalmasterbody = masterbody;
                        }
                        if (globalmasterbody != null)
                        {
                            // The null check below covers a master body that no LsDynaPart
                            // refers to.
                            lDynaPart = (from LsDynaPart dynaPart in this._parts where dynaPart.RefId == globalmasterbody.Id select dynaPart).FirstOrDefault();

                            if (lDynaPart != null)
                            {
                                // masterid stays 0 when no LsDynaPart refers to the chosen master,
                                // and slaves would then be paired with id 0.
                                masterid = lDynaPart.ID;
                            }
                        }
                        if (globalmasterbody != null)
                        {
                            foreach (IGeoBody child in part.Bodies)
                            {
                                // Every unsuppressed body must have an LsDynaPart, because First
                                // throws when the query finds none.
                                body = (IGeoBody)child;
                                if (body.Suppressed == false)
                                {
                                    lDynaPart = (from LsDynaPart dynaPart in this._parts where dynaPart.RefId == body.Id select dynaPart).First(); 
                                    if (lDynaPart.StiffnessBehavior == StiffnessTypeEnum.Rigid)
                                    {
                                        // The master's own part is skipped so it is not
                                        // constrained to itself. Flexible bodies are never merged.
                                        if (lDynaPart.ID != masterid)
                                        {
                                            ConstrainedRigidBodies equal = new ConstrainedRigidBodies
                                            {
                                                pidm = masterid,
                                                pids = lDynaPart.ID
                                            };
                                            file.Write(equal);
                                        }
                                    }
                                    // Every unsuppressed body is mapped to the global master,
                                    // including flexible bodies and the master itself, which maps
                                    // to itself. CanWriteInitialVelocityRigidBody relies on this
                                    // map.
                                    this._partsToMasters[body.Id] = globalmasterbody.Id;
                                }
                            }
                        }
                    }
                }
        }

        private void WriteConstrainedExtraNodeSets(StreamWriter file)
        {
            // Both casts must succeed, otherwise nothing is written and no message is raised.
            Melmedex.ACT.Core.Extension ext = Solver.Extension as Melmedex.ACT.Core.Extension;
            if (ext != null)
            {
                MechanicalExtensionAPI api = ext.ExtensionAPI as MechanicalExtensionAPI;
                if (api != null)
                {
                    List<IUserObject> UserobjectCollection  = api.DataModel.UserObjects.ToList();
                    // Only unsuppressed mechanical loads whose name is exactly
                    // "RigidBodiesAdditionalNodes" are used.
                    List<IUserObject> rigidCollection = UserobjectCollection.FindAll(o =>
                    {

                        IMechanicalUserLoad lLoad = o as IMechanicalUserLoad;
                        return lLoad != null && o.Name == "RigidBodiesAdditionalNodes" &&
                        lLoad.Suppressed == false;
                    });

                    foreach (IUserObject rubody in rigidCollection)
                    {
                        ISimPropertyGroup lsimGroup = rubody.Properties.GetByName("Nodes") as ISimPropertyGroup;
                        if (lsimGroup != null)
                        {
                            int cmpIdWith;
                            // Writes the node selection as a node set, returning its id. The next
                            // call writes the load's body scoping as a part and returns the part
                            // id.
                            WriteSingleComponentForDataObject(lsimGroup, file, ComponentType.NodalComponent, out cmpIdWith);
                            int iBodyIDSelect;
                            this.WriteSingleComponentForDataObject(rubody as IUserLoad, file, ComponentType.Part, out iBodyIDSelect);

                            ConstrainedExtraNodSet YieldBody = new ConstrainedExtraNodSet
                            {
                                pid = iBodyIDSelect,
                                nsid = cmpIdWith,
                            };
                            file.Write(YieldBody);
                        }
                    }
                }
            }
        }
        private void WriteMergeRigidBodies(StreamWriter file)
        {
            Melmedex.ACT.Core.Extension ext = Solver.Extension as Melmedex.ACT.Core.Extension;
            if (ext != null)
            {
                MechanicalExtensionAPI api = ext.ExtensionAPI as MechanicalExtensionAPI;
                if (api != null)
                {
                    List<IUserObject> UserobjectCollection = api.DataModel.UserObjects.ToList();
                    // Same filter as for extra nodes, but for loads named "MergeRigidBodies".
                    List<IUserObject> rigidCollection = UserobjectCollection.FindAll(o =>
                    {

                        IMechanicalUserLoad lLoad = o as IMechanicalUserLoad;
                        return lLoad != null && o.Name == "MergeRigidBodies" &&
                        lLoad.Suppressed == false;
                    });

                    foreach (IUserObject rubody in rigidCollection)
                    {
                            ISimPropertyGroup lmaster = rubody.Properties.GetByName("Master Rigid Body") as ISimPropertyGroup;
                            ISimPropertyGroup lslave = rubody.Properties.GetByName("Slave Rigid Body") as ISimPropertyGroup;
                            if (lmaster != null && lslave != null)
                            {
                                ISimProperty lmaterVal = lmaster.Properties.GetByName("Geometry");
                                ISimProperty lslaveVal = lslave.Properties.GetByName("Geometry");

                                ISelectionInfo lmaterInfo = lmaterVal.Value as ISelectionInfo;
                                ISelectionInfo lslaveInfo = lslaveVal.Value as ISelectionInfo;

                                if (lmaterInfo != null && lslaveInfo != null)
                                {
                                    var masterIds = lmaterInfo.Ids;
                                    var slaveIds = lslaveInfo.Ids;
                                    // Both sides must be non-empty geometry selections. Only the
                                    // first entity of each selection is merged, and any further
                                    // entities are ignored.
                                    if (masterIds != null && slaveIds != null && masterIds.Any() && slaveIds.Any() &&
                                        lmaterInfo.SelectionType == SelectionTypeEnum.GeometryEntities &&
                                        lslaveInfo.SelectionType == SelectionTypeEnum.GeometryEntities)
                                    {
                                        long masterpId = 0;
                                        long slavepId = 0;
                                        IGeoEntity masterbody = this._analysis.GeoData.GeoEntityById(masterIds.First());
                                        IGeoEntity slavebody = this._analysis.GeoData.GeoEntityById(slaveIds.First());
                                        // First throws when a body has no LsDynaPart, so the
                                        // keyword is written only when both parts exist with
                                        // non-zero ids.
                                        LsDynaPart masterDynaPart = this._parts.First(dynapart => dynapart.RefId == masterbody.Id);
                                        LsDynaPart slaveDynaPart = this._parts.First(dynapart => dynapart.RefId == slavebody.Id);
                                        if (masterDynaPart != null)
                                        {
                                            masterpId = masterDynaPart.ID;
                                        }
                                        if (slaveDynaPart != null)
                                        {
                                            slavepId = slaveDynaPart.ID;
                                        }
                                        if (slavepId != 0 && masterpId != 0)
                                        {
                                            ConstrainedRigidBodies rigidBody = new ConstrainedRigidBodies()
                                            {

                                                pidm = masterpId,
                                                pids = slavepId,
                                            };
                                            file.Write(rigidBody);
                                            // This entry overwrites any mapping made by
                                            // WriteConstrainedRigidBodies for the slave body, so
                                            // the explicit merge wins.
                                            this._partsToMasters[slavebody.Id] = masterbody.Id;
                                        }
                                    }
                                }
                            }
  
                    }
                }
            }
        }

        private bool CanWriteInitialVelocityRigidBody(IGeoBody body)
        {
            // A body mapped to itself is a master and is allowed, as is a body missing from the
            // map. Only a body merged into another body is refused, with a warning.
            if (_partsToMasters.ContainsKey(body.Id) && _partsToMasters[body.Id] != body.Id)
            {
                string id_message = "A Initial Velocity has been defined on a body , that has been merged with another body";
                WriteMechanicalWarningMessage(id_message, _analysis);
                return false;
            }
            return true;
        }

        private bool velocityAreAppliedImmediatly()
        {
            // Returns false only when the "Initial Velocities" group exists and its "applied
            // immediately" value equals ID_NoPropertyValue. A missing group, or any other value,
            // counts as immediate.
            ISimProperty lNode = Solver.Properties.GetByName("Initial Velocities") as ISimProperty;
            if (lNode != null)
            {
                ISimPropertyGroup propertyGroup = lNode as ISimPropertyGroup;
                if (propertyGroup != null)
                {
                    ISimProperty startTime = propertyGroup.Properties.GetByName("Initial Velocities are applied immediately");
                    if (startTime.ValueString == LSDynaSolverExtension.ID_NoPropertyValue)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void WriteInitialVelocitiesStartTime(StreamWriter file)
        {
            // The start-time keyword is written only when there are initial velocities and the
            // immediate option is switched off, the same condition under which
            // velocityAreAppliedImmediatly returns false.
            if (_initialVelocities.Any())
            {
                //Control simulation Inital velocities 
                //Initial Velocities Start Time
                ISimProperty lNode = Solver.Properties.GetByName("Initial Velocities") as ISimProperty;
                if (lNode != null)
                {
                    ISimPropertyGroup propertyGroup = lNode as ISimPropertyGroup;
                    if (propertyGroup != null)
                    {
                        ISimProperty startTime = propertyGroup.Properties.GetByName("Initial Velocities are applied immediately");
                        if (startTime.ValueString == LSDynaSolverExtension.ID_NoPropertyValue)
                        {
                            double val = Convert.ToDouble(propertyGroup.Properties.GetByName("Start Time").ValueString);
                            InitialvelocityGenerationStartTime initialvelocityGenerationStartTime = new InitialvelocityGenerationStartTime
                            {
                                starttime = val
                            };
                            file.Write(initialvelocityGenerationStartTime);
                        }
                    }
                }
            }
        }
        private void WriteInitialVelocities(StreamWriter file)
        {
            // Body-scoped generations are collected and written after the loop. Face and edge
            // generations are written immediately, next to their node sets.
            List<InitialVelocityGeneration> alInitialVelocityBody = new List<InitialVelocityGeneration>();
            List<InitialVelocityRigidBody> alInitialVelocityRBody = new List<InitialVelocityRigidBody>();
            foreach (IInitialConditionDataObject dataObject in _initialVelocities)
            {
                if (!dataObject.Suppressed)
                {
                    GeoCellTypeEnum scopeType = dataObject.GeometryType;
                    StructuralInitialConditionTypeEnum velocity = dataObject.StructuralInitialConditionType;

                    ICoordinateSystem csAxis = dataObject.CoordinateSystem;

                    List<double> values = GetLoadValue(dataObject);
                    // Only three-component values are used; any other count skips the condition
                    // without a message.
                    if (values.Count == 3)
                    {
                        int compId = 0;
                        // Vertex-scoped conditions match neither this branch nor the body branch,
                        // so they write nothing.
                        if (scopeType != GeoCellTypeEnum.GeoBody && scopeType != GeoCellTypeEnum.GeoVertex)
                        {

                            //Prepare the velocity generation part
                            InitialVelocityGeneration generationInitial = CreateInitialVelocityGeneration(values, velocity, csAxis);
                            WriteSingleComponentForDataObject((ISingleScopedDataObject)dataObject, file, ComponentType.NodalComponent, out compId);
                            // STYP 3 tells the generation keyword that sid is a node set id.
                            generationInitial.styp = 3;
                            generationInitial.sid = compId;
                            file.Write(generationInitial);
                        }
                        if (scopeType == GeoCellTypeEnum.GeoBody)
                        {
                            //this case applies to bodies: flexible bodies get a part based generation, rigid bodies a rigid body velocity
                            ISelectionInfo info = GetComponent(dataObject);
                            IList<int> ids = info.Ids;
                            foreach (int i in ids)
                            {
                                // Each body must map to an LsDynaPart. Flexible parts get a
                                // part-based generation, and rigid parts get a rigid-body
                                // velocity.
                                LsDynaPart lDynaPart = GetLsdynaPartByWbId(i);
                                long pId = lDynaPart.ID;
                                if (lDynaPart.StiffnessBehavior == StiffnessTypeEnum.Flexible)
                                {
                                    InitialVelocityGeneration generationInitial = CreateInitialVelocityGeneration(values, velocity, csAxis);
                                    // STYP 2 makes sid a part id.
                                    generationInitial.styp = 2;
                                    generationInitial.sid = pId;
                                    alInitialVelocityBody.Add(generationInitial);
                                }
                                else if (lDynaPart.StiffnessBehavior == StiffnessTypeEnum.Rigid )
                                {
                                    IGeoBody
                                        body = _analysis.GeoData.GeoEntityById(i) as IGeoBody;
                                 // Rigid bodies merged into another body are skipped, which relies
                                 // on _partsToMasters already being filled.
                                 if (CanWriteInitialVelocityRigidBody(body))
                                 {
                                     InitialVelocityRigidBody generationInitial = CreateInitialVelocityRigidBody(values, velocity, csAxis);

                                     generationInitial.pid = pId;

                                     alInitialVelocityRBody.Add(generationInitial);
                                 }

                                }
                             }
                        }
                    }
                }
            }
            // Flexible-body generations are written before the rigid-body velocities.
            this.writeBodiesInitialVelocities(file, alInitialVelocityBody);
            this.writeRigidBodiesInitialVelocities(file, alInitialVelocityRBody);
        }
    }
    #endregion
}
