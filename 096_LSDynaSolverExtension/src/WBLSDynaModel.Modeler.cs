/*
 * Builds the model's in-memory view of a Mechanical analysis, which the rest of the LS-DYNA model
 * works from. Initialize is the main entry. It reads the analysis components, contacts, springs,
 * beams, joints, body interactions and velocity initial conditions into member lists. It then
 * dispatches boundary conditions through FetchTree and sorts user load objects by name through
 * FetchLoadObjects. Later steps turn those lists into part settings and remote-point links, namely
 * ProcessLoadObjects, RegisterDualConnections and RegisterRemoteBoundaryConditionToPoint. The
 * static GetComponentIds overloads read selected geometry ids and the selection type from a
 * property tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Common;
using MechanicalTools;


namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        #region Helper Methods

        /// <summary>
        /// Sets _cid to the largest Id found across contact regions and body interactions, so that
        /// later contact ids can be chosen above it; for example, ids 3, 7 and 5 give _cid = 7.
        /// </summary>
        private void SetMaxContactIdentifier()
        { 
            if (Access != null)
            {
                List<IDualScopedContactDataObject> dualcontacts = Access.ContactRegions.ToList();

                List<ISingleScopedContactDataObject> singlecontacts = Access.BodyInteractions.ToList();

                List<int> ids = new List<int>();

                if (dualcontacts.Any())
                {
                    ids.AddRange(dualcontacts.Select(o => o.Id));
                }

                if (singlecontacts.Any())
                {
                    ids.AddRange(singlecontacts.Select(o => o.Id));
                }

                // With no contacts at all, _cid keeps whatever value it already had, and when
                // Access is null nothing changes.
                if (ids.Any())
                {
                    _cid = ids.Max();
                }
            }
        }

        /// <summary>
        /// Captures the user-managed named-selection ids that Initialize uses as component keys, so
        /// this has to run before Initialize for those ids to be kept.
        /// </summary>
        private void StoreUserDefinedNamedSelections()
        {
            _userDefinedNamedSelectionsIds = NamedSelectionManager.GetUserManagedIds();
        }
        /// <summary>
        /// Fills the member collections from the analysis in a fixed order: components, then
        /// contact-like objects and velocity initial conditions, then boundary conditions and user
        /// loads.
        /// </summary>
        private void Initialize()
        {
            // An exception anywhere in the component loop is printed and swallowed, so the rest of
            // Initialize still runs with whatever components were stored before the failure.
            try
            {
                if (_analysis.Components != null && _analysis.Components.Any())
                {
                    foreach (ISelectionInfo component in _analysis.Components)
                    {
                        // A component whose Id is in the user-managed map is stored under the id
                        // given by that map, keeping its number; any other component gets a fresh
                        // id from GetNewComponentId.
                        if (_userDefinedNamedSelectionsIds.ContainsKey(component.Id))
                        {
                            int iata = _userDefinedNamedSelectionsIds[component.Id];

                            _dComponents[iata] = component;
                        }
                        else
                        {
                             int ataturk = GetNewComponentId();

                            _dComponents[ataturk] = component;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }


            // When Access is null, no contacts, connections or initial conditions are collected,
            // but boundary conditions and load objects are still fetched below.
            if (Access != null)
            {
                IEnumerable<IDualScopedContactDataObject> contacts = Access.ContactRegions;
                IEnumerable<ISpringDataObject> springs = Access.Springs;
                IEnumerable<IDualScopedDataObject> beam = Access.BeamConnections;
                IEnumerable<IJointDataObject> joint = Access.Joints;
                IEnumerable<ISingleScopedContactDataObject> interactions = Access.BodyInteractions;



                // Contact regions are split by their Type string: "ContactRegion" goes to
                // _contacts and "SpotWeld" goes to _spotwelds, and any other type is left out of
                // both.
                foreach (IDualScopedContactDataObject contact in contacts)
                {
                    if (contact.Type == "ContactRegion")
                    {
                        _contacts.Add(contact);
                    }
                    if (contact.Type == "SpotWeld")
                    {
                        _spotwelds.Add(contact);
                    }
                }

                foreach (ISpringDataObject spring in springs)
                {
                    _springs.Add(spring);
                }

                foreach (IDualScopedDataObject beams in beam)
                {
                    _beams.Add(beams);
                }

                foreach (IJointDataObject joints in joint)
                {
                    _joints.Add(joints);
                }

                foreach (ISingleScopedContactDataObject interaction in interactions)
                {
                    _bodiesinteractions.Add(interaction);
                }

                // Only velocity, angular velocity and rigid-body velocity-vector initial
                // conditions are kept; every other structural initial condition type is skipped.
                IEnumerable<IInitialConditionDataObject> initialConditions = Access.InitialConditions;
                foreach (IInitialConditionDataObject dataObject in initialConditions)
                {
                    if (dataObject.StructuralInitialConditionType == StructuralInitialConditionTypeEnum.Velocity ||
                        dataObject.StructuralInitialConditionType == StructuralInitialConditionTypeEnum.AngularVelocity ||
                        dataObject.StructuralInitialConditionType == StructuralInitialConditionTypeEnum.RigidBodyVelocityVector)
                    {
                        _initialVelocities.Add(dataObject);
                    }
                }
            }
            // These calls run whether or not Access was set, because each one checks for itself
            // the object it needs.
            FetchTree();
            FetchLoadObjects();
        }
        /// <summary>
        /// Routes each boundary condition to its Add method according to its BoundaryLoadType;
        /// types without a case here are skipped without notice.
        /// </summary>
        private void FetchTree()
        {
            if (Access == null)
                return;

            IEnumerable<IBoundaryLoadDataObject> boundaryConditions = Access.BoundaryConditions;
            foreach (IBoundaryLoadDataObject boundaryCondition in boundaryConditions)
            {
                BoundaryLoadTypeEnum condition = boundaryCondition.BoundaryLoadType;
                switch (condition)
                {
                    case BoundaryLoadTypeEnum.Acceleration:
                        AddAcceleration(boundaryCondition);
                        break;
                    // Pressure and NormalPressure share the same handler.
                    case BoundaryLoadTypeEnum.Pressure:
                        AddPressure(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.NormalPressure:
                        AddPressure(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.Force:
                        AddForce(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.LineForce:
                        AddRemoteForce(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.Moment:
                        AddMoment(boundaryCondition);
                        break;
                    // Displacement goes to the fixed-support handler, while Velocity goes to
                    // AddLoadDisplacement.
                    case BoundaryLoadTypeEnum.Displacement:
                        AddLoadDisplacementFixedSupport(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.Velocity:
                        AddLoadDisplacement(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.Support:
                        AddSimpleSupport(boundaryCondition);
                        break;
                    // Pressure2 is routed to the hydrostatic pressure handler and Velocity2 to the
                    // velocity fixed-support handler.
                    case BoundaryLoadTypeEnum.Pressure2:
                        AddHydrostaticPressure(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.RemoteDisplacement:
                        AddRemoteDisplacement(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.Velocity2:
                        AddLoadVelocityFixedSupport(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.PressureLine:
                        AddLinePressure(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.Transmit:
                        AddTransmitBoundaryCondition(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.RotationalDisplacement:
                        AddRotation(boundaryCondition);
                        break;
                    case BoundaryLoadTypeEnum.Detonation:
                        AddDetonation(boundaryCondition);
                        break;
                }
            }

        }
        /// <summary>
        /// Records each boundary condition's geometry selection by boundary condition Id; a
        /// repeated Id overwrites the earlier entry.
        /// </summary>
        private void SaveBoundaryConditionsScoping()
        {
            if (Access == null)
                return;

            IEnumerable<IBoundaryLoadDataObject> boundaryConditions = Access.BoundaryConditions;
            foreach (IBoundaryLoadDataObject boundaryCondition in boundaryConditions)
            {
                ISelectionInfo sel = boundaryCondition.GeometrySelection;
                _boundaryConditionsscopings[boundaryCondition.Id] = sel;
            }
        }
        /// <summary>
        /// Sorts the analysis user loads into per-kind lists by exact display Name; a name that
        /// matches no case is ignored, and suppressed loads are still added here, since the later
        /// processing checks Suppressed itself.
        /// </summary>
        private void FetchLoadObjects()
        {
            if (_analysis != null)
            {
                foreach (IUserLoad userload in _analysis.LoadObjects)
                {
                    IUserLoad load = userload;

                    switch (userload.Name)
                    {
                        case "Section":
                            _sections.Add(load);
                            break;
                        case "Hourglass":
                            _hourglasses.Add(load);
                            break;
                        case "Temperature":
                            _temperatures.Add(load);
                            break;
                        case "Convection":
                            _convections.Add(load);
                            break;
                        case "Rigid Constraint":
                            _rigidconstraints.Add(load);
                            break;
                        case "Master Rigid Body":
                            _masters.Add(load);
                            break;
                        // Force and moment loads on rigid bodies go into the same list,
                        // _rigidbodyforces.
                        case "Rigid Body Force":
                            _rigidbodyforces.Add(load);
                            break;
                        case "Rigid Body Moment":
                            _rigidbodyforces.Add(load);
                            break;
                        // Rotation and angular velocity loads on rigid bodies both go into
                        // _rigidangularmotions.
                        case "Rigid Body Rotation":
                            _rigidangularmotions.Add(load);
                            break;
                        case "Rigid Body Angular Velocity":
                            _rigidangularmotions.Add(load);
                            break;
                        case "Heat Flux":
                            _heatflux.Add(load);
                            break;
                        case "Radiation":
                            _radiations.Add(load);
                            break;
                        case "Result Tracker":
                            _histories.Add(load);
                            break;
                        case "Airbag":
                            _airbags.Add(load);
                            break;
                        case "Rigid Wall":
                            _rigidwalls.Add(load);
                            break;
                        case "Sliding Plane":
                            _slidingplanes.Add(load);
                            break;
                        case "Rigid Body Property":
                            _inertias.Add(load);
                            break;
                        case "DeformableSwitch":
                            _deformablesswitches.Add(load);
                            break;
                        case "StiffnessSwitch":
                            Stiffnessswitches.Add(load);
                            break;
                        case "Change Velocity":
                            ChangeVelocities.Add(load);
                            break;
                        case "Change Rigid Body Velocity":
                            ChangeRigidBodiesVelocities.Add(load);
                            break;
                        case "Delete Contact":
                            DeleteContacts.Add(load);
                            break;
                        case "Delete Body":
                            DeleteBodies.Add(load);
                            break;
                        case "Delete Elements":
                            DeleteElements.Add(load);
                            break;
                        case "Adaptive Region":
                            _adapts.Add(load);
                            break;
                        case "Drawbead":
                            _drawbeads.Add(load);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects beam user-defined section objects created by other extensions, keeping only
        /// those that pass every filter below; it does nothing unless the analysis parent is a
        /// Mechanical data model and this solver's extension is an ACT Core extension.
        /// </summary>
        private void FetOtherLoadObjects()
        {
            IMechanicalDataModel mechmodel = _analysis.Parent as IMechanicalDataModel;
            if (mechmodel != null)
            {
                var myext = Solver.Extension as Melmedex.ACT.Core.Extension;

                if (myext != null)
                {
                    List<Melmedex.ACT.Core.Extension> exts = myext.ApplicationContext.Extensions.ToList();

                    // Removing this extension from the list leaves only the other loaded
                    // extensions; if it is not in the list, no objects are gathered.
                    bool hasbeenremoved = exts.Remove(myext);

                    if (hasbeenremoved)
                    {
                        List<IUserObject> objects = new List<IUserObject>();
                        foreach (var ext in exts)
                        {
                            objects.AddRange(ext.AllCreatedObjects);
                        }

                        // User objects attached to the other analyses are gathered so they can be
                        // excluded, leaving objects that are free-standing or tied to this
                        // analysis.
                        List<IUserObject> solverdefinitionobjects = new List<IUserObject>();

                        IList<IAnalysis> analysislist = mechmodel.AnalysisList;

                        foreach (IAnalysis analysis in analysislist.Where(analysis => analysis.Id != _analysis.Id))
                        {
                            solverdefinitionobjects.AddRange(analysis.UserObjects);
                        }

                        // The filters drop results, solvers, objects owned by other analyses,
                        // suppressed loads and mechanical objects bound to another analysis; a
                        // mechanical object with a null Analysis is kept.
                        objects.RemoveAll(o => o is IUserResult);
                        objects.RemoveAll(o => o is IUserSolver);
                        objects.RemoveAll(solverdefinitionobjects.Contains);
                        objects.RemoveAll(o => o is IUserLoad && ((IUserLoad)o).Suppressed);

                        objects.RemoveAll(o => o is IMechanicalUserObject && ((IMechanicalUserObject)o).Analysis != null && ((IMechanicalUserObject)o).Analysis.Id != _analysis.Id);


                        // Anything that lacks the "custom_dyna" attribute is dropped as well.
                        objects.RemoveAll(o => o.Attributes.Contains("custom_dyna") == false);

                        foreach (IUserObject userObject in objects)
                        {
                            if (userObject.Attributes.Contains("BeamUserDefinedSectionObject"))
                            {
                                //eviter d'avoir a ajouter dynamiquement l'assemblageKernel dans le projet.
                                //on se sert plutot de GetType() pour recuperer le type de l'objet puis on utilise la reflection sur cet objet
                                object controller = userObject.Controller;
                                if (controller != null)
                                {
                                    // The controller counts only if all three methods, GetCells,
                                    // GetNodes and GetUnitSystem, are found by reflection; an
                                    // object whose controller lacks any of them, or has no
                                    // controller, is skipped.
                                    var getCellsMethodInfo = controller.GetType().GetMethod("GetCells");
                                    var getNodesMethodInfo = controller.GetType().GetMethod("GetNodes");
                                    var getUnitSystemMethodInfo = controller.GetType().GetMethod("GetUnitSystem");
                                    if (getCellsMethodInfo != null && getNodesMethodInfo != null && getUnitSystemMethodInfo != null)
                                    {

                                        _BeamUserDefinedSectionObjects.Add(userObject);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies rigid constraints and master rigid body selections to the LS-DYNA parts; it
        /// relies on _rigidconstraints and _masters, which FetchLoadObjects fills.
        /// </summary>
        private void ProcessLoadObjects()
        {

            SelectionType loadseltype;
            foreach (IUserLoad rigidConstraint in _rigidconstraints)
            {
                if (!rigidConstraint.Suppressed)
                {
                    // The ids are the workbench body ids in the constraint's Geometry property,
                    // and GetLsdynaPartByWbId maps each one to its LS-DYNA part.
                    var ids = GetComponentIds(rigidConstraint, out loadseltype);

                    // Each of the six degrees of freedom is read as a string, and only the exact
                    // value LSDynaSolverExtension.ID_Fixed counts as fixed.
                    String ux = rigidConstraint.Properties.GetByName("X Component").ValueString;
                    String uy = rigidConstraint.Properties.GetByName("Y Component").ValueString;
                    String uz = rigidConstraint.Properties.GetByName("Z Component").ValueString;
                    String rx = rigidConstraint.Properties.GetByName("Rotation X").ValueString;
                    String ry = rigidConstraint.Properties.GetByName("Rotation Y").ValueString;
                    String rz = rigidConstraint.Properties.GetByName("Rotation Z").ValueString;
                    // Every degree of freedom is set explicitly, fixed or unfixed, so when two
                    // constraints name the same body, the one processed later decides all six
                    // values.
                    foreach (int id in ids)
                    {
                        if (ux == LSDynaSolverExtension.ID_Fixed)
                        {
                            GetLsdynaPartByWbId(id).FixXComponent();
                        }
                        else
                        {
                            GetLsdynaPartByWbId(id).UnFixXComponent();
                        }
                        if (uy == LSDynaSolverExtension.ID_Fixed)
                        {
                            GetLsdynaPartByWbId(id).FixYComponent();
                        }
                        else
                        {
                            GetLsdynaPartByWbId(id).UnFixYComponent();
                        }
                        if (uz == LSDynaSolverExtension.ID_Fixed)
                        {
                            GetLsdynaPartByWbId(id).FixZComponent();
                        }
                        else
                        {
                            GetLsdynaPartByWbId(id).UnFixZComponent();
                        }
                        if (rx == LSDynaSolverExtension.ID_Fixed)
                        {
                            GetLsdynaPartByWbId(id).FixRxComponent();
                        }
                        else
                        {
                            GetLsdynaPartByWbId(id).UnFixRxComponent();
                        }
                        if (ry == LSDynaSolverExtension.ID_Fixed)
                        {
                            GetLsdynaPartByWbId(id).FixRyComponent();
                        }
                        else
                        {
                            GetLsdynaPartByWbId(id).UnFixRyComponent();
                        }
                        if (rz == LSDynaSolverExtension.ID_Fixed)
                        {
                            GetLsdynaPartByWbId(id).FixRzComponent();
                        }
                        else
                        {
                            GetLsdynaPartByWbId(id).UnFixRzComponent();
                        }
                    }
                }
            }
            foreach (IUserLoad master in _masters)
            {
                if (!master.Suppressed)
                {
                    // Each non-suppressed master load can select several bodies, and each of their
                    // workbench ids is added to _masterBodies.
                    var ids = GetComponentIds(master, out loadseltype);
                    //there can be more than 1 body id
                    foreach (int id in ids)
                    {
                        _masterBodies.Add(id);
                    }
                }
            }
        }


        /// <summary>
        /// Marks a remote point as linked to remote boundary conditions when an active remote
        /// displacement is scoped to it.
        /// </summary>
        private void RegisterRemoteBoundaryConditionToPoint()
        {
            if (Access != null)
            {
                IEnumerable<IBoundaryLoadDataObject> boundaryConditions = Access.BoundaryConditions;
                //registering remote displacments on remote points
                var boundaryConditionsList = boundaryConditions.ToList().FindAll(o => o.BoundaryLoadType == BoundaryLoadTypeEnum.RemoteDisplacement && o.Active());
                if (boundaryConditionsList.Any())
                {
                    foreach (IBoundaryLoadDataObject rbcpoint in boundaryConditionsList)
                    {
                        int rpid;
                        bool rpisrb;
                        // GetRemotePointInfo gives the remote point's id, which is used as the key
                        // into _dRemotes.
                        GetRemotePointInfo(rbcpoint, out rpid, out rpisrb);
                        // Ids that are not in _dRemotes, or entries that are not
                        // RemotePointWrapper objects, are skipped without error.
                        if (_dRemotes.ContainsKey(rpid))
                        {
                            RemotePointWrapper remote = _dRemotes[rpid] as RemotePointWrapper;
                            if (remote != null)
                            {
                                remote.IsConnectedToRemoteBoundaryConditions = true;
                            }
                        }
                    }


                }
            }
        }
        /// <summary>
        /// Links springs, beam connections and joints to the remote points they attach to, using
        /// the same routine for all three.
        /// </summary>
        private void RegisterDualConnections()
        {
            if (Access != null)
            {
                //registering springs, beams and joints on remote points

                RegisterToPoint(Access.Springs);
                RegisterToPoint(Access.BeamConnections);
                RegisterToPoint(Access.Joints);
            }
        }
        /// <summary>
        /// Generic over the connection type, but only items that cast to IDualScopedDataObject and
        /// are not suppressed are kept; anything else is filtered out before linking.
        /// </summary>
        private void RegisterToPoint<T>(IEnumerable<T> dualConnections)
        {
            if (Access != null)
            {
                List<T> connections = dualConnections.ToList().FindAll(o =>
                {
                    IDualScopedDataObject other = o as IDualScopedDataObject;
                    return other != null && other.Suppressed == false;
                });
                if (connections.Any())
                {

                    // The loop variable is named spring, but it holds whichever connection type
                    // was passed in.
                    foreach (T spring in connections)
                    {
                        int rp1;
                        int rp2;
                        bool isrigidbody1;
                        bool isrigidbody2;
                        // rp1 and rp2 are the keys for the reference and mobile ends; an end that
                        // is not a remote point comes back as 0.
                        GetConnectionInfo(spring as IDualScopedDataObject, out rp1, out rp2, out isrigidbody1,
                            out isrigidbody2);

                        // The connection is added to each end's wrapper that exists, so if both
                        // ends resolve to the same id, that wrapper receives it twice.
                        if (_dRemotes.ContainsKey(rp1))
                        {
                            RemotePointWrapper remotePointWrapper = _dRemotes[rp1] as RemotePointWrapper;
                            if (remotePointWrapper != null)
                            {
                                remotePointWrapper.AddDualConnection(spring as IDualScopedDataObject);
                            }
                        }

                        if (_dRemotes.ContainsKey(rp2))
                        {
                            RemotePointWrapper remotePointWrapper = _dRemotes[rp2] as RemotePointWrapper;
                            if (remotePointWrapper != null)
                            {
                                remotePointWrapper.AddDualConnection(spring as IDualScopedDataObject);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the single geometry selection of a scoped object without any checks.
        /// </summary>
        private ISelectionInfo GetComponent(ISingleScopedDataObject dataobject)
        {
            return dataobject.GeometrySelection;
        }
        #endregion

        #region StaticMethods
        /// <summary>
        /// Reads the load's "Geometry" property and passes it to the overload that can fall back to
        /// a "NamedSelection" property when Geometry is absent.
        /// </summary>
        internal static int[] GetComponentIds(IUserLoad loadobject, out SelectionType selectionType)
        {
            ISimProperty propGeo = loadobject.Properties.GetByName("Geometry");

            return GetComponentIds(loadobject, out selectionType, propGeo);
        }
        /// <summary>
        /// Returns the selected ids from a geometry property and reports how they were defined;
        /// with no property, or a value that is not an ISelectionInfo, it returns an empty array
        /// and GeometrySelection.
        /// </summary>
        internal static int[] GetComponentIds(ISimProperty propGeo, out SelectionType selectionType)
        {
            selectionType = SelectionType.GeometrySelection;
            if (propGeo != null)
            {
                ISelectionInfo si = propGeo.Value as ISelectionInfo;
                if (si != null)
                {
                    List<int> ids = si.Ids.ToList();

                    // The property is cast to a group so its "DefineBy" child can be read; only
                    // "Named Selection" changes the reported type, and any other value leaves
                    // GeometrySelection.
                    string DefineBy = ((ISimPropertyGroup)propGeo).Properties.GetByName("DefineBy").ValueString;

                    switch (DefineBy)
                    {
                        case "Named Selection":
                            selectionType = SelectionType.NamedSelection;

                            break;
                        case "Geometry Selection":

                            break;
                    }

                    return ids.ToArray();
                }

            }
            return new int[0];
        }
        /// <summary>
        /// Works like the ISimProperty overload, but when propGeo is null it tries the load's
        /// "NamedSelection" property instead.
        /// </summary>
        internal static int[] GetComponentIds(IUserLoad loadobject, out SelectionType selectionType,
            ISimProperty propGeo)
        {
            selectionType = SelectionType.GeometrySelection;
            if (propGeo != null)
            {
                ISelectionInfo si = propGeo.Value as ISelectionInfo;
                if (si != null)
                {
                    List<int> ids = si.Ids.ToList();

                    string defineBy = ((ISimPropertyGroup)propGeo).Properties.GetByName("DefineBy").ValueString;

                    switch (defineBy)
                    {
                        case "Named Selection":
                            selectionType = SelectionType.NamedSelection;
                            break;
                        case "Geometry Selection":
                            break;
                    }

                    return ids.ToArray();
                }
            }

            //xsection case, we were not able to found the geo in the properties
            if (propGeo == null)
            {
                // The fallback runs only when there is no Geometry property at all; a Geometry
                // property whose value is not a selection returns an empty array without trying
                // it.
                propGeo = loadobject.Properties.GetByName("NamedSelection");
                if (propGeo != null)
                {
                    ISelectionInfo si = propGeo.Value as ISelectionInfo;
                    if (si != null)
                    {
                        // Ids found through this property are always reported as NamedSelection,
                        // with no DefineBy check.
                        var ids = si.Ids.ToList();
                        selectionType = SelectionType.NamedSelection;
                        return ids.ToArray();
                    }
                }

            }
            return new int[0];
        }
        /// <summary>
        /// Same as the ISimProperty overload, except that the "Geometry" property is first looked
        /// up as a child of the given group.
        /// </summary>
        internal static int[] GetComponentIds(ISimPropertyGroup propertyGroup, out SelectionType selectionType)
        {
            selectionType = SelectionType.GeometrySelection;
            ISimProperty propGeo = propertyGroup.Properties.GetByName("Geometry");

            if (propGeo != null)
            {
                ISelectionInfo si = propGeo.Value as ISelectionInfo;
                if (si != null)
                {
                    List<int> ids = si.Ids.ToList();

                    String DefineBy = ((ISimPropertyGroup)propGeo).Properties.GetByName("DefineBy").ValueString;

                    switch (DefineBy)
                    {
                        case "Named Selection":
                            selectionType = SelectionType.NamedSelection;
                            break;
                        case "Geometry Selection":
                            break;
                    }

                    return ids.ToArray();
                }
            }
            return new int[0];
        }

        /// <summary>
        /// Resolves each end of a two-sided connection to an LS-DYNA id: a remote-point id, or the
        /// rigid body part id when the point is tied to a rigid body.
        /// </summary>
        private void GetConnectionInfo(IDualScopedDataObject obj, out int rp1, out int rp2, out bool isrigidbody1, out bool isrigidbody2)
        {
            // Both ids start at 0 and both flags at false, and they stay that way for an end whose
            // selection is not a remote point.
            rp1 = 0;
            rp2 = 0;

            ISelectionInfo ref1 = obj.ReferenceGeometry;
            ISelectionInfo ref2 = obj.MobileGeometry;

            isrigidbody1 = false;
            isrigidbody2 = false;

            if (ref1.GeometrySelectionType() == GeometrySelectionTypeEnum.RemotePoint)
            {
                int rp1wid = ref1.Id;

                // GetRemotePointLsdynaId turns the workbench remote point id into its LS-DYNA id,
                // which is used unless a rigid body is found below.
                rp1 = GetRemotePointLsdynaId(rp1wid);

                IRemotePoint remotePoint = ref1 as IRemotePoint;

                if (remotePoint != null)
                {
                    List<IModelIdealization> prototypes = remotePoint.Prototypes;

                    // Only the first prototype with Rigid stiffness counts; when one exists, rp1
                    // becomes that body's LS-DYNA part ID and isrigidbody1 is set, so the same
                    // output can hold either a point id or a part id.
                    var proto = prototypes.FirstOrDefault(o => o.StiffnessBehavior == StiffnessTypeEnum.Rigid);

                    if (proto != null)
                    {
                        rp1 = (int)GetLsdynaPartByWbId((int)proto.BodyID).ID;
                        isrigidbody1 = true;
                    }

                }
            }

            // The mobile end is resolved in the same way as the reference end, into rp2 and
            // isrigidbody2.
            if (ref2.GeometrySelectionType() == GeometrySelectionTypeEnum.RemotePoint)
            {
                int rp2wid = ref2.Id;

                rp2 = GetRemotePointLsdynaId(rp2wid);


                IRemotePoint remotePoint = ref2 as IRemotePoint;

                if (remotePoint != null)
                {
                    List<IModelIdealization> prototypes = remotePoint.Prototypes;

                    var proto = prototypes.FirstOrDefault(o => o.StiffnessBehavior == StiffnessTypeEnum.Rigid);

                    if (proto != null)
                    {
                        rp2 = (int)GetLsdynaPartByWbId((int)proto.BodyID).ID;

                        isrigidbody2 = true;

                    }

                }


            }

        }
        #endregion
    }
}
