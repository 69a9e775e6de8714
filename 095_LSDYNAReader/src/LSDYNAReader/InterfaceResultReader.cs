/*
 * Reads contact interface results from an input.intfor binary file and gives per-node contact
 * pressures and forces for one user contact and side. InitReader parses the control header, node
 * coordinates, segment records and entity identifiers in file order, then builds a node-to-segment
 * map and the size of one state. SetCurrentStep chooses the step, and SetContact and
 * SetContactSide choose the contact and side. GetValues then loads that state's segment values
 * into _currentResults and returns, for a node, the maximum over its adjacent segments on the
 * chosen interface. Result names other than the four contact names go to a displacement reader
 * created from the solver's script extension.
 */
using static OnDemandReader.BinaryReaderExtension;
using System;
using System.IO;
using System.Collections.Generic;
using Melmedex.ACTLSDYNA.Interfaces;
using Melmedex.ACT.Interfaces.Post;
using System.Linq;
using Melmedex.ACT.Interfaces.UserObject;
using OnDemandReader;

namespace LSDYNAReader
{
    public class InterfaceResultReader : ResultReader,
        ICustomContactResultReader

    {
        #region PROPERTIES

        /// <summary>
        /// These counts read through to the control and identifier sections, whose values
        /// InitReader fills when it parses the file.
        /// </summary>
        public uint NumberOfNodes
        {
            get { return _controlSection.NumberOfNodes; }
        }

        public uint NumberOfSegments
        {
            get { return _controlSection.NumberOfSegments; }
        }

        public uint NumberOfAdditionalStorage
        {
            get { return _controlSection.NumberOfAdditionalStorage; }
        }

        private bool ArbitraryMaterialIdentificationIsUsed
        {
            get { return _idSection.ArbitraryMaterialIdentificationIsUsed; }
        }

        public uint NumberOfSolidElements
        {
            get { return _idSection.NumberOfSolidElements; }
        }

        public uint NumberOfBeamElements
        {
            get { return _idSection.NumberOfBeamElements; }
        }

        public uint NumberOfShellElements
        {
            get { return _idSection.NumberOfShellElements; }
        }

        public uint NumberOfThickShellElements
        {
            get { return _idSection.NumberOfThickShellElements; }
        }

        public uint NumberOfMaterials
        {
            get
            {
                return _idSection.NumberOfMaterials;

            }
        }

        public uint NumberOfTemperaturesOutput
        {
            get { return _controlSection.NumberOfTemperaturesOutput; }
        }

        public int Dimensionality
        {
            get 
            {
                return _controlSection.Dimensionality ; 
            }
        }
        #endregion

        /// <summary>
        /// Control header read first; most counts above and the state layout come from it.
        /// </summary>
        private InterfaceControlSection _controlSection = new InterfaceControlSection();
        /// <summary>
        /// Holds node coordinates, five-entry segment records and the id-to-index maps filled
        /// during InitReader.
        /// </summary>
        private InterfaceFileGeometry _initialGeometry = new InterfaceFileGeometry();
        /// <summary>
        /// Holds element counts, the material count and the arbitrary-section flag; it is read only
        /// when NumberOfAdditionalStorage is nonzero.
        /// </summary>
        private IdentifierSection _idSection = new IdentifierSection();
        // nodes id to adjacent segment index
        private Dictionary<uint, List<uint>> _nodesToSegments = new Dictionary<uint, List<uint>>();

        /// <summary>
        /// Stream opened on input.intfor in InitReader and closed in its finally block.
        /// </summary>
        private FileStream _intbinaryFile;
        /// <summary>
        /// Flat state values with Nv2D entries per segment; while null, every contact query returns
        /// zeros.
        /// </summary>
        private double[] _currentResults;


        public InterfaceResultReader(string solverFileDirectory) : base(solverFileDirectory)
        { }

        /// <summary>
        /// Stores Displacement Reader object
        /// </summary>
        public InterfaceResultReader(string solverFileDirectory, string dispreaderClassName, Melmedex.ACT.Interfaces.UserObject.IUserSolver solver) : base(solverFileDirectory)
        {
            // _solver must be set before GetReader runs, because the class is looked up through
            // the solver's script extension.
            _displacementReaderClassName = dispreaderClassName;
            _solver = solver;
            _displacementreader = GetReader(_displacementReaderClassName);
            // The displacement reader works on the same solver directory as this reader.
            _displacementreader.SetDirectory(SolverFilesDirectory);


        }


        public InterfaceResultReader(string[] arguments)
            : base(arguments)
        { }

        protected override void InitReader()
        {
            Clear();
            if (SolverFilesDirectory == null)
                throw new InvalidDirectoryException(SolverFilesDirectory);
            // Only input.intfor in the directory is read; if it is absent, FileNotFoundException
            // is thrown before any stream is opened.
            if (!File.Exists(SolverFilesDirectory + @"\input.intfor"))
                throw new FileNotFoundException();

            // Uri.LocalPath turns the concatenated string into a local file path.
            String binaryPath = new Uri(SolverFilesDirectory + @"\input.intfor").LocalPath;
            storeFiles(binaryPath);
            _intbinaryFile = new FileStream(binaryPath, FileMode.Open, FileAccess.Read);
            try
            {
            _reader = new BinaryReader(_intbinaryFile);
            SetWordSize(_reader);

            // Sections are read in sequence, so this order must match the file: control header,
            // node coordinates, segment records, then the optional identifier block.
            _controlSection.Initialize(_reader);
            FillInitialGeometry(_reader);
            // With no additional storage, the identifiers, node-to-segment map, state size and
            // GatherInformation are all skipped, so _nodesToSegments stays empty and every contact
            // query returns zeros.
            if (NumberOfAdditionalStorage != 0)
            {
                _idSection.Initialize(_reader);
                if (ArbitraryMaterialIdentificationIsUsed)
                {
                    // The arbitrary section is six words read in this order and stored on the
                    // identifier section.
                    uint UserContactSurfaceSlaveId = _reader.ReadNewWordAsUnsignedInt();
                    uint UserContactSurfaceMasterId = _reader.ReadNewWordAsUnsignedInt();
                    uint UserContactSurbaceSlaveSideType = _reader.ReadNewWordAsUnsignedInt();
                    uint UserContactSurfaceMasterSideType = _reader.ReadNewWordAsUnsignedInt();
                    uint FiniteElementMethodsSlaveOrMaster = _reader.ReadNewWordAsUnsignedInt();
                    uint UserContactSlaveOrMasterMaterial = _reader.ReadNewWordAsUnsignedInt();

                    _idSection.AddarbitrarySection(UserContactSurfaceSlaveId, UserContactSurfaceMasterId,
                                                    UserContactSurbaceSlaveSideType, UserContactSurfaceMasterSideType,
                                                    FiniteElementMethodsSlaveOrMaster, UserContactSlaveOrMasterMaterial);

                    uint nnode = NumberOfNodes;
                    uint nsolid = NumberOfSolidElements;
                    uint nbeam = NumberOfBeamElements;
                    uint nshell = NumberOfShellElements;
                    uint ntshell = NumberOfThickShellElements;
                }

                // Must come before RegisterSegments, which turns segment internal numbers into
                // node ids through the _nodeIdsList filled here.
                FetchEntitiesIdentifier(_reader);
                RegisterSegments();
                _stateSize = CalculateStateSize();

                // The base field gets this stream before GatherInformation runs.
                _binaryFile = _intbinaryFile;
                GatherInformation();
            }
            }
            finally
            {
            // The stream is closed whether parsing succeeds or throws.
            _intbinaryFile.Close();
            }
            SetSolverUnits();
        }

        private void FillInitialGeometry(BinaryReader breader)
        {
            FillNodes(breader);
            FillSegments(breader);
        }

        private void FillNodes(BinaryReader breader)
        {
            uint nnodes = NumberOfNodes;
            double[] nodalCoordinates = breader.Read3DNodalList(nnodes);
            _initialGeometry.Coordinates = nodalCoordinates;
        }

        private void FillSegments(BinaryReader breader)
        {
            uint numberofsegments = NumberOfSegments;
            // Five words per segment: entries 0 to 3 are 1-based node internal numbers, and entry
            // 4 is compared with an interface index in the result lookups.
            List<uint> segments = breader.ReadUnsignedIntList(5 * numberofsegments);
            _initialGeometry._mSegments = segments;
        }

        /// <summary>
        /// Maps each of a segment's four corner nodes to the segment index. A segment that repeats
        /// a node is added once per repeat: corners 1,2,3,3 add the segment once to the first two
        /// nodes and twice to the third.
        /// </summary>
        public void RegisterSegments()
        {
            for (uint segmentindex = 0; segmentindex < NumberOfSegments; segmentindex++)
            {
                for (uint j = 0; j < 4; j++)
                {
                    uint internalnumber = _initialGeometry._mSegments[5 * (int)segmentindex + (int)j];
                    // Internal numbers must run from 1 to NumberOfNodes, and _nodeIdsList must
                    // already be filled.
                    uint nodeid = _initialGeometry._nodeIdsList[(int)internalnumber - 1];
                    uint segmentindexext = segmentindex;
                    if (_nodesToSegments.ContainsKey(nodeid))
                    {
                        _nodesToSegments[nodeid].Add(segmentindexext);
                    }
                    else
                    {
                        _nodesToSegments[nodeid] = new List<uint>() { segmentindexext };
                    }
                }
            }
        }

        private void FetchEntitiesIdentifier(BinaryReader breader)
        {
            uint numberofnodes = NumberOfNodes;
            List<uint> nodeIdsList = breader.ReadUnsignedIntList(numberofnodes);
            _initialGeometry._nodeIdsList = nodeIdsList;
            // Maps each external node id to its zero-based position; a repeated id keeps the later
            // position.
            for (uint nodeindice = 0; nodeindice < numberofnodes; nodeindice++)
            {
                _initialGeometry._nodeIds[nodeIdsList[(int)nodeindice]] = nodeindice;
            }

            uint numberofsolids = NumberOfSolidElements;
            List<uint> solidIdlist = breader.ReadUnsignedIntList(numberofsolids);
            for (uint solidindex = 0; solidindex < numberofsolids; solidindex++)
            {
                _initialGeometry._solidIds[solidIdlist[(int)solidindex]] = solidindex;
            }

            // Beam, shell and thick-shell ids are read one word at a time into the same
            // id-to-index form.
            uint numberofbeams = NumberOfBeamElements;
            for (uint i = 0; i < numberofbeams; i++)
            {
                var beamid = breader.ReadNewWordAsUnsignedInt();
                _initialGeometry._beamIds[beamid] = i;
            }

            uint numberofshells = NumberOfShellElements;
            for (uint i = 0; i < numberofshells; i++)
            {
                var shellid = breader.ReadNewWordAsUnsignedInt();
                _initialGeometry._shellIds[shellid] = i;
            }

            uint numberofthickShell = NumberOfThickShellElements;
            for (uint i = 0; i < numberofthickShell; i++)
            {
                var tshellid = breader.ReadNewWordAsUnsignedInt();
                _initialGeometry._tshellIds[tshellid] = i;
            }

            // Three blocks of NumberOfMaterials signed words follow: slave surface ids, master
            // surface ids, then slave-or-master flags.
            uint numberofmaterials = NumberOfMaterials;
            List<Int32> slaveUserContactSurfaceIdList = new List<Int32>();// UserContactSurfaceSlaveId
            List<Int32> masterUserContactSurfaceIdList = new List<Int32>(); // UserContactSurfaceMasterId
            List<Int32> FEMSlavecontact = new List<Int32>(); // FiniteElementMethodsSlaveOrMaster

            uint UserContactIndextoExtIndexId = 0;
            for (UInt64 i = 0; i < numberofmaterials; i++)
            {
                var UserContactSurfaceSlaveId = breader.ReadNewWordAsInt();
                slaveUserContactSurfaceIdList.Add(UserContactSurfaceSlaveId);
                // generate User Contact Slave Id ext Index Id
                var udc = _initialGeometry.UserContactIdsToIndex;
                // A duplicate id is still added to the list above but gets no new index.
                if (udc.ContainsKey(UserContactSurfaceSlaveId))
                    continue;
                // An id and its negation share one counter value n: the negative id gets 2n-1 and
                // the positive id gets 2n. For example, a first new id 5 gives n=1 and index 2,
                // and a later -5 gets 2-1=1. A next new id -7 gives n=2 and index 3, and a later 7
                // gets 4.
                if (udc.ContainsKey(-UserContactSurfaceSlaveId))
                    udc[UserContactSurfaceSlaveId] = UserContactSurfaceSlaveId < 0 ? udc[-UserContactSurfaceSlaveId] - 1 : udc[-UserContactSurfaceSlaveId] + 1;
                else
                {
                    UserContactIndextoExtIndexId = UserContactIndextoExtIndexId + 1;
                    udc[UserContactSurfaceSlaveId] = UserContactSurfaceSlaveId < 0 ? 2 * UserContactIndextoExtIndexId - 1 : 2 * UserContactIndextoExtIndexId;
                }

            }

            for (UInt64 i = 0; i < numberofmaterials; i++)
            {
                var UserContactSurfaceMasterId = breader.ReadNewWordAsInt();
                masterUserContactSurfaceIdList.Add(UserContactSurfaceMasterId);
            }

            for (UInt64 i = 0; i < numberofmaterials; i++)  //FiniteElementMethodsSlaveOrMaster
            {
                var FiniteElementMethodsSlaveOrMaster = breader.ReadNewWordAsInt();
                FEMSlavecontact.Add(FiniteElementMethodsSlaveOrMaster);
            }

        }

        /// <summary>
        /// Bytes in one state: one time word, the global variables, temperatures, three
        /// displacement and three velocity words per node scaled by IU and IV, and Nv2D words per
        /// segment. With word size 4, no globals or temperatures, 10 nodes, IU 1, IV 0, 2 segments
        /// and Nv2D 16: 4+120+128 = 252.
        /// </summary>
        private long CalculateStateSize()
        {
            var wordsize = BinaryReaderExtension.WordSize;

            long statesize = 0;
            statesize += wordsize; //time
            statesize += _controlSection.NumberOfGlobalVariables * wordsize;

            statesize += NumberOfNodes * NumberOfTemperaturesOutput * wordsize; //temperatures
            statesize += NumberOfNodes * _controlSection.IU * 3 * wordsize;    //displacements
            statesize += NumberOfNodes * _controlSection.IV * 3 * wordsize;   //velocities
            statesize += NumberOfSegments * _controlSection.Nv2D * wordsize;  //contact pressure...

            return statesize;
        }

        /// <summary>
        /// Skips the time word, the global variables and any temperature, displacement and velocity
        /// blocks in file order, then reads the contact values; the reader must already be at the
        /// start of a state.
        /// </summary>
        private double[] processState(BinaryReader breader)
        {
            this.skipWords(1, breader);

            int n = (int)_controlSection.NumberOfGlobalVariables;
            this.skipWords(n, breader);

            if (_controlSection.IT != 0)
            {
                this.skipWords((int)NumberOfNodes, breader); //temperatures
            }
            if (_controlSection.IU != 0)
            {
                this.skipWords(3 * (int)NumberOfNodes, breader); //displacements
            }
            if (_controlSection.IV != 0)
            {
                this.skipWords(3 * (int)NumberOfNodes, breader); //velocities
            }
            // Later indexed as Nv2D * segment + component.
            double[] contactresults = breader.ReadTensor(NumberOfSegments, _controlSection.Nv2D);
            return contactresults;

        }

        /// <summary>
        /// Chooses by exact result name; Gap and any unknown name give a single zero.
        /// </summary>
        private double[] GetNodalResult(string resultName, int entityId, int usercontactId, bool master)
        {

            // Normal and shear pressure are components 0 and 1 of each segment's values, scaled by
            // _pressureFactor; contact force is scaled by _forceFactor.
            if (resultName == "Normal Pressure")
                return GetScalarResult(entityId, _pressureFactor, 0, usercontactId, master);
            if (resultName == "Shear Pressure")
                return GetScalarResult(entityId, _pressureFactor, 1, usercontactId, master);
            if (resultName == "Contact Force")
                return GetContactForceResult(entityId, _forceFactor, usercontactId, master);
            if (resultName == "Gap")
                return new[] { 0.0 };
            return new[] { 0.0 };
        }

        /// <summary>
        /// Returns fact times the largest value of component id among the node's adjacent segments
        /// on the chosen interface. No loaded state, no segments for the node, an unknown contact
        /// key or no matching segment gives a single zero.
        /// </summary>
        private double[] GetScalarResult(int entityId, double fact, int id, int usercontactId, bool master)
        {

            if (_currentResults != null)
            {
                uint nodeid = (uint)entityId;
                if (_nodesToSegments.ContainsKey(nodeid))
                {
                    // ToList makes a new list, so RemoveAll leaves the shared map unchanged.
                    List<uint> adjacentsegments = _nodesToSegments[nodeid].ToList();
                    // The master side looks up the positive contact id and any other side its
                    // negation, matching the signed keys built in FetchEntitiesIdentifier.
                    var ucid = master ? usercontactId : -usercontactId;

                    if (_initialGeometry.UserContactIdsToIndex.ContainsKey(ucid))
                    {
                        uint interfaceId = _initialGeometry.UserContactIdsToIndex[ucid];
                        // Entry 4 of a segment record holds its interface index; segments of other
                        // interfaces are dropped.
                        adjacentsegments.RemoveAll((segmentindex) => _initialGeometry._mSegments[5 * (int)segmentindex + 4] != interfaceId);
                        if (adjacentsegments.Any())
                        {
                            // With Nv2D 16 and segments 2 and 5 with id 0, the values at 32 and 80
                            // are compared and the larger is kept.
                            List<double> results = adjacentsegments.Select((segmentindex) =>
                                                      _currentResults[_controlSection.Nv2D * segmentindex + id]).ToList();
                            return new double[] { (double)fact * results.Max() };
                        }

                    }
                }
            }
            return new double[1];
        }

        /// <summary>
        /// Returns x, y and z force, each fact times its maximum over the matching adjacent
        /// segments; all three are zero when nothing matches.
        /// </summary>
        private double[] GetContactForceResult(int entityId, double fact, int usercontactId, bool master)
        {
            if (_currentResults != null)
            {
                uint nodeid = (uint)entityId;
                if (_nodesToSegments.ContainsKey(nodeid))
                {
                    List<uint> adjacentsegments = _nodesToSegments[nodeid].ToList();
                    var ucid = master ? usercontactId : -usercontactId;
                    if (_initialGeometry.UserContactIdsToIndex.ContainsKey(ucid))
                    {
                        uint interfaceId = _initialGeometry.UserContactIdsToIndex[ucid];
                        adjacentsegments.RemoveAll((segmentindex) => _initialGeometry._mSegments[5 * (int)segmentindex + 4] != interfaceId);
                        List<double> fxs = new List<double>();
                        List<double> fys = new List<double>();
                        List<double> fzs = new List<double>();
                        if (adjacentsegments.Any())
                        {
                            foreach (uint element in adjacentsegments)
                            {
                                // The triple starts at 7, 10 or 13 when the node is the segment's
                                // entry 1, 2 or 3; entry 0 and no match both use 4.
                                int startindex = 4;
                                var nodeindex1 = _initialGeometry._mSegments[5 * (int)element + 1];
                                var nodeentityid1 = _initialGeometry._nodeIdsList[(int)nodeindex1 - 1];
                                var nodeindex2 = _initialGeometry._mSegments[5 * (int)element + 2];
                                var nodeentityid2 = _initialGeometry._nodeIdsList[(int)nodeindex2 - 1];
                                var nodeindex3 = _initialGeometry._mSegments[5 * (int)element + 3];
                                var nodeentityid3 = _initialGeometry._nodeIdsList[(int)nodeindex3 - 1];
                                if (entityId == nodeentityid1) startindex = 7;
                                else if (entityId == nodeentityid2) startindex = 10;
                                else if (entityId == nodeentityid3) startindex = 13;

                                // With Nv2D 16, segment 3 and the node at entry 2, this reads
                                // indices 58, 59 and 60.
                                fxs.Add(_currentResults[(_controlSection.Nv2D * element) + startindex]);
                                fys.Add(_currentResults[(_controlSection.Nv2D * element) + startindex + 1]);
                                fzs.Add(_currentResults[(_controlSection.Nv2D * element) + startindex + 2]);
                            }
                            // Each maximum is taken per component, so the three values may come
                            // from different segments.
                            return new double[] { (double)fact * fxs.Max(), (double)fact * fys.Max(), (double)fact * fzs.Max() };
                        }
                    }
                }
            }
            return new double[3];
        }

        /// <summary>
        /// Reads the state of the given step into the current results.
        /// </summary>
        /// <param name="resultName">The name of the result</param>
        private void GetResult(string resultName, int step)
        {

            // Loads a state only when one with this Id exists; otherwise _currentResults and the
            // cached step keep their previous values.
            var state = _stateInfos.Find(o => o.Id == step);
            if (state != null)
            {
                GotoFilePosition(state.pos, state.FileName);
                _currentResults = processState(_reader);
                // Recording the step lets GetValues skip rereading while the result set stays the
                // same.
                _currentResultsListStep = step;
            }
        }

        /// <summary>
        /// Get value on Ids
        /// </summary>
        public override void GetValues(string resultName, IResultCollector collector)
        {
            _newResultName = resultName;

            var registeredVariables = new List<string>() {
             "Normal Pressure", "Shear Pressure", "Contact Force", "Gap" };
            // Only these four names are served from the contact file; every other name goes to the
            // displacement reader.
            if (registeredVariables.Contains(resultName))
            {
                foreach (int id in collector.Ids)
                {
                    collector.SetValues(id, GetValues(resultName, id));
                }
                _binaryFile.Close();
            }
            else
            {
                _displacementreader.GetValues(resultName, collector);
            }

        }
        public override IEnumerable<double> GetValues(string resultName, int entityId)
        {

            // In time mode the values at the two bracketing steps are blended linearly: frac 0.25
            // with values 4 and 8 gives 5. If the arrays differ in length, the current result set
            // is used instead.
            if (byTime)
            {
                double[] v0 = GetValues(CurrentStep, resultName, entityId).ToArray();
                double[] v1 = GetValues(_nextstep, resultName, entityId).ToArray();
                double[] v = new double[v0.Length];
                if (v0.Length == v1.Length)
                {
                    for (int i = 0; i < v0.Length; i++)
                        v[i] = (1.0 - _frac) * v0[i] + _frac * v1[i];
                    return v;
                }
            }

            // The state is reread only when the requested set differs from the one last loaded.
            if (_currentResultsListStep != _currentResultSet)
            {
                GetResult(resultName, _currentResultSet);
            }
            // Any side other than Master counts as the slave side.
            var master = _side == ContactSideEnum.Master ? (bool)true : (bool)false;
            return GetNodalResult(resultName, entityId, _usercontactId, master);
        }


        /// <summary>
        /// Loads the given step's state on every call, with no cache check, then reads the node's
        /// result.
        /// </summary>
        public IEnumerable<double> GetValues(int step, string resultName, int entityId)
        {
            GetResult(resultName, step);

            var master = _side == ContactSideEnum.Master ? (bool)true : (bool)false;
            return GetNodalResult(resultName, entityId, _usercontactId, master);
        }

        #region RESULT UNIT CONTACT

        /// <summary>
        /// Sets the user contact id; with the sign taken from the side, it forms the key for every
        /// later lookup.
        /// </summary>
        public void SetContact(int contactId)
        {
            _usercontactId = contactId;
        }

        public void SetContactSide(ContactSideEnum side)
        {
            _side = side;
        }

        int _usercontactId;
        ContactSideEnum _side;
        #endregion






        string _displacementReaderClassName;
        IUserSolver _solver;



        /// <summary>
        /// Looks up a class by name in the solver extension's script scope and creates an instance.
        /// Any exception is swallowed, so a missing class, a failed creation or an instance that is
        /// not an IDynaResultReader all give null.
        /// </summary>
        IDynaResultReader GetReader(string className)
        {
            //Retrieve Loader Class Type
            object extensionLoaderType = null;
            try
            {
                var type = _solver.Extension.ScriptScope.GetVariable(className);
                extensionLoaderType = _solver.Extension.ScriptEngine.Operations.CreateInstance(type);
            }
            catch (Exception) { }
            return extensionLoaderType as IDynaResultReader;
        }

        IDynaResultReader _displacementreader;

        /// <summary>
        /// The second set bracketing the requested time; it is used only while byTime is true.
        /// </summary>
        int _nextstep;
        bool byTime = false;
        bool bySet = false;
        /// <summary>
        /// A set of 0 or more selects that set directly. A set of -1 selects by time, taking the
        /// current and next sets and the blend fraction from TimeSteps. Other negative values only
        /// assign CurrentStep and leave the mode flags unchanged.
        /// </summary>
        override public void SetCurrentStep(IStepInfo stepInfo)
        {



            CurrentStep = stepInfo.Set;
            if (stepInfo.Set >= 0)
            {
                bySet = true;
                byTime = false;
            }
            if (stepInfo.Set == -1)
            {
                int cs;
                int ns;
                int ss;
                double frac;
                double[] t = TimeSteps;
                this.GetResultSetsAtTime(t, stepInfo.Time, out cs, out ns, out ss, out frac);
                CurrentStep = cs;
                _nextstep = ns;
                byTime = true;
                bySet = false;
                _frac = frac;
            }
            // The same step information is passed on, so displacement results follow the selected
            // step.
            if (_displacementreader != null)
            {
                _displacementreader.SetCurrentStep((IStepInfo)stepInfo);
            }




        }

        /// <summary>
        /// Weight of _nextstep in time interpolation; 0 gives only CurrentStep.
        /// </summary>
        double _frac;



    }
}
