using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interop;
using Melmedex.ACTLSDYNA.Interfaces;
using Melmedex.Core.Units;
using LSDynaSolverExtension.FEM;
using MechanicalTools;


namespace LSDynaSolverExtension
{
    /// <summary>
    /// This class creates the different models that represent the LSDYNA solver input file - WBLSDynaModel.
    /// 
    /// The process includes:
    /// 1. Initializing mesh, remote points
    /// 2. Assigning elements to LSDYNA parts according their type and attributes (properties)
    /// 3. Assigning materials to the different parts
    /// 4. Registering remote points to mesh nodes
    /// 5. Creating the different parts, sections and connections.
    /// 
    /// 
    /// </summary>
    public partial class WBLSDynaModel
    {
        private readonly System.Collections.Generic.List<LsDynaPart> _parts = new List<LsDynaPart>();

        private readonly Dictionary<long, LSDynaThickShellPart> _thickshellparts = new Dictionary<long, LSDynaThickShellPart>();

        private readonly Dictionary<long, LSDynaHomeogenousPart> _homogenousparts = new Dictionary<long, LSDynaHomeogenousPart>();

        private readonly List<long> _masterBodies = new List<long>();

        private readonly List<PartElement> _elementsBeam = new List<PartElement>();

        private readonly List<PartElement> _elementsShell = new List<PartElement>();

        private readonly List<PartElement> _elementsSolid = new List<PartElement>();

        private readonly List<PartElement> _elementsSolidH20 = new List<PartElement>();

        private readonly Dictionary<int, PartElement> _orientationNodesDict = new Dictionary<int, PartElement>();

        private readonly Dictionary<long, ShellPartElement> _elementsThicknessShell = new Dictionary<long, ShellPartElement>();

        private readonly Dictionary<long, ShellPartElement> _elementInterpolatedThicknessShell = new Dictionary<long, ShellPartElement>();

        private readonly Dictionary<int,Dictionary<long, CompositeShellPartElement> > _elementsCompositeShell = new Dictionary<int, Dictionary<long, CompositeShellPartElement>>();

        private Dictionary<long, AcpCompositePartElement> _acpCompositeElements = new Dictionary<long, AcpCompositePartElement>();

        private Dictionary<long, AcpCompositePartElement> _acpSolidCompositeElements = new Dictionary<long, AcpCompositePartElement>();

        private Dictionary<long, PartElement> _acpwedgeelements = new Dictionary<long, PartElement>(); 

        private readonly Dictionary<long, global::LSDynaSolverExtension.FEM.FemElement> _beamConnections = new Dictionary<long, global::LSDynaSolverExtension.FEM.FemElement>();

        private readonly List<IBoundaryLoadDataObject> _accelerations = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _rotations = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _pressures = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _remoteForces = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _forces = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _moments = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _detonations = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _linePressures = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _boundarySpcs = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _boundaryPrescribedDisplacements = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _remoteDisplacements = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _simpleSupports = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _boundarynonreflectings = new List<IBoundaryLoadDataObject>();

        private readonly List<IBoundaryLoadDataObject> _hydrostaticPressures = new List<IBoundaryLoadDataObject>();

        private readonly List<Melmedex.ACT.Interfaces.Analysis.IDataObject> _couplings = new List<Melmedex.ACT.Interfaces.Analysis.IDataObject>();

        private readonly Dictionary<int, ISelectionInfo> _dComponents = new Dictionary<int, ISelectionInfo>();

        private readonly Dictionary<int, ISelectionInfo> _dRemotes = new Dictionary<int, ISelectionInfo>();

        private List<ISelectionInfo> _emptyRemotes = new List<ISelectionInfo>();

        private readonly Dictionary<int, ISelectionInfo> _dRemotesToInitialize = new Dictionary<int, ISelectionInfo>();

        private readonly Dictionary<int, ISelectionInfo> _boundaryConditionsscopings = new Dictionary<int, ISelectionInfo>();

        private readonly List<Melmedex.ACT.Interfaces.Analysis.IDataObject> _masses = new List<Melmedex.ACT.Interfaces.Analysis.IDataObject>();

        private readonly List<IPointMassDataObject> _distributedmasses = new List<IPointMassDataObject>();

        internal List<IResulChartDataObject> _failedTrackersToReport = new List<IResulChartDataObject>();

        internal List<IJointDataObject> _noncoincidentsjoints = new List<IJointDataObject>();

        internal List<IJointDataObject> _unsupportedjoints = new List<IJointDataObject>();

        internal List<IDualScopedContactDataObject> _badcontacts = new List<IDualScopedContactDataObject>(); 

        private readonly List<IDualScopedContactDataObject> _contacts = new List<IDualScopedContactDataObject>();

        private readonly List<ISingleScopedContactDataObject> _bodiesinteractions = new List<ISingleScopedContactDataObject>();

        private readonly List<Melmedex.ACT.Interfaces.Analysis.IDataObject> _joints = new List<Melmedex.ACT.Interfaces.Analysis.IDataObject>();

        private readonly List<Melmedex.ACT.Interfaces.Analysis.IDataObject> _spotwelds = new List<Melmedex.ACT.Interfaces.Analysis.IDataObject>();

        private readonly List<Melmedex.ACT.Interfaces.Analysis.IDataObject> _springs = new List<Melmedex.ACT.Interfaces.Analysis.IDataObject>();

        private readonly List<Melmedex.ACT.Interfaces.Analysis.IDataObject> _beams = new List<Melmedex.ACT.Interfaces.Analysis.IDataObject>();

        private readonly List<Melmedex.ACT.Interfaces.Analysis.IDataObject> _initialVelocities = new List<Melmedex.ACT.Interfaces.Analysis.IDataObject>();

        private readonly List<IUserLoad> _sections = new List<IUserLoad>();

        private readonly List<IUserLoad> _hourglasses = new List<IUserLoad>();

        private readonly List<IUserLoad> _adapts = new List<IUserLoad>();

        private readonly List<IUserLoad> _temperatures = new List<IUserLoad>();

        private readonly List<IUserLoad> _convections = new List<IUserLoad>();

        private readonly List<IUserLoad> _radiations = new List<IUserLoad>();

        private readonly List<IUserLoad> _heatflux = new List<IUserLoad>();

        private readonly List<IUserLoad> _inertias = new List<IUserLoad>();

        private readonly List<IUserLoad> _rigidconstraints= new List<IUserLoad>();

        private readonly List<IUserLoad> _masters = new List<IUserLoad>();

        private readonly Dictionary<long, long> _partsToMasters = new Dictionary<long, long>();

        private readonly List<IUserLoad> _rigidbodyforces = new List<IUserLoad>();

        private readonly List<IUserLoad> _rigidangularmotions = new List<IUserLoad>();

        private readonly List<IUserLoad> _histories = new List<IUserLoad>();

        private readonly List<IUserLoad> _airbags = new List<IUserLoad>();

        private readonly List<IUserLoad> _rigidwalls = new List<IUserLoad>();

        private readonly List<IUserLoad> _slidingplanes = new List<IUserLoad>();

        private readonly List<IUserLoad> _drawbeads = new List<IUserLoad>();

        private readonly List<IUserLoad> _deformablesswitches = new List<IUserLoad>();

        private readonly List<IUserObject> _BeamUserDefinedSectionObjects = new List<IUserObject>();

        private Dictionary<int, int> _userDefinedNamedSelectionsIds = new Dictionary<int, int>();

        protected List<IUserLoad> Stiffnessswitches = new List<IUserLoad>();

        protected List<IUserLoad> ChangeVelocities = new List<IUserLoad>();

        protected List<IUserLoad> ChangeRigidBodiesVelocities = new List<IUserLoad>();

        protected List<IUserLoad> DeleteContacts= new List<IUserLoad>();

        protected List<IUserLoad> DeleteBodies = new List<IUserLoad>();

        protected List<IUserLoad> DeleteElements = new List<IUserLoad>();
  
        private string _unitsSystem = "DS_SOLV_NMM";

        private string _messageFileName = "messag";

        private string _mppMessageFileName = "mes0000";

        private readonly string _defaultsolverPrecision = LSDynaSolverExtension.ID_SolverPrecision_Single;

        internal RestartTypeEnum RestartType = RestartTypeEnum.None;

        /// <summary>
        /// Class - WBLSDynaModel
        /// 
        /// Function - The WBLSDynaModel constructor
        ///  </summary>
        public WBLSDynaModel(IAnalysis analysis, IUserSolver solver, ISimulationDataAccess accessPolicy)
        {            
            // Both the private field and the public property hold the same analysis. When it is
            // null, Mesh stays unset and the mesh-dependent steps below are skipped.
            _analysis = analysis;
            Analysis = analysis;

            if (analysis != null)
            {
                Mesh = _analysis.MeshData;
                IDataObjectContainer container = _analysis as IDataObjectContainer;
            }
            Solver = solver;

            // This empty branch has no effect. Solver is dereferenced here, so a null solver
            // throws at this point.
            if (Solver.Extension == null) { }
            Access = accessPolicy;

            if (Access != null)
            {
                // The solver files directory is read only when an access policy is given.
                // Otherwise SolverFilesDirectory keeps its default.
                _solverFilesDirectory = Access.SolverFilesDirectory;
            }
            if (Access != null)
            {
                List<IAnalysis> list = Access.GetLinkedAnalysisList();
                // A linked analysis whose solver name is "MELMEDEX" marks this model as prestressed
                // by that analysis. Only the first match is kept.
                _melmedexAnalysis = list.Find(o => o.SolverName == "MELMEDEX");
                if (_melmedexAnalysis != null)
                {
                    _isprestressbyMelmedex = true;
                }
            }

            if (Mesh != null)
            {
                // The node counter is seeded only for a mesh that has nodes. An empty mesh leaves
                // _nodeindex at its default, and new node ids start from there.
                if (Mesh.NodeIds.Count > 0)
                {
                    IList<int> allnodeids = Mesh.NodeIds;                    
                    string txt;
                    try
                    {
                        if (Access != null)
                        {
                            // Unsuppressed remote points own nodes that are not in the mesh. Their
                            // ids are counted in the maximum so that later GetNewNodeId calls
                            // never hand out an id already taken by a remote point. Example: mesh
                            // nodes up to 1200 and a remote point node 1205 seed 1205, so the next
                            // new node is 1206.
                            List<IRemotePoint> list = Access.RemotePoints.OfType<IRemotePoint>().ToList();

                            foreach (IRemotePoint item in list)
                            {
                                if (!item.Suppressed)
                                {
                                    allnodeids.Add(item.NodeId);
                                }
                            }
                        }
                    }
                    catch (RemotePointException ex)
                    {
                        // A remote point failure is reported in Mechanical first and then
                        // rethrown. Only the message is carried into the ApplicationException, so
                        // construction stops at this point.
                        txt = LSDynaSolverExtension.ID_RemotePointError;
                        WriteMechanicalErrorMessage(txt);
                        throw new ApplicationException(ex.Message);
                    }
                    // New node ids continue from the highest id seen, not from the node count.
                    // Gaps in the mesh numbering are therefore never reused.
                    _nodeindex = allnodeids.Max();
                }
                if (Mesh.ElementIds.Count > 0)
                {
                    // The element counter is seeded the same way. GetNewElementId then returns the
                    // highest mesh element id plus 1, 2, and so on.
                    _elementindex = Mesh.ElementIds.Max();
                }
            }

            // The solver data object receives this instance while it is still being constructed.
            // Fields set after this line are not yet filled when it is created.
            _solverdata = new WBLSDynaSolverData(this);

            // User-defined named selection ids are recorded before any set id is handed out.
            // GetNewComponentId relies on them to skip ids the user has already chosen.
            StoreUserDefinedNamedSelections();
            // must be the first before _parts object files are created
            Initialize();

            // The solver unit system is set before the length factors below.
            // GetLengthUnitForUnitSystem depends on it.
            SetSolverUnitsystem();

            if (Mesh != null)
            {
                // _lengthfac converts one mesh length unit into the solver length unit. Example: a
                // mesh in mm with a solver length unit of m gives 0.001.
                _lengthfac = UnitsManager.ConvertUnit(1, Mesh.Unit, GetLengthUnitForUnitSystem());
                _meshunit = Mesh.Unit;
            }
            else
            {
                _lengthfac = 1;
            }
            if (analysis != null)
            {
                if (analysis.GeoData != null)
                {
                    // The CAD factor uses the unit of the first assembly only. When the analysis
                    // is null, _cadlengthfac keeps its default.
                    _cadlengthfac = UnitsManager.ConvertUnit(1, analysis.GeoData.Assemblies.First().Unit, GetLengthUnitForUnitSystem());
                }
                else
                {
                    _cadlengthfac = 1;
                }
            }
            MeshWrapper _meshwrapper = Mesh as MeshWrapper;
            if(_meshwrapper != null)
            {                
                // A failure to build the geometry-to-mesh cache is only written to the console,
                // and model construction continues without the cache.
                try
                {
                    _meshwrapper.BuildGeoMeshCache();
                }
                catch (Exception ex)
                {                    
                    Console.WriteLine(ex);
                }
            }


            // The steps below run in order. The database is validated first. Rigid-body SPCs are
            // processed before the remote points are stored. Masses, thicknesses and ACP
            // composites are stored before sections, hourglass and adaptivity are assigned. Loads
            // are processed before remote boundary conditions and dual connections are tied to the
            // stored points.
            ValidateDatabase();
            
            ProcessBoundarySpcForRigidBodies();

            StoreRemotePoints();

            StoreMasses();

            StoreThicknesses();

            StoreExternalThicknesses();

            StoreAcpModels();

            StoreAcpSolidModels();

            AssignSections();

            AssignHourglasses();

            AssignAdaptivity();

            ProcessLoadObjects();

            AssignRigidBodiesInertias();

            RegisterRemoteBoundaryConditionToPoint();

            RegisterDualConnections();
        }

        /// <summary>
        /// The current culture is saved and the thread is switched to the invariant culture, so
        /// numbers are formatted with '.' as the decimal separator whatever the user's locale. Each
        /// call must be paired with ResetCulture, or the thread keeps the invariant culture.
        /// </summary>
        protected void SetCulture()
        {
            _culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        }

        protected void ResetCulture()
        {
            // This restores the culture saved by the last SetCulture. Without a prior SetCulture,
            // it restores the culture captured when the field was initialised.
            System.Threading.Thread.CurrentThread.CurrentCulture = _culture;
        }


        /// <summary>
        /// The static constructor runs once per AppDomain, before the first instance is built. The
        /// ACT core is therefore initialised before any constructor code uses it.
        /// </summary>
        static WBLSDynaModel()
        {
            Core.Initialize();
        }

        public string SolverFilesDirectory
        {
            get { return _solverFilesDirectory; }
        }

        /// <summary>
        ///  
        ///    private  function  - WBLSDynaModel.GetRemotePoint  
        ///    The function retrieves a remote point data object of a point mass WB ID.
        ///    
        ///  </summary>
        ///  
        ///  
        ///  <remarks>
        ///   
        ///   The steps include:
        ///   1. Check that the _dRemotes collection is not empty.
        ///   2. Retrieve the remote point by looking up the WB ID in the _dReomotes dictionary.
        ///   3. Return the retrieved remote point.
        ///    
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <param name="wbId" type="System.int">
        ///    <para>
        /// retrieves a remote point given its id.
        ///  </para>
        ///  </param>
        ///  
        ///  
        ///  <returns>
        /// Remote point object
        ///  </returns>
        ///  
        ///  <exception cref="InvalidOperationException">
        ///     
        ///  </exception>
        /// 
        private RemotePointWrapper GetRemotePoint(int wbId)
        {
            try
            {
                // An empty remote dictionary returns null at once instead of scanning.
                if (!_dRemotes.Any())
                {
                    return null;
                }
                // FirstOrDefault yields a default pair with key 0 when no remote matches the id.
                // LS-DYNA ids stored as keys are positive, so a key of 0 or less means "not
                // found".
                KeyValuePair<int, ISelectionInfo> kvp =
                    _dRemotes.FirstOrDefault(o => o.Value.Id == wbId);

                if (kvp.Key <= 0)
                {
                    return null;
                }

                // The result is null when the stored selection is not a RemotePointWrapper. Any
                // exception in the lookup is replaced by a bare InvalidOperationException, and the
                // original error is lost.
                RemotePointWrapper p = (kvp.Value as RemotePointWrapper);
                return p;
            }
            catch
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The fucntion retrieves a LsDyna remote point data object given its ID.
        /// </summary>
        /// 
        ///  <remarks>
        ///   
        ///   The steps include:
        ///   1. Check if the lsdynaid exists in _dRemotes structure
        ///   2. Retrieve the LS Dyna remote point data object.
        ///  
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <param name="lsdynaid" type="System.int">
        ///    <para>
        /// retrieves a remote point given its id.
        ///  </para>
        ///  </param>
        ///  
        ///  
        ///  <returns>
        /// Remote point data object
        ///  </returns>
        ///  
        ///  <exception cref="InvalidOperationException">
        ///     
        ///  </exception>
        /// 
        private RemotePointWrapper GetRemotePointByLsDynaId(int lsdynaid)
        {
            try
            {
                // Here the key is the LS-DYNA id, so a direct key check is enough. In
                // GetRemotePointByWbId the Workbench id is a value and needs a scan.
                if (_dRemotes.Keys.Contains(lsdynaid))
                {
                    RemotePointWrapper dataobject = _dRemotes[lsdynaid] as RemotePointWrapper;
                    return dataobject;
                }
                return null;
            }
            catch
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The fucntion retrieves a remote point data object given its ID.
        /// </summary>
        /// 
        ///  <remarks>
        ///   
        ///   The steps include:
        ///  1. Create a list of Wb IDs from the _dRemotes collection.
        ///  2. Check if the list contains the received Wb ID .If so
        ///  3. Retrieve the remote point data object by looking up the the Wb ID in the _dRemotes collection.
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <param name="wbid" type="System.int">
        ///    <para>
        /// retrieves a remote point given its id.
        ///  </para>
        ///  </param>
        ///  
        ///  
        ///  <returns>
        /// Remote point data object
        ///  </returns>
        ///  
        ///  <exception cref="InvalidOperationException">
        ///     
        ///  </exception>
        /// 
        private RemotePointWrapper GetRemotePointByWbId(int wbid)
        {
            try
            {
                // The Workbench ids are collected first, so a missing id returns null instead of
                // relying on the default pair.
                List<int> list = (from selectionInfo in _dRemotes select selectionInfo.Value.Id).ToList();
                if (list.Contains(wbid))
                {
                    KeyValuePair<int, ISelectionInfo> kvp =
                        _dRemotes.FirstOrDefault(o => o.Value.Id == wbid);

                    return kvp.Value as RemotePointWrapper;
                }
            }
            catch
            {
                throw new InvalidOperationException();
            }

            return null;
        }


        /// <summary>
        /// The function retrieves the LS-DYNA ID of a LS-DYNA part.
        /// </summary>
        /// 
        ///  <remarks>
        /// This id is equivalent to the LS-DYNA part id.
        ///   The steps include:
        ///  1. Retrieve the LS-DYNA part looking up with its Wb ID in the _parts collection
        ///  2. Get the part id
        /// </remarks>
        /// 
        /// 
        ///  <param name="wbId" type="System.int">

        ///  </param>
        ///  
        ///  
        ///  <returns>
        /// LS-DYNA part id. Returns 0 if there is no part with the given Wb Id.
        ///  </returns>
        ///
        private int GetPartLsdynaId(int wbId)
        {
            // 0 means that no part has this reference id. Callers must not treat 0 as a valid part
            // id.
            int result = 0;
            LsDynaPart dataObject = _parts.Find(o => o.RefId == wbId);
            if (dataObject != null)
            {
                result = (int)dataObject.ID;
            }
            return result;
        }

        /// <summary>
        /// The function retrieves a Ls-Dyna part given its Wb ID.
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        ///  1. Retrieve the LS-DYNA part looking up with its Wb ID in the _parts collection
        ///  
        /// </remarks>
        /// 
        /// 
        ///  <param name="wbId" type="System.int">

        ///  </param>
        ///  
        ///  
        ///  <returns>
        /// Ls-Dyna part. Returns null if it does not exist.
        ///  </returns>
        ///
        protected LsDynaPart GetLsdynaPartByWbId(int wbId)
        {
            // The part list is searched twice. The result is the first part whose RefId matches,
            // or null.
            if (_parts.Find(o => o.RefId == wbId) != null)
            {
                return _parts.Find(o => o.RefId == wbId);
            }
            return null;
        }

        /// <summary>
        /// The function returns the LS-DYNA Id of the named selection that is equivalent to the LS-DYNA set.
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        ///  1. Retrieve the named selection (ISelectionInfo) by looking up the named selection's Wb ID in the _dComponents collection.
        ///  2. If the named selection exists in the _dComponents collection, the LS-DYNA id is retrieved from the names selection data object.
        /// </remarks>
        /// 
        /// 
        ///  <param name="wbId" type="System.int">

        ///  </param>
        ///  
        ///  
        ///  <returns>
        /// LS-DYNA id
        ///  </returns>
        ///
        private int GetComponentLsdynaId(int wbId)
        {
            // A default pair has a null value, which is why a null info means "no set for this
            // Workbench id" and the method returns 0. When found, the dictionary key is the
            // LS-DYNA set id.
            KeyValuePair<int, ISelectionInfo> kvp =
                _dComponents.FirstOrDefault(o => o.Value.Id == wbId);

            ISelectionInfo info = kvp.Value;
            if (info != null)
            {
                return _dComponents.FirstOrDefault(o => o.Value.Id == wbId).Key;
            }
            return 0;
        }

        /// <summary>
        /// The function returns the LS-DYNA Id of a remote point.
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        ///  1. Get the LS-DYNA id from the _dRemotes collection by looking up the Wb Id of the remote point.
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <param name="wbId" type="System.int">

        ///  </param>
        ///  
        ///  
        ///  <returns>
        /// LS-DYNA id. Returns 0 if the remote point does not exist.
        ///  </returns>
        ///
        private int GetRemotePointLsdynaId(int wbId)
        {
            // This follows the same rule as GetComponentLsdynaId, applied to remote points. The
            // key is the LS-DYNA id, and 0 means not found.
            KeyValuePair<int, ISelectionInfo> kvp =
                _dRemotes.FirstOrDefault(o => o.Value.Id == wbId);

            ISelectionInfo info = kvp.Value;
            if (info != null)
            {
                return _dRemotes.FirstOrDefault(o => o.Value.Id == wbId).Key;
            }
            return 0;
        }

        /// <summary>
        /// The function returns a new LS-DYNA ID of a named selection object (Ls-Dyna Set).
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        ///  A global variable _setid is used in the function. Each time a new id is requested, the value is incremented by 1.
        ///  1. Create a list of numbers from the values of _userDefinedNamedSelectionsIds.
        ///  2. Verify that this id is not in the list of ids.
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <returns>
        /// LS-DYNA id
        ///  </returns>
        ///
        private int GetNewComponentId()
        {
            // The counter is advanced before use, so ids start at the stored value plus 1. Ids
            // already taken by user-defined named selections are skipped. Example: _setid is 4 and
            // the user ids include 5 and 6, so this returns 7 and leaves _setid at 7.
            _setid++;

            // Only the values of the user dictionary are compared, so an id used as a key there is
            // not skipped. The list is rebuilt on every loop pass.
            while (_userDefinedNamedSelectionsIds.Values.ToList().Contains(_setid)) {
                _setid++;
            }            
            return _setid;
        }

        /// <summary>
        /// The function returns a new LS-DYNA ID for a remote point data object.
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        ///  The counters _pid and _rbid are both incremented by 1 each time a new id is requested.
        ///  _pid is shared with the part ids; the value of _rbid is returned.
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <returns>
        /// LS-DYNA remote point id.
        ///  </returns>
        ///
        private int GetNewRemotePointId()
        {
            // _pid is also advanced so that parts and remote points draw from the same numbering,
            // while the returned value comes from _rbid. Example: with _pid at 3 and _rbid at 0,
            // this returns 1 and the next part id is 5.
            _pid++;
            _rbid++;
            return _rbid;
        }

        /// <summary>
        /// The function returns a new LS-DYNA ID for a part.
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        ///  A global variable _pid is used in the function. This variable is also incremented when a new remote point Id is requested,
        ///  Each time a new id is requested, the value is incremented by 1.
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <returns>
        /// LS-DYNA part id.
        ///  </returns>
        ///
        private int GetNewLsDynaPartId()
        {
            _pid++;
            // Each new part also consumes one material id, keeping _mid advancing in step with the
            // parts. The material id itself is not returned here, so callers that need it must
            // read _mid.
            GetNewMaterialId();
            return _pid;
        }

        /// <summary>
        /// The function returns a new LS-DYNA ID for a material.
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        /// _mid is a private counter used in the function. Each time a new id is requested, the value is incremented by 1    
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <returns>
        /// LS-DYNA material id.
        ///  </returns>
        ///
        private int GetNewMaterialId()
        {
            // Ids are never reused and have no upper check. Each call returns the previous value
            // plus 1.
            _mid++;
            return _mid;
        }

        /// <summary>
        /// The function returns a new LS-DYNA ID for curve.
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        /// _lcid is a private counter used in the function. Each time a new id is requested, the value is incremented by 1  
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <returns>
        /// LS-DYNA curve id.
        ///  </returns>
        ///
        private int GetNewCurveId()
        {
            // Curve ids only grow. The first id is the counter's initial value plus 1.
            _lcid++;
            return _lcid;
        }        

        /// <summary>
        /// The function returns a new LS-DYNA ID for a node.
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        /// _nodeindex is a private member of type of long used in the function. Each time a new id is requested, the value is incremented by 1      
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <returns>
        ///  LS-DYNA node id.
        ///  </returns>
        ///
        private long GetNewNodeId()
        {
            // This continues from the seed set in the constructor: the highest mesh or remote
            // point node id.
            _nodeindex++;
            return _nodeindex;
        }

        /// <summary>
        /// The function returns a new LS-DYNA ID for an element.
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        /// _elementindex is a private member of type of long used in the function. Each time a new id is requested, the value is incremented by 1      
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <returns>
        ///  LS-DYNA element id.
        ///  </returns>
        ///
        private long GetNewElementId()
        {
            // This continues from the highest mesh element id, so new elements never collide with
            // mesh elements.
            _elementindex++;
            return _elementindex;
        }

        /// <summary>
        /// The function returns a new LS-DYNA ID for a vector.
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        /// _vid is a private member of type of int used in the function. Each time a new id is requested, the value is incremented by 1      
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <returns>
        ///  LS-DYNA vector id.
        ///  </returns>
        ///
        private long GetNewVectorId()
        {
            // Vector ids only grow. An int counter is widened to long on return.
            _vid++;
            return _vid;
        }

        /// <summary>
        /// The function returns a new LS-DYNA ID for a contact.
        /// </summary>
        /// 
        ///  <remarks>
        /// 
        ///   The steps include:
        /// _cid is a private member of type of int used in the function. Each time a new id is requested, the value is incremented by 1      
        /// 
        ///  </remarks>
        /// 
        /// 
        ///  <returns>
        ///  LS-DYNA contact id.
        ///  </returns>
        ///
        private long GetNewContactId()
        {
            // Contact ids only grow. An int counter is widened to long on return.
            _cid++;
            return _cid;
        }
        
        /// <summary>
        /// This is the default unit until the constructor copies the mesh unit. It stays "m" when
        /// there is no mesh.
        /// </summary>
        private string _meshunit = "m";

        /// <summary>
        /// This holds the culture to restore in ResetCulture. It is overwritten by each SetCulture
        /// call.
        /// </summary>
        private System.Globalization.CultureInfo _culture = System.Globalization.CultureInfo.CurrentCulture;
    }
}
