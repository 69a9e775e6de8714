/*
 * Reads binary d3plot result files and returns node and element values for a given result name and
 * step. InitReader opens the base file and finds its numbered continuation files. It then reads
 * the header, geometry and identifier blocks in file order, computes the byte size of one state,
 * and walks every file to record each state's offset and time. A value request seeks to the
 * recorded state, and processState walks its blocks in order, reading the block the request needs
 * into a dictionary and skipping the rest. The GetValues overloads cache that dictionary by result
 * name and step, then slice it per node or element, scaled by factors chosen from a units file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Post;
using OnDemandReader;

namespace LSDYNAReader
{
    /// <summary>
    /// Every value or step query depends on InitReader having run first, since it fills
    /// _stateInfos, _stateSize, the control section counts and the geometry index maps that the
    /// lookups use.
    /// </summary>
    public class ResultReader : ICustomFieldsResultReader, Melmedex.ACTLSDYNA.Interfaces.IDynaResultReader
    {
        /// <summary>
        /// GatherInformation treats a time word equal to this value as the end of the current
        /// file's states, then moves on to the next file in the list.
        /// </summary>
        private const float EofMarker = -999999.0f;

        // the state size depends on the input parameter settings of the
        // analysis, and is pretty static. The EOF marker is used to detect
        // any difference 
        private const double Epsilon = 1e-30;

        /// <summary>
        /// _binaryFile and _reader are replaced rather than reused by GotoFilePosition and
        /// openNextFile, so reading code must go through _reader after one of those calls to stay
        /// on the same stream.
        /// </summary>
        protected FileStream _binaryFile;

        protected BinaryReader _reader;

        /// <summary>
        /// Read in processMaterialTypeData and exposed unchanged as NumberOfRigidBodyShellElements.
        /// </summary>
        private uint _numrbe;

        /// <summary>
        /// Number of material words that follow it in the material type block; each of those words
        /// is appended to _materialNumbers.
        /// </summary>
        private uint _nummat;


        /// <summary>
        /// Bytes in one state record, set by CalculateStateSize before GatherInformation uses it to
        /// step from one state's start to the next.
        /// </summary>
        protected long _stateSize = 0;

        /// <summary>
        /// Holds the header counts and flags from which most sizes and offsets here are derived;
        /// its Initialize must read the header before any other block is read.
        /// </summary>
        private ControlSection _controlSection = new ControlSection();
        /// <summary>
        /// The base d3plot file followed by its numbered continuation files, in the order the
        /// states are searched.
        /// </summary>
        private List<string> _solverFiles = new List<string>();
        private List<uint> _materialNumbers = new List<uint>();


        private IdentifierSection _idSection = new IdentifierSection();
        private Geometry _initialGeometry = new Geometry();

        /// <summary>
        /// One entry per state found, holding its start offset, file and time; Ids start at 1, so
        /// step n is looked up by Id == n.
        /// </summary>
        protected List<StateInfo> _stateInfos = new List<StateInfo>();

        /// <summary>
        /// Walks _solverFiles; storeFiles leaves it on the base file, and each openNextFile call
        /// advances it to the next entry.
        /// </summary>
        private IEnumerator<string> _fileiterator;

        /// <summary>
        /// _currentResultSet is the requested step, set through CurrentStep, while
        /// _currentResultsListStep is the step the cached dictionary was read for; a mismatch
        /// between them forces a reread.
        /// </summary>
        protected int _currentResultSet;
        private string _currentResultName = "";
        /// <summary>
        /// Holds the name passed to the collector overload of GetValues before its per-id loop
        /// starts.
        /// </summary>
        protected string _newResultName = "";


        /// <summary>
        /// Names reported by ResultNames and GetResultNames; GetValues dispatches on these same
        /// strings.
        /// </summary>
        private List<string> _resultnames = new List<string> { "U",
            "V", "A", "S", "EPTO", "TEMP", "EPS", "EPEL",
            "BEAM_AXIAL_FX", "BEAM_BENDING_MY", "BEAM_BENDING_MZ", "BEAM_TORSION_MX", "BEAM_SHEAR_FY", "BEAM_SHEAR_FZ",
            "EROSION", "EROSION_N","BEAM_AXIAL_F"};

        /// <summary>
        /// Cache of the last state read, keyed by block: U, V, A, TEMP, SOLIDS, SHELLS,
        /// THICKSHELLS, BEAMS, EROSION or NODEFLAGS. It stays null until the first read.
        /// </summary>
        private Dictionary<string, double[]> _currentResultsList = null;
        protected int _currentResultsListStep;

        /// <summary>
        /// Nodal, beam, erosion and temperature requests slice _currentResults, while stress and
        /// strain requests slice the separate solid and shell arrays below.
        /// </summary>
        private double[]  _currentResults;
        private double[] _solidresultsarray;
        private double[] _shellresultsarray;
        /// <summary>
        /// Words per element in one state record. They are used both for the state size and as the
        /// stride when indexing an element's values.
        /// </summary>
        private uint _numberOfResultForSolid;

        private uint _numberOfResultForShell;

        private uint _numberOfResultForBeam;

        /// <summary>
        /// Extra words per solid record; the strain lookup for solids needs at least six of them.
        /// </summary>
        private uint _numberOfAdditionalValuesForSolidResult;

        private uint _numberOfAdditionalValuesForShellResultPerIntegrationPoint;

        /// <summary>
        /// Words taken in each shell record by integration points beyond the first three; shell
        /// strain offsets skip over them.
        /// </summary>
        private uint _integrationPointsAdditionalValuesForShellResult;

        private uint _numberOfTemperaturesOutput;
        private bool _strainsAreOutputted;
        private bool _plasticStrainIsOutputted;

        /// <summary>
        /// Factors applied to values as they are returned. They start at 1.0 and are replaced by
        /// SetSolverUnits only when it can read the units file.
        /// </summary>
        private double _unitLengthFactor = 1.0;
        protected double _pressureFactor = 1.0;
        protected double _forceFactor = 1.0;
        private double _momentFactor = 1.0;

        /// <summary>
        /// Unit system key that selects the factors; it keeps this default unless the units file
        /// names one of the six recognised keys.
        /// </summary>
        private string _solverUnits = "SOLV_MKS";

        
        /// <summary>
        /// Leaves the reader uninitialised; SetDirectory or processForAnalysis must be called
        /// before any value or step query.
        /// </summary>
        public ResultReader()
        {
            

        }

        /// <summary>
        /// Initialises at once, so a directory without a d3plot file leaves the reader empty, and a
        /// null directory throws InvalidDirectoryException.
        /// </summary>
        public ResultReader(string solverFilesDirectory)
        {
            SolverFilesDirectory = solverFilesDirectory;

            InitReader();
        }

        /// <summary>
        /// With one argument, that argument is the directory. With two, the first is used if its
        /// folder holds a d3plot file, otherwise the second. With three or more, no directory is
        /// set, so InitReader throws InvalidDirectoryException. A null or empty array skips
        /// initialisation entirely.
        /// </summary>
        public ResultReader(string[] arguments)
        {
            if (arguments != null && arguments.Length > 0)
            {
                if (arguments.Length == 1)
                {
                    SolverFilesDirectory = arguments[0];
                }
                if (arguments.Length == 2)
                {
                    //sometimes arguments are in the wrong order
                    if (File.Exists(arguments[0] + @"\d3plot"))
                    {
                        SolverFilesDirectory = arguments[0];
                    }
                    else
                    {
                        SolverFilesDirectory = arguments[1];
                    }
                }
                InitReader();
            }
        }

        /// <summary>
        /// Reruns the whole initialisation on the current directory, replacing the recorded states
        /// and initial geometry.
        /// </summary>
        public void processForAnalysis()
        {
            InitReader();
        }

        /// <summary>
        /// Setting a directory rereads everything immediately; no part of the setup is deferred.
        /// </summary>
        public void SetDirectory(string directory)
        {
            SolverFilesDirectory = directory;
            InitReader();
        }

        public string SolverFilesDirectory
        {
            get; set;
        }

        /// <summary>
        /// Detects 4- or 8-byte words by reading the fifteenth word both ways. With 4-byte words it
        /// skips 56 bytes and reads a float; if the value lies in 900..1000, the word size is 4.
        /// Otherwise it rewinds, skips 112 bytes and reads a double, and a value in the same range
        /// gives 8. If neither matches, the static WordSize keeps whatever value it held before.
        /// </summary>
        protected void SetWordSize(BinaryReader reader)
        {
            var wordsize = 4;
            reader.ReadBytes(14 * wordsize);
            var buffer = reader.ReadBytes(wordsize);
            float version = BitConverter.ToSingle(buffer, 0);

            if (version >= 900 && version <= 1000)
            {
                // WordSize is static, so every reader instance and every later ReadNewWord call
                // and skip share it.
                BinaryReaderExtension.WordSize = 4;
            }
            else
            {
                reader.BaseStream.Seek(0, SeekOrigin.Begin);
                wordsize = 8;
                reader.ReadBytes(14 * wordsize);
                buffer = reader.ReadBytes(wordsize);
                version = (float)(BitConverter.ToDouble(buffer, 0));
                if (version >= 900 && version <= 1000)
                {
                    BinaryReaderExtension.WordSize = 8;
                }

            }
            // Rewinding leaves the stream at byte 0, so _controlSection.Initialize reads the
            // header from its start.
            reader.BaseStream.Seek(0, SeekOrigin.Begin);

        }

        /// <summary>
        /// Collects the base file and its continuation files, named by appending a counter:
        /// d3plot01 through d3plot09, then d3plot10, d3plot11 and so on. The search stops at the
        /// first missing number, so a gap hides all later files. Example: with d3plot, d3plot01 and
        /// d3plot03 present, the list holds only d3plot and d3plot01.
        /// </summary>
        protected void storeFiles(string basestring)
        {
            _solverFiles.Clear();
            _solverFiles.Add(basestring);

            var i = 1;
            var s = "0";
            while (File.Exists(basestring + s + i))
            {
                string filename = basestring + s + i;
                i++;

                _solverFiles.Add(filename);
                // Once the counter reaches 10 the zero pad is dropped, so the name after d3plot09
                // is d3plot10, not d3plot010.
                if (i >= 10)
                {
                    s = "";
                }
            }
            // Moving onto the first entry makes CurrentFile the base file, so the first MoveNext
            // in openNextFile yields d3plot01.
            _fileiterator = _solverFiles.GetEnumerator();
            _fileiterator.Reset();
            _fileiterator.MoveNext();
        }

        /// <summary>
        /// Reads a state from wherever _reader stands, without seeking. Any exception is swallowed
        /// after its message, the current result name and the open file name are appended to
        /// exceptionlog.txt in the solver directory. Callers therefore see only a dictionary that
        /// may lack the keys they expect.
        /// </summary>
        private void GetResult(string resultName, ref Dictionary<string, double[]> results)
        {

            try
            {
                processState(_reader, resultName, ref results);
                
            }
            catch (Exception e)
            {
                // FileMode.Append creates the log file when it does not exist and adds to it
                // otherwise.
                var filestream = new FileStream(System.IO.Path.Combine(SolverFilesDirectory, "exceptionlog.txt"), FileMode.Append);
                var file = new StreamWriter(filestream);
                file.WriteLine(e.Message);
                file.WriteLine(_currentResultName);
                file.WriteLine(_binaryFile.Name);
                file.Close();
                filestream.Close();
            }
        }

        /// <summary>
        /// Finds the state by its 1-based Id, seeks to its recorded offset and reads it, then
        /// records the name, dictionary and step as the cache. If no state has that Id, nothing is
        /// read and none of the cache fields change.
        /// </summary>
        private void GetResult(string resultName, int step, ref Dictionary<string, double[]> results)
        {
            var si = _stateInfos.Find(o => o.Id == step);
            if (si != null)
            {
                // GotoFilePosition opens a fresh stream, so this read works even after InitReader
                // or the collector overload has closed _binaryFile.
                GotoFilePosition(si.pos, si.FileName);
                _currentResultSet = si.Id;
                processState(_reader, resultName, ref results);
                _currentResultName = resultName;
                _currentResultsList = results;
                _currentResultsListStep = step;
            }
        }

        /// <summary>
        /// On a name change, refreshes the cached dictionary with a read at the reader's current
        /// position; the cached name and step are not updated here.
        /// </summary>
        public void GetValues(string resultName)
        {

            // check if we already have it
            if (_currentResultName != resultName)
            {
                // A new dictionary per call, so blocks from an earlier read do not carry over into
                // this one.
                var results = new Dictionary<string, double[]>();

                GetResult(resultName, ref results);
                _currentResultsList = results;
            }
        }

        /// <summary>
        /// Empties the file list, the recorded states and the initial geometry so that InitReader
        /// can rebuild them.
        /// </summary>
        public void Clear()
        {
            if (_solverFiles.Count > 0) _solverFiles.Clear();
            if (_stateInfos.Count > 0) _stateInfos.Clear();


            _initialGeometry.Clear();
        }

        /// <summary>
        /// Builds all reader state from the directory's d3plot file. The header blocks are read
        /// strictly in file order: control section, material types, fluid materials, SPH flags,
        /// geometry, optional identifiers, SPH nodes, rigid road data. Each block starts where the
        /// previous one ended, so moving any call shifts every later read. The state size must be
        /// known before GatherInformation steps through the states.
        /// </summary>
        protected virtual void InitReader()
        {
            Clear();
            if (SolverFilesDirectory == null)
            {
                // Only null is rejected here; any other directory without a d3plot file returns
                // with everything cleared and the unit factors unchanged.
                throw new InvalidDirectoryException(SolverFilesDirectory);
            }
            if (File.Exists(SolverFilesDirectory + @"\d3plot"))
            {
                // The Uri constructor needs an absolute path, so a relative directory makes it
                // throw UriFormatException here; LocalPath turns the result back into a file path.
                var uri = new Uri(SolverFilesDirectory + @"\d3plot");
                string path = uri.LocalPath;

                storeFiles(path);

                // GatherInformation later swaps this stream for the continuation files as it walks
                // them.
                _binaryFile = new FileStream(path, FileMode.Open, FileAccess.Read);
                try
                {
                _reader = new BinaryReader(_binaryFile);
                // The word size must be fixed before any ReadNewWord call, because every later
                // read and skip depends on it.
                SetWordSize(_reader);
                _controlSection.Initialize(_reader);

                // InitReader overwrites these copies on each run, so values set through the public
                // setters before this point are lost.
                _numberOfResultForShell = _controlSection.NumberOfResultForShell;
                _numberOfResultForSolid = _controlSection.NumberOfResultForSolid;
                _numberOfAdditionalValuesForShellResultPerIntegrationPoint = _controlSection.NumberOfAdditionalValuesForShellResultPerIntegrationPoint;
                _strainsAreOutputted = _controlSection.StrainsAreOutputted;
                _numberOfAdditionalValuesForSolidResult = _controlSection.NumberOfAdditionalValuesForSolidResult;
                _numberOfResultForBeam = _controlSection.NumberOfResultForBeam;
                _plasticStrainIsOutputted = _controlSection.PlasticStrainIsOutputted;

                // Counts the words taken by shell integration points beyond the first three.
                // Example: 5 points, stress flag 1, plastic strain flag 1, force and thickness
                // flags 0 and no additional values give (5 - 3) * (6 + 1) = 14. The subtraction is
                // unsigned, so the expression assumes at least three points per shell.
                _integrationPointsAdditionalValuesForShellResult = (NumberOfIntegrationPointsPerShell - 3) * ((6 * StressOutputFlag) + (PlasticStrainOutputFlag) + (8 * ShellForceOutputFlag) + (4 * ShellThicknessOutputFlag) + NumberOfAdditionalValuesForShellResultPerIntegrationPoint);

                _numberOfTemperaturesOutput = _controlSection.NumberOfTemperaturesOutput;

                processMaterialTypeData(_reader);

                processFluidMaterialData(_reader);

                processSPHFlags(_reader);

                FillInitialGeometry(_reader);

                // The identifier blocks are read only when the header declares additional storage;
                // otherwise this class does not fill the node and element id maps.
                if (NumberOfAdditionalStorage != 0)
                {


                    _idSection.Initialize(_reader);

                    // Six header words follow the identifier section and are passed to it in this
                    // order before the entity ids are read.
                    var numMatTyp = _reader.ReadNewWordAsUnsignedInt();

                    var unpack = _reader.ReadNewWordAsUnsignedInt();

                    var ioption = _reader.ReadNewWordAsUnsignedInt();

                    var iRigidRoad = _reader.ReadNewWordAsUnsignedInt();

                    var DynamicReferenceI = _reader.ReadNewWordAsUnsignedInt();

                    var NumberOfMeshingVolumes = _reader.ReadNewWordAsUnsignedInt();

                    _idSection.AddarbitrarySection(numMatTyp, unpack, ioption, iRigidRoad, DynamicReferenceI, NumberOfMeshingVolumes);

                    FetchEntitiesIdentifier(_reader);

                    FetchUserMaterialsIdentifier();
                }


                processElementParentAdaptedList();

                processSphNodeList(_reader);

                processRigidRoadSurfaceData(_reader);

                processExtraDataForCFD();

                // This must come after all header blocks, because it uses their counts, and
                // GatherInformation starts at the reader position where the header ends.
                _stateSize = CalculateStateSize();

                /* now we try to get the number of states using the filesize */

                GatherInformation();
                }
                finally
                {
                // Closes whichever stream is current at this point; after GatherInformation that
                // may be a continuation file rather than the base file.
                _binaryFile.Close();
                }

                // Runs only when a d3plot file was found, and only after the streams are closed.
                SetSolverUnits();

            }
        }

        /// <summary>
        /// Adds the words of every block present in one state and converts them to bytes. Example
        /// with 4-byte words, 10 global variables, 100 nodes in 3D with displacements and
        /// velocities, 50 solids of 7 values and nothing else: 4 + 40 + 1200 + 1200 + 1400 = 3844
        /// bytes.
        /// </summary>
        private long CalculateStateSize()
        {
            int wordsize = BinaryReaderExtension.WordSize;

            /* the timestep, 1 word */
            long filejump = 0;
            // The time word comes first in each state; GatherInformation reads it separately
            // before skipping the rest.
            filejump += wordsize;

            /* the global statevariables, NUMBER OF GLOBAL VARIABLES words  1 + 6 + nummats + extraglobals */
            filejump += _controlSection.NumberOfGlobalVariables * wordsize;
            /* 
            * Nodal temperatures for each timestep
            */
            if (HasTemperatureOutput)
            {
                // Temperatures take NumberOfTemperaturesOutput words per node.
                filejump += NumberOfNodes * NumberOfTemperaturesOutput * wordsize;
            }

            /*
            * Nodal mass scaling values for each timestep 
             */
            if (HasMassScalingOutput)
            {
                filejump += NumberOfNodes * wordsize;
            }

            /*
            * Nodal displacements
            */
            if (DisplacementsAreOutputted)
            {
                filejump += (NumberOfNodes * Dimensionality) * wordsize;
            }

            /*
            * Nodal velocities
            */
            if (VelocitiesAreOutputted)
            {
                filejump += (NumberOfNodes * Dimensionality) * wordsize;
            }

            /*
            * Nodal accelerations
            */
            if (AccelerationsAreOutputted)
            {
                filejump += (NumberOfNodes * Dimensionality) * wordsize;
            }
            /*
            * Element (solids, shells, and beams) variables
            */
            filejump += (NumberOfSolidElements * NumberOfResultForSolid + NumberOfBeamElements * NumberOfResultForBeam) * wordsize;
            // Thick shells use their value count straight from the control section rather than a
            // field copied in InitReader.
            filejump += (NumberOfShellElements * NumberOfResultForShell + NumberOfThickShellElements * NumberOfResultForThickShell) * wordsize;

            /*
            * Deleted node/element array
            */
            if (_controlSection.ElementDeletionOption == 1)
            {
                // Option 1 stores one word per node, and option 2 stores one word per element of
                // all four kinds; any other value adds nothing.
                filejump += NumberOfNodes * wordsize;
            }
            if (_controlSection.ElementDeletionOption == 2)
            {
                filejump += (NumberOfSolidElements + NumberOfShellElements + NumberOfThickShellElements + NumberOfBeamElements) * wordsize;
            }

            /*
            * SPH particle data
            */
            if (_controlSection.NumberOfSphNodes > 0)
            {
                // Each SPH particle takes one word plus the per-particle count summed in
                // processSPHFlags, so that method must run before this size is computed.
                filejump += _controlSection.NumberOfSphNodes * ((uint)1 + NumberOfResultForSph) * wordsize;
            }

            return filejump;
        }

        /// <summary>
        /// Walks through all state files and records the position and time of
        /// every state, up to the end of file marker.
        /// </summary>
        protected void GatherInformation()
        {
            /* just go along every file, sampling positions of files
     * that are readable and test them for an EOF marker */
            Int32 state = 0;
            // buf starts at 0, so the loop runs at least once. It ends only when buf holds the
            // marker and no further file can be opened.
            float buf = 0.0f;

            // The tolerance is tiny, so in effect only a value exactly equal to the marker counts
            // as end of file.
            while (System.Math.Abs(buf - EofMarker) > Epsilon)
            {
                //check whether the current position is beyond the EOF marker for this file,
                // we cannot break in this loop, since there may be files append with further data
                long position = _binaryFile.Position;

                // Reads the candidate state's time word. The recorded position is the offset
                // before this read, so a later seek to it lands on the time word.
                buf = _reader.ReadNewWordAsFloat();

                // jump ahead for another stateSize, this is only true for
                // regular states with same attributes written, skip the rest
                if (position + _stateSize - BinaryReaderExtension.WordSize > _binaryFile.Length)
                {
                    // A state that would run past the end of the file is treated like the marker.
                    // Example: header ending at 2000, state size 3844, word size 4, file length
                    // 10000. States at 2000 and 5844 fit, since 5844 + 3840 = 9684. The next at
                    // 9688 would need 13528, so the file ends after two states.
                    buf = EofMarker;
                }
                else
                {
                    // One word has already been consumed, so the skip is one word short of the
                    // state size and lands on the next state's time word.
                    _binaryFile.Seek(_stateSize - BinaryReaderExtension.WordSize, SeekOrigin.Current);
                }

                if (Math.Abs(buf - EofMarker) > Epsilon)
                {
                    // Ids run 1, 2, 3 and continue across files rather than restarting in each.
                    state++;
                    var si = new StateInfo { time = buf, pos = position, FileName = _binaryFile.Name, Id = state };
                    _stateInfos.Add(si);
                }

                if (Math.Abs(buf - EofMarker) < Epsilon)
                {
                    // Closes the finished file and opens the next one in the list. When the list
                    // is exhausted it returns false, buf still holds the marker, and the loop
                    // ends.
                    var isClosed = openNextFile();
                    //EOF Marker reached

                    if (isClosed)
                    {
                        // The first state of the new file is read from offset 0 and recorded
                        // straight away. Its time value replaces the marker in buf, so the loop
                        // goes on in this file.
                        position = _binaryFile.Position;
                        buf = _reader.ReadNewWordAsFloat();
                        _binaryFile.Seek(_stateSize - BinaryReaderExtension.WordSize, SeekOrigin.Current);
                        state = state + 1;
                        var si = new StateInfo { time = buf, pos = position, FileName = _binaryFile.Name, Id = state };
                        _stateInfos.Add(si);
                    }

                }
            }

        }

        /// <summary>
        /// Opens a fresh stream on the named file and seeks to an absolute byte offset, replacing
        /// both _binaryFile and _reader. When the name differs, the old stream is closed first;
        /// when it matches, a new stream is opened on the same file. StateInfo offsets are measured
        /// from the file start, which is what the Begin seek expects.
        /// </summary>
        protected void GotoFilePosition(long offsetFromOrigin, string fileName)
        {
            /* re-open the filestream associated with the binary reader/writer */
            if (_binaryFile.Name != fileName)
            {
                _binaryFile.Close();
                _binaryFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                _reader = new BinaryReader(_binaryFile);
            }
            else/* opened previously, so simply re-open */
            {
                _binaryFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                _reader = new BinaryReader(_binaryFile);
            }
            /* jump to the requested position */
            _binaryFile.Seek(offsetFromOrigin, SeekOrigin.Begin);
        }

        /// <summary>
        /// Advances the file iterator and switches the stream to that file. It returns true only
        /// when a next file exists and its stream can be read; when there is none, the current
        /// stream stays open and nothing changes.
        /// </summary>
        private bool openNextFile()
        {
            var result = false;

            //seek next file in the solverfiles list
            var hasnext = _fileiterator.MoveNext();
            if (hasnext)
            {
                _binaryFile.Close();
                _binaryFile = new FileStream(CurrentFile, FileMode.Open, FileAccess.Read);
                _reader = new BinaryReader(_binaryFile);
                if (_binaryFile.CanRead)
                    result = true;
            }

            return result;
        }
        /*- ************************************************************************************ -*/
        /* 2. FILL INITIAL GEOMETRY WITH:  */
        /*      NODES, SOLIDS, TSHELLS, BEAMS, SHELLS */
        /*- ************************************************************************************ -*/
        private void FillInitialGeometry(BinaryReader breader)
        {
            // The blocks are read in this fixed order (nodes, solids, thick shells, beams, shells)
            // because each one starts where the previous one ends.
            FillNodes(breader);
            FillSolidElements(breader);
            FillTShellElements(breader);
            FillBeamElements(breader);
            FillShellElements(breader);
        }
        /// <summary>
        /// Reads the nodal coordinate block; later code indexes it as three consecutive values per
        /// node.
        /// </summary>
        private void FillNodes(BinaryReader breader)
        {
            uint numnod = NumberOfNodes;

            double[] coordinates = breader.Read3DNodalList(numnod);

            _initialGeometry.Coordinates = coordinates;
        }
        /// <summary>
        /// Reads nine words per solid into one flat list. When the header flags ten-node solids, it
        /// then reads two extra words per solid that follow the main block.
        /// </summary>
        private void FillSolidElements(BinaryReader breader)
        {
            uint nelemt = NumberOfSolidElements;

            var mSolidsList = breader.ReadUnsignedIntList(9 * nelemt);
            _initialGeometry._mSolids = mSolidsList;

            if (_controlSection.HasTenSolidNodeElement)
            {
                for (uint i = 0; i < NumberOfSolidElements; i++)
                {
                    uint idn9 = breader.ReadNewWordAsUnsignedInt();
                    uint idn10 = breader.ReadNewWordAsUnsignedInt();

                    uint[] list = { idn9, idn10 };
                    _initialGeometry._solidExtraNodes.AddRange(list);
                }
            }
        }
        /// <summary>
        /// Five words per shell (four node words, then the material word), appended flat, so shell
        /// i starts at word 5 * i.
        /// </summary>
        private void FillShellElements(BinaryReader breader)
        {
            var numshlt = NumberOfShellElements;
            for (uint i = 0; i < numshlt; i++)
            {
                var idn1 = breader.ReadNewWordAsUnsignedInt();
                var idn2 = breader.ReadNewWordAsUnsignedInt();
                var idn3 = breader.ReadNewWordAsUnsignedInt();
                var idn4 = breader.ReadNewWordAsUnsignedInt();
                var matid = breader.ReadNewWordAsUnsignedInt();

                uint[] list = { idn1, idn2, idn3, idn4, matid };
                _initialGeometry._mShells.AddRange(list);
            }
        }
        /// <summary>
        /// Nine words per thick shell: eight node words, then the material word.
        /// </summary>
        private void FillTShellElements(BinaryReader breader)
        {
            var tshellmax = NumberOfThickShellElements;
            for (uint i = 0; i < tshellmax; i++)
            {
                var idn1 = breader.ReadNewWordAsUnsignedInt();
                var idn2 = breader.ReadNewWordAsUnsignedInt();
                var idn3 = breader.ReadNewWordAsUnsignedInt();
                var idn4 = breader.ReadNewWordAsUnsignedInt();
                var idn5 = breader.ReadNewWordAsUnsignedInt();
                var idn6 = breader.ReadNewWordAsUnsignedInt();
                var idn7 = breader.ReadNewWordAsUnsignedInt();
                var idn8 = breader.ReadNewWordAsUnsignedInt();
                var matid = breader.ReadNewWordAsUnsignedInt();

                uint[] list = { idn1, idn2, idn3, idn4, idn5, idn6, idn7, idn8, matid };

                _initialGeometry._mTShells.AddRange(list);
            }
        }
        /// <summary>
        /// Six words per beam: five node words, then the material word.
        /// </summary>
        private void FillBeamElements(BinaryReader breader)
        {
            var nbeamt = NumberOfBeamElements;

            for (uint i = 0; i < nbeamt; i++)
            {
                var idn1 = breader.ReadNewWordAsUnsignedInt();
                var idn2 = breader.ReadNewWordAsUnsignedInt();
                var idn3 = breader.ReadNewWordAsUnsignedInt();
                var idn4 = breader.ReadNewWordAsUnsignedInt();
                var idn5 = breader.ReadNewWordAsUnsignedInt();
                var matid = breader.ReadNewWordAsUnsignedInt();

                uint[] list = { idn1, idn2, idn3, idn4, idn5, matid };

                _initialGeometry._mBeams.AddRange(list);
            }
        }

        // MATERIAL TYPE DATA



        private void processMaterialTypeData(BinaryReader breader)
        {
            // Present only when the header says so. The block is a rigid-body shell count, then a
            // material count, then that many material numbers.
            if (HasMaterialTypeArray)
            {

                _numrbe = breader.ReadNewWordAsUnsignedInt();
                _nummat = breader.ReadNewWordAsUnsignedInt();
                for (uint i = 0; i < _nummat; i++)
                {
                    uint localMatNumber = breader.ReadNewWordAsUnsignedInt();
                    _materialNumbers.Add(localMatNumber);
                }
            }
        }

        // CFD DATA

        private void processFluidMaterialData(BinaryReader breader)
        {
            uint i;
            // One word per ALE material, appended to the geometry's fluid id list; with zero ALE
            // materials nothing is read.
            for (i = 0; i < _controlSection.NumberOfAleMaterials; i++)
            {
                uint id = breader.ReadNewWordAsUnsignedInt();
                _initialGeometry._fluidids.Add(id);
            }
        }

        // SPH FLAGS

        private void processSPHFlags(BinaryReader breader)
        {
            // The flag block exists only when there are SPH particles. Its first word is followed
            // by eight flag words, plus isphfg - 9 more when it exceeds 9. The sum of all flag
            // words is the number of words per particle. Example: flags 1, 3, 3, 3, 1, 1, 6, 1
            // with isphfg 9 give 19.
            if (_controlSection.NumberOfSphNodes > 0)
            {
                uint isphfg;
                uint numresultsph = 0;
                isphfg = breader.ReadNewWordAsUnsignedInt();
                // The later flags are read through _reader; when called from InitReader it is the
                // same object as breader, so the position stays consistent.
                uint imass = _reader.ReadNewWordAsUnsignedInt();
                uint iu = _reader.ReadNewWordAsUnsignedInt();
                uint iv = _reader.ReadNewWordAsUnsignedInt();
                uint ia = _reader.ReadNewWordAsUnsignedInt();
                uint irho = _reader.ReadNewWordAsUnsignedInt();
                uint iep = _reader.ReadNewWordAsUnsignedInt();
                uint isigxx = _reader.ReadNewWordAsUnsignedInt();
                uint iavr1 = _reader.ReadNewWordAsUnsignedInt();
                numresultsph = imass + iep + isigxx + iu + iv + ia + irho + iavr1;

                if (isphfg > 9)
                {
                    for (uint i = 1; i <= (isphfg - 9); i++)
                    {
                        uint istif = _reader.ReadNewWordAsUnsignedInt();
                        numresultsph += istif;
                    }
                }

                NumberOfResultForSph = numresultsph;
            }
        }

        /* ACTIVATE NODE/ELEMENT IDENTIFIERS IF THEY'RE CONTAINED */

        // NOTE: first all node ids, then all element ids

        private void FetchEntitiesIdentifier(BinaryReader breader)
        {
            // Node ids come first and fill two structures: the ordered id list, and a map from
            // each id to its zero-based position in the file.
            uint num = NumberOfNodes;
            var nodeids = breader.ReadUnsignedIntList(num);
            _initialGeometry._nodeIdsList = nodeids;
            for (uint i = 0; i < num; i++)
            {
                _initialGeometry._nodeIds[nodeids[(int)i]] = i;
            }

            // The element id blocks follow in the order solids, beams, shells, thick shells, which
            // differs from the geometry block order. Each maps an id to the element's index within
            // its own type.
            num = NumberOfSolidElements;
            var solids = breader.ReadUnsignedIntList(num);
            for (uint i = 0; i < num; i++)
            {
                _initialGeometry._solidIds[solids[(int)i]] = i;
            }

            num = NumberOfBeamElements;
            for (uint i = 0; i < num; i++)
            {
                var id = breader.ReadNewWordAsUnsignedInt();
                _initialGeometry._beamIds[id] = i;
            }

            num = NumberOfShellElements;
            for (uint i = 0; i < num; i++)
            {
                var id = breader.ReadNewWordAsUnsignedInt();
                _initialGeometry._shellIds[id] = i;
            }

            num = NumberOfThickShellElements;
            for (uint i = 0; i < num; i++)
            {
                var id = breader.ReadNewWordAsUnsignedInt();
                _initialGeometry._tshellIds[id] = i;
            }


            // Three material arrays of NumberOfMaterials words each follow: ids, types and
            // internal numbers. They go only into local lists, so reading them moves the stream
            // past them for the blocks that come next.
            uint nmat = NumberOfMaterials;

            var matid = new List<uint>();  // material ids
            var mtyp = new List<uint>();   // material types
            var inm = new List<uint>();    // internal numbers

            for (uint i = 0; i < nmat; i++)
            {
                var id = breader.ReadNewWordAsUnsignedInt();
                matid.Add(id);
            }

            for (uint i = 0; i < nmat; i++)
            {
                var type = breader.ReadNewWordAsUnsignedInt();
                mtyp.Add(type);
            }

            for (uint i = 0; i < nmat; i++)
            {
                var lid = breader.ReadNewWordAsUnsignedInt();
                inm.Add(lid);
            }

        }

        private void FetchUserMaterialsIdentifier()
        {
        }

        private void processElementParentAdaptedList()
        {
        }

        private void processSphNodeList(BinaryReader breader)
        {
            // Two words per SPH particle are read into local sets; the lasting effect is the
            // advanced stream position.
            if (_controlSection.NumberOfSphNodes > 0)
            {
                var numpt = _controlSection.NumberOfSphNodes;

                var partids = new HashSet<uint>();
                var nodeids = new HashSet<uint>();

                for (uint i = 0; i < numpt; i++)
                {
                    var ipart = breader.ReadNewWordAsUnsignedInt();
                    var iSphNode = breader.ReadNewWordAsUnsignedInt();
                    partids.Add(ipart);
                    nodeids.Add(iSphNode);
                }
            }
        }

        private void processRigidRoadSurfaceData(BinaryReader breader)
        {
            // Road block layout: node count, one skipped word, segment count and a geometry word.
            // Then come the node ids, the node coordinates, and for each segment an id, a count n
            // and n groups of four words.
            if (_controlSection.ContainsRigidRoadMovement)
            {
                var nnod = breader.ReadNewWordAsUnsignedInt();
                breader.ReadNewWordAsUnsignedInt();
                var nseg = breader.ReadNewWordAsUnsignedInt();
                var ngeom = breader.ReadNewWordAsUnsignedInt();

                // Only a geometry word of exactly 1 sets RoadMotionIsOutputted; otherwise the
                // property keeps its previous value.
                if (ngeom == 1)
                {
                    RoadMotionIsOutputted = true;
                }
                for (uint i = 0; i < nnod; i++)
                {
                    var IdOfNode = breader.ReadNewWordAsUnsignedInt();
                    // Keyed by position in the block, not by node id.
                    _initialGeometry._roadNodesIds[i] = IdOfNode;
                }

                var coords = breader.Read3DNodalList(nnod);
                _initialGeometry.RoadCoordinates = coords;

                for (uint i = 0; i < nseg; i++)
                {
                    var idofseg = breader.ReadNewWordAsUnsignedInt();
                    var n = breader.ReadNewWordAsUnsignedInt();
                    for (uint j = 0; j < n; j++)
                    {
                        var idof1 = breader.ReadNewWordAsUnsignedInt();
                        var idof2 = breader.ReadNewWordAsUnsignedInt();
                        var idof3 = breader.ReadNewWordAsUnsignedInt();
                        var idof4 = breader.ReadNewWordAsUnsignedInt();
                    }
                }
            }
        }

        private void processExtraDataForCFD()
        {
        }

        private string CurrentFile
        {
            // After storeFiles this is the base file; openNextFile moves it forward.
            get { return _fileiterator.Current; }
        }

        public int CurrentResultSet
        {
            get { return _currentResultSet; }
            set { _currentResultSet = value; }
        }

        /// <summary>
        /// These counts read straight through to the control section, so they carry meaning only
        /// after InitReader has run.
        /// </summary>
        public uint NumberOfNodes
        {
            get { return _controlSection.NumberOfNodes; }
        }

        public uint NumberOfSPHNodes
        {
            get { return _controlSection.NumberOfSphNodes; }
        }

        public uint NumberOfShellElements
        {
            get { return _controlSection.NumberOfShellElements; }
        }

        public uint NumberOfBeamElements
        {
            get { return _controlSection.NumberOfBeamElements; }
        }

        public uint NumberOfThickShellElements
        {
            get { return _controlSection.NumberOfThickShellElements; }
        }

        /// <summary>
        /// InitReader overwrites these from the control section. A value set afterwards changes the
        /// element stride used in lookups, but not the state size already computed.
        /// </summary>
        public uint NumberOfResultForSolid
        {
            get { return _numberOfResultForSolid; }
            set { _numberOfResultForSolid = value; }
        }

        public uint NumberOfResultForShell
        {
            get { return _numberOfResultForShell; }
            set { _numberOfResultForShell = value; }
        }

        public uint NumberOfResultForBeam
        {
            get { return _numberOfResultForBeam; }
            set { _numberOfResultForBeam = value; }
        }

        public uint NumberOfResultForThickShell
        {
            get { return _controlSection.NumberOfResultForThickShell; }
        }

        public uint NumberOfSolidElements
        {
            get { return _controlSection.NumberOfSolidElements; }
        }

        public uint NumberOfRigidBodyShellElements
        {
            get { return _numrbe; }
        }

        public uint NumberOfMaterials
        {
            get { return _controlSection.NumberofMaterials; }
        }

        public uint TotalNumberOfMaterials
        {
            get { return _controlSection.TotalNumberOfMaterials; }
        }

        public uint NumberOfAdditionalStorage
        {
            get { return _controlSection.NumberOfAdditionalStorage; }
        }

        private bool HasMaterialTypeArray
        {
            get { return _controlSection.HasMaterialTypeArray; }
        }

        private bool ArbitraryMaterialIdentificationIsUsed
        {
            get { return _idSection.ArbitraryMaterialIdentificationIsUsed; }
        }

        public uint NumberOfAdditionalValuesForSolidResult
        {
            get { return _numberOfAdditionalValuesForSolidResult; }
            set { _numberOfAdditionalValuesForSolidResult = value; }
        }

        public uint NumberOfAdditionalValuesForShellResultPerIntegrationPoint
        {
            get { return _numberOfAdditionalValuesForShellResultPerIntegrationPoint; }
            set { _numberOfAdditionalValuesForShellResultPerIntegrationPoint = value; }
        }

        public uint IntegrationPointsAdditionalValuesForShellResult
        {
            get { return _integrationPointsAdditionalValuesForShellResult; }
            set { _integrationPointsAdditionalValuesForShellResult = value; }
        }

        public uint NumberOfIntegrationPointsPerShell
        {
            get { return _controlSection.NumberOfIntegrationPointsPerShell; }
        }

        public uint StressOutputFlag
        {
            get { return _controlSection.StressOutputFlag; }
        }

        public uint PlasticStrainOutputFlag
        {
            get { return _controlSection.PlasticStrainOutputFlag; }
        }

        public uint ShellForceOutputFlag
        {
            get { return _controlSection.ShellForceOutputFlag; }
        }

        public uint ShellThicknessOutputFlag
        {
            get { return _controlSection.ShellThicknessOutputFlag; }
        }

        public bool HasTemperatureOutput
        {
            get { return _controlSection.HasTemperatureOutput; }
        }

        public bool HasMassScalingOutput
        {
            get { return _controlSection.HasMassScalingOutput; }
        }

        public uint NumberOfTemperaturesOutput
        {
            get { return _numberOfTemperaturesOutput; }
            set { _numberOfTemperaturesOutput = value; }
        }

        public int Dimensionality
        {
            get { return _controlSection.Dimensionality; }
        }

        public bool DisplacementsAreOutputted
        {
            get { return _controlSection.DisplacementsAreOutputted; }
        }

        public bool VelocitiesAreOutputted
        {
            get { return _controlSection.VelocitiesAreOutputted; }
        }

        public bool AccelerationsAreOutputted
        {
            get { return _controlSection.AccelerationsAreOutputted; }
        }

        public bool StrainsAreOutputted
        {
            get { return _strainsAreOutputted; }
            set { _strainsAreOutputted = value; }
        }

        public bool PlasticStrainIsOutputted
        {
            get { return _plasticStrainIsOutputted; }
            set { _plasticStrainIsOutputted = value; }
        }

        public bool RoadMotionIsOutputted
        {
            get; set;
        }

        public uint NumberOfResultForSph
        {
            get; set;
        }

        /// <summary>
        /// Counts the entries of the node id map, which FetchEntitiesIdentifier fills; returns 0
        /// when there is no geometry or no map.
        /// </summary>
        public int NodeCount
        {
            get
            {
                if (_initialGeometry != null && _initialGeometry._nodeIds != null)
                {
                    return _initialGeometry._nodeIds.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// -1 is the not-found value that the geometry index lookups in this class are checked
        /// against.
        /// </summary>
        private bool CheckBounds<T>(List<T> container, int index)
        {
            return container.Count > index && index != -1;
        }

        /// <summary>
        /// Length factor per unit system key; an unrecognised key falls back to 0.001, the same
        /// value as SOLV_MPA.
        /// </summary>
        private double UnitLengthFactor
        {
            get
            {
                switch (_solverUnits)
                {
                    case "SOLV_MPA": return 0.001;
                    case "SOLV_UMKS": return 1e-6;
                    case "SOLV_BFT": return 0.3048;
                    case "SOLV_BIN": return 0.0254;
                    case "SOLV_CGS": return 0.01;
                    case "SOLV_MKS": return 1.0;
                    default: return 0.001;
                }
            }
        }

        /// <summary>
        /// Multiplies stresses; the fallback matches SOLV_MPA. Example: with SOLV_BIN a stored
        /// stress of 2.0 is returned as 2.0 * 6894.76 = 13789.52.
        /// </summary>
        private double PressureFactor
        {
            get
            {
                switch (_solverUnits)
                {
                    case "SOLV_MPA": return 1e6;
                    case "SOLV_UMKS": return 1e-6;
                    case "SOLV_BFT": return 47.88026;
                    case "SOLV_BIN": return 6894.76;
                    case "SOLV_CGS": return 0.1;
                    case "SOLV_MKS": return 1.0;
                    default: return 1e6;
                }
            }
        }

        /// <summary>
        /// Multiplies beam axial and shear values; SOLV_BFT and SOLV_BIN share one factor.
        /// </summary>
        private double ForceFactor
        {
            get
            {
                switch (_solverUnits)
                {
                    case "SOLV_MPA": return 1.0;
                    case "SOLV_UMKS": return 1e-6;
                    case "SOLV_BFT": return 4.4495;
                    case "SOLV_BIN": return 4.4495;
                    case "SOLV_CGS": return 1e-5;
                    case "SOLV_MKS": return 1.0;
                    default: return 1.0;
                }
            }
        }

        /// <summary>
        /// Multiplies beam bending and torsion values. Here the fallback is 1.0 rather than the
        /// SOLV_MPA value, unlike the length and pressure tables.
        /// </summary>
        private double MomentFactor
        {
            get
            {
                switch (_solverUnits)
                {
                    case "SOLV_MPA": return 0.001;
                    case "SOLV_UMKS": return 1e-12;
                    case "SOLV_BFT": return 1.3566;
                    case "SOLV_BIN": return 0.11292;
                    case "SOLV_CGS": return 1e-7;
                    case "SOLV_MKS": return 1.0;
                    default: return 1.0;
                }
            }
        }

        /// <summary>
        /// Reads the first line of file.actunits in the solver directory as the unit system key.
        /// Only the six listed keys are accepted; any other line, or an empty file, keeps the
        /// current key, and the four factors are still recomputed from it. A missing file is
        /// reported on the console and leaves the factors as they were; no other exception is
        /// caught here.
        /// </summary>
        protected void SetSolverUnits()
        {
            if (string.IsNullOrEmpty(SolverFilesDirectory))
            {
                return;
            }

            try
            {
                var unitsReader = new StreamReader(Path.Combine(SolverFilesDirectory, "file.actunits"));
                string units = unitsReader.ReadLine();
                switch (units)
                {
                    case "SOLV_MPA":
                    case "SOLV_UMKS":
                    case "SOLV_BFT":
                    case "SOLV_BIN":
                    case "SOLV_CGS":
                    case "SOLV_MKS":
                        _solverUnits = units;
                        break;
                }
                unitsReader.Close();

                _unitLengthFactor = UnitLengthFactor;
                _pressureFactor = PressureFactor;
                _forceFactor = ForceFactor;
                _momentFactor = MomentFactor;
            }
            catch (FileNotFoundException e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// One time per recorded state, in Id order; with no states it reports a single time of
        /// 0.0, so callers always get at least one step.
        /// </summary>
        public double[] TimeSteps
        {
            get
            {
                var steps = new List<double>();
                if (_stateInfos != null && _stateInfos.Count > 0)
                {
                    foreach (var si in _stateInfos)
                    {
                        steps.Add(si.time);
                    }
                }
                else
                {
                    steps.Add(0.0);
                }
                return steps.ToArray();
            }
        }

        public IEnumerable<double> StepValues()
        {
            return TimeSteps;
        }

        public IEnumerable<string> ResultNames()
        {
            return _resultnames;
        }

        /// <summary>
        /// Vector names get three components, stress and strain names ten, BEAM six and
        /// BEAM_AXIAL_F one; any other name gets an empty list.
        /// </summary>
        public IEnumerable<string> ComponentNames(string resultName)
        {
            var names = new List<string>();
            if (resultName == "U" || resultName == "V" || resultName == "A")
            {
                names = new List<string> { "X", "Y", "Z" };
            }
            if (resultName == "S" || resultName == "E" || resultName == "EPTO" || resultName == "EPEL" || resultName == "EPPL")
            {
                names = new List<string> { "X", "Y", "Z", "XY", "YZ", "ZX", "1", "2", "3", "EQV" };
            }
            if (resultName == "BEAM")
            {
                names = new List<string> { "AXIAL_FX", "BENDING_MY", "BENDING_MZ", "TORSION_MX", "SHEAR_FY", "SHEAR_FZ" };
            }
            if (resultName == "BEAM_AXIAL_F")
            {
                names = new List<string> { "X" };
            }
            return names;
        }

        /// <summary>
        /// Picks a unit category from the result name alone. The component name is not consulted,
        /// and names outside the listed cases get an empty string.
        /// </summary>
        public string ComponentUnit(string resultName, string componentName)
        {
            var unit = "";
            switch (resultName)
            {
                case "U":
                    unit = "Length";
                    break;
                case "V":
                    unit = "Velocity";
                    break;
                case "A":
                    unit = "Acceleration";
                    break;
                case "S":
                    unit = "Stress";
                    break;
                case "E":
                case "EPTO":
                case "EPPL":
                case "EPEL":
                case "EPS":
                    unit = "Strain";
                    break;
                case "TEMP":
                    unit = "Temperature";
                    break;
                case "BEAM_AXIAL_FX":
                case "BEAM_SHEAR_FY":
                case "BEAM_SHEAR_FZ":
                    unit = "Force";
                    break;
                case "BEAM_BENDING_MY":
                case "BEAM_BENDING_MZ":
                case "BEAM_TORSION_MX":
                    unit = "Moment";
                    break;
            }
            return unit;
        }

        /// <summary>
        /// Returns one entity's values for the current step. The state is reread only when the
        /// result name or step differs from the cached ones. The shared dictionary is reused, so
        /// blocks from earlier reads stay in it until the same key is read again. After a read, the
        /// needed block is picked into _currentResults or the solid and shell arrays; a missing key
        /// becomes a DataSetException.
        /// </summary>
        public virtual IEnumerable<double> GetValues(string resultName, int entityId)
        {
            if (_currentResultName != resultName || _currentResultsListStep != _currentResultSet)
            {
                if (_currentResultsList == null)
                {
                    _currentResultsList = new Dictionary<string, double[]>();
                }
                // If no state has this Id, GetResult leaves the dictionary and cached step
                // unchanged, and the lookups below work on whatever the dictionary already held.
                GetResult(resultName, _currentResultSet, ref _currentResultsList);
                _currentResultName = resultName;
                // The name is cached before the lookups succeed. _currentResults is cleared so
                // that a block left over from the previous result is not sliced for this one.
                _currentResults = null;

                try
                {
                    if (resultName == "U" || resultName == "V" || resultName == "A")
                    {
                        _currentResults = _currentResultsList[resultName];
                    }
                    else if (resultName == "S" || resultName == "EPTO" || resultName == "EPPL" || resultName == "EPEL" || resultName == "EPS")
                    {
                        _solidresultsarray = _currentResultsList["SOLIDS"];
                        _shellresultsarray = _currentResultsList["SHELLS"];
                    }
                    else if (resultName == "BEAM_AXIAL_FX" || resultName == "BEAM_BENDING_MY" || resultName == "BEAM_BENDING_MZ" || resultName == "BEAM_TORSION_MX" || resultName == "BEAM_SHEAR_FY" || resultName == "BEAM_SHEAR_FZ")
                    {
                        _currentResults = _currentResultsList["BEAMS"];
                    }
                    else if (resultName == "EROSION" || resultName == "TEMP")
                    {
                        // EROSION is stored under that key only when the deletion option is 2.
                        // With option 1 the block goes to NODEFLAGS instead, so this lookup throws
                        // and is turned into a DataSetException.
                        _currentResults = _currentResultsList[resultName];
                    }
                }
                catch (KeyNotFoundException)
                {
                    // The exception carries the requested name and the current step.
                    throw new DataSetException(resultName, GetCurrentStep());
                }
            }

            if (resultName == "U")
            {
                // Displacements use the length factor and subtract the initial coordinates;
                // velocities and accelerations below are only scaled.
                return GetDisplacementResultArray(entityId, _unitLengthFactor);
            }
            if (resultName == "V" || resultName == "A")
            {
                return GetNodalResulArray(entityId, _unitLengthFactor);
            }
            if (resultName == "S")
            {
                return GetStressNodeElementalResultList(entityId, _pressureFactor);
            }
            if (resultName == "EPTO")
            {
                // Strains are passed a factor of 1.0 instead of a unit factor.
                return GetDeformationNodeElementalResultList(entityId, 1.0);
            }
            if (resultName == "EPEL")
            {
                var elastic = new List<double>();
                elastic.AddRange(GetElasticDeformationNodeElementalResultList(entityId, 1.0));
                return elastic;
            }
            if (resultName == "EPS")
            {
                return GetPlasticStrainList(entityId, 1.0);
            }
            if (resultName == "BEAM_AXIAL_FX" || resultName == "BEAM_SHEAR_FY" || resultName == "BEAM_SHEAR_FZ")
            {
                return GetBeamResultList(entityId, _forceFactor, resultName);
            }
            if (resultName == "BEAM_BENDING_MY" || resultName == "BEAM_BENDING_MZ" || resultName == "BEAM_TORSION_MX")
            {
                return GetBeamResultList(entityId, _momentFactor, resultName);
            }
            if (resultName == "EROSION")
            {
                return GetErosionList(entityId);
            }
            if (resultName == "EROSION_N")
            {
                return GetErodedNodeList(entityId);
            }
            if (resultName == "TEMP")
            {
                return GetNodalTemperature(entityId);
            }
            // Names with no branch above, such as EPPL and BEAM_AXIAL_F, get a single zero after
            // their block has been read.
            return new double[1];
        }

        /// <summary>
        /// Returns a single zero for any node; the entity id is not read.
        /// </summary>
        private static IEnumerable<double> GetErodedNodeList(int entityId)
        {
            return new List<double> { 0.0 };
        }

        /// <summary>
        /// Whole-model variant. On a cache miss it reads into a fresh dictionary and returns full
        /// nodal arrays, but only for U, V and A; other names are still read and then answered with
        /// a one-element zero array.
        /// </summary>
        public double[] GetValues2(string resultName)
        {
            if (_currentResultName != resultName || _currentResultsListStep != _currentResultSet)
            {
                var results = new Dictionary<string, double[]>();
                GetResult(resultName, _currentResultSet, ref results);
                _currentResultsList = results;
                _currentResultName = resultName;
                _currentResults = null;

                try
                {
                    if (resultName == "U" || resultName == "V" || resultName == "A")
                    {
                        _currentResults = _currentResultsList[resultName];
                    }
                    else if (resultName == "S" || resultName == "EPTO" || resultName == "EPPL" || resultName == "EPEL" || resultName == "EPS")
                    {
                        _solidresultsarray = _currentResultsList["SOLIDS"];
                        _shellresultsarray = _currentResultsList["SHELLS"];
                    }
                    else if (resultName == "BEAM_AXIAL_FX" || resultName == "BEAM_BENDING_MY" || resultName == "BEAM_BENDING_MZ" || resultName == "BEAM_TORSION_MX" || resultName == "BEAM_SHEAR_FY" || resultName == "BEAM_SHEAR_FZ")
                    {
                        _currentResults = _currentResultsList["BEAMS"];
                    }
                    else if (resultName == "EROSION" || resultName == "TEMP")
                    {
                        _currentResults = _currentResultsList[resultName];
                    }
                }
                catch (KeyNotFoundException)
                {
                    throw new DataSetException(resultName, GetCurrentStep());
                }
            }

            if (resultName == "U")
            {
                return GetDisplacementsResultArray(_unitLengthFactor);
            }
            if (resultName == "V" || resultName == "A")
            {
                return GetNodalResultsArray(_unitLengthFactor);
            }
            return new double[1];
        }

        /// <summary>
        /// Returns the element's stress components, repeated once per corner node and scaled by
        /// fact. A solid record starts with six stress words; example: 7 words per solid at index 2
        /// gives offset 14, so components 14..19. A shell record holds three points of 7 +
        /// additional words each, at offsets 0, 7 + additional and 14 + 2 * additional. Other
        /// element types, or no loaded array, give an empty list.
        /// </summary>
        private IEnumerable<double> GetStressNodeElementalResultList(int entityId, double fact)
        {
            ElementType elementType;
            int index = _initialGeometry.GetElementIndex((uint)entityId, out elementType);
            uint cornerNodes = _initialGeometry.GetNumberOfCornerNodesByIndex(index, elementType);
            var noValues = new List<double>();

            if (elementType == ElementType.ESolid)
            {
                if (_solidresultsarray != null)
                {
                    int offset = (int)_numberOfResultForSolid * index;
                    var stress = new double[6];
                    for (int component = 0; component < 6; component++)
                    {
                        stress[component] = _solidresultsarray[offset + component] * fact;
                    }

                    var values = new double[cornerNodes * 6];
                    for (uint node = 0; node < cornerNodes; node++)
                    {
                        stress.CopyTo(values, 6 * node);
                    }
                    return values;
                }
            }
            else if (elementType == ElementType.EShell)
            {
                if (_shellresultsarray != null)
                {
                    int offset = (int)_numberOfResultForShell * index;
                    int additional = (int)_numberOfAdditionalValuesForShellResultPerIntegrationPoint;

                    var firstPoint = new double[6];
                    var secondPoint = new double[6];
                    var thirdPoint = new double[6];
                    for (int component = 0; component < 6; component++)
                    {
                        firstPoint[component] = _shellresultsarray[offset + component] * fact;
                    }
                    for (int component = 0; component < 6; component++)
                    {
                        secondPoint[component] = _shellresultsarray[offset + 7 + additional + component] * fact;
                    }
                    for (int component = 0; component < 6; component++)
                    {
                        thirdPoint[component] = _shellresultsarray[offset + 14 + 2 * additional + component] * fact;
                    }

                    // The output is three layers of corner-node blocks, ordered second point,
                    // third point, first point. Example: 4 corner nodes give 72 values, with the
                    // second point in 0..23, the third in 24..47 and the first in 48..71.
                    var values = new double[cornerNodes * 6 * 3];
                    for (uint node = 0; node < cornerNodes; node++)
                    {
                        secondPoint.CopyTo(values, 6 * node);
                        thirdPoint.CopyTo(values, 6 * (cornerNodes + node));
                        firstPoint.CopyTo(values, 6 * (2 * cornerNodes + node));
                    }
                    return values;
                }
            }
            return noValues;
        }

        /// <summary>
        /// Takes three components from the flat nodal block at 3 * index and scales them; with no
        /// loaded block it returns zeros.
        /// </summary>
        private IEnumerable<double> GetNodalResulArray(int entityId, double fact)
        {
            int index = _initialGeometry.GetNodeIndex((uint)entityId);
            var values = new double[3];
            if (_currentResults != null)
            {
                values[0] = _currentResults[3 * index] * fact;
                values[1] = _currentResults[3 * index + 1] * fact;
                values[2] = _currentResults[3 * index + 2] * fact;
            }
            return values;
        }

        /// <summary>
        /// The output length follows the initial coordinate array while the copy runs over the
        /// loaded block; with no block it returns zeros.
        /// </summary>
        private double[] GetNodalResultsArray(double fact)
        {
            var values = new double[_initialGeometry.Coordinates.Length];
            if (_currentResults != null)
            {
                for (int i = 0; i < _currentResults.Length; i++)
                {
                    values[i] = _currentResults[i] * fact;
                }
            }
            return values;
        }

        /// <summary>
        /// The U block holds positions, so displacement is the current minus the initial
        /// coordinate, then scaled. Example: x moving from 1.0 to 1.25 with SOLV_MPA gives 0.25 *
        /// 0.001 = 0.00025. An unknown node (index -1) or no loaded block gives zeros.
        /// </summary>
        private double[] GetDisplacementResultArray(int entityId, double fact)
        {
            int index = _initialGeometry.GetNodeIndex((uint)entityId);
            var values = new double[3];
            if (index != -1 && _currentResults != null)
            {
                values[0] = (_currentResults[3 * index] - _initialGeometry.Coordinates[3 * index]) * fact;
                values[1] = (_currentResults[3 * index + 1] - _initialGeometry.Coordinates[3 * index + 1]) * fact;
                values[2] = (_currentResults[3 * index + 2] - _initialGeometry.Coordinates[3 * index + 2]) * fact;
            }
            return values;
        }

        /// <summary>
        /// Applies the same current-minus-initial difference to every coordinate in one pass.
        /// </summary>
        private double[] GetDisplacementsResultArray(double fact)
        {
            var values = new double[_initialGeometry.Coordinates.Length];
            if (_currentResults != null)
            {
                for (int i = 0; i < _currentResults.Length; i++)
                {
                    values[i] = (_currentResults[i] - _initialGeometry.Coordinates[i]) * fact;
                }
            }
            return values;
        }

        /// <summary>
        /// Returns six strain components per corner node. For solids they are the last six of the
        /// extra values in the record. Example: 13 words per solid with 6 extra, at index 1, gives
        /// start 13 + 7 + 0 = 20, so words 20..25, the last six of that element's words 13..25.
        /// Without strains, or with fewer than six extras, solids get zeros.
        /// </summary>
        internal IEnumerable<double> GetDeformationNodeElementalResultList(int entityId, double fact)
        {
            ElementType elementType;
            int index = _initialGeometry.GetElementIndex((uint)entityId, out elementType);
            uint cornerNodes = _initialGeometry.GetNumberOfCornerNodesByIndex(index, elementType);
            var noValues = new List<double>();

            if (elementType == ElementType.ESolid)
            {
                var strain = new double[6];
                // Strains of shells alone do not put six strain values at the end of a solid
                // record that has fewer extra values.
                if (_strainsAreOutputted && _numberOfAdditionalValuesForSolidResult >= 6)
                {
                    // the six strain components are the last values of the solid record
                    long start = (long)_numberOfResultForSolid * index + 7 + _numberOfAdditionalValuesForSolidResult - 6;
                    for (int component = 0; component < 6; component++)
                    {
                        strain[component] = _solidresultsarray[(int)(start + component)] * fact;
                    }
                }

                var values = new double[cornerNodes * 6];
                for (uint node = 0; node < cornerNodes; node++)
                {
                    strain.CopyTo(values, 6 * node);
                }
                return values;
            }

            if (elementType == ElementType.EShell)
            {
                if (_strainsAreOutputted)
                {
                    // Shell strains start after 32 words, three sets of per-point extras and the
                    // words of integration points past the third. Lower and upper surfaces come as
                    // two runs of six, and the mean is their average. Example: 44 words per shell,
                    // no extras, index 0 gives start 32, lower 32..37 and upper 38..43.
                    int start = (int)_numberOfResultForShell * index + 32
                                + 3 * (int)_numberOfAdditionalValuesForShellResultPerIntegrationPoint
                                + (int)_integrationPointsAdditionalValuesForShellResult;

                    var lower = new double[6];
                    var upper = new double[6];
                    var mean = new double[6];
                    for (int component = 0; component < 6; component++)
                    {
                        lower[component] = _shellresultsarray[start + component] * fact;
                    }
                    for (int component = 0; component < 6; component++)
                    {
                        upper[component] = _shellresultsarray[start + 6 + component] * fact;
                    }
                    for (int component = 0; component < 6; component++)
                    {
                        mean[component] = (lower[component] + upper[component]) / 2.0;
                    }

                    // The layers are lower, upper, mean, a different order from the stresses,
                    // which put the second point first.
                    var values = new double[cornerNodes * 6 * 3];
                    for (uint node = 0; node < cornerNodes; node++)
                    {
                        lower.CopyTo(values, 6 * node);
                        upper.CopyTo(values, 6 * (cornerNodes + node));
                        mean.CopyTo(values, 6 * (2 * cornerNodes + node));
                    }
                    return values;
                }
            }
            return noValues;
        }

        /// <summary>
        /// Returns zero arrays with the same shape as total strain, so shells still get three
        /// layers per corner node; other types get an empty list.
        /// </summary>
        internal IEnumerable<double> GetElasticDeformationNodeElementalResultList(int entityId, double fact)
        {
            ElementType elementType;
            int index = _initialGeometry.GetElementIndex((uint)entityId, out elementType);
            uint cornerNodes = _initialGeometry.GetNumberOfCornerNodesByIndex(index, elementType);

            // elastic strains are not read from the file, all components are zero
            if (elementType == ElementType.ESolid)
            {
                return new double[cornerNodes * 6];
            }
            if (elementType == ElementType.EShell)
            {
                return new double[cornerNodes * 6 * 3];
            }
            return new List<double>();
        }

        /// <summary>
        /// Reads one plastic strain value per integration point and repeats it for each corner
        /// node. For solids it is word 6 of the record, right after the six stresses. For shells it
        /// is words 6, 13 and 20, laid out second, third, first like the stresses. Without plastic
        /// strain output, or for other types, it returns a one-element list holding 0.0.
        /// </summary>
        internal IEnumerable<double> GetPlasticStrainList(int entityId, double fact)
        {
            ElementType elementType;
            int index = _initialGeometry.GetElementIndex((uint)entityId, out elementType);
            uint cornerNodes = _initialGeometry.GetNumberOfCornerNodesByIndex(index, elementType);
            double strain = 0.0;

            if (elementType == ElementType.ESolid)
            {
                if (_plasticStrainIsOutputted)
                {
                    var values = new double[cornerNodes];
                    strain = _solidresultsarray[(int)_numberOfResultForSolid * index + 6] * fact;
                    for (uint node = 0; node < cornerNodes; node++)
                    {
                        values[node] = strain;
                    }
                    return values;
                }
            }
            else if (elementType == ElementType.EShell && _plasticStrainIsOutputted)
            {
                var values = new double[cornerNodes * 3];
                int offset = (int)_numberOfResultForShell * index;
                double firstPoint = _shellresultsarray[offset + 6] * fact;
                double secondPoint = _shellresultsarray[offset + 13] * fact;
                double thirdPoint = _shellresultsarray[offset + 20] * fact;
                for (uint node = 0; node < cornerNodes; node++)
                {
                    values[node] = secondPoint;
                    values[cornerNodes + node] = thirdPoint;
                    values[2 * cornerNodes + node] = firstPoint;
                }
                return values;
            }
            return new List<double> { strain };
        }

        /// <summary>
        /// Picks one value from the beam's record by name: offset 0 for FX, 1 FY, 2 FZ, 3 MY, 4 MZ,
        /// 5 MX, then returns it three times. Example: 6 words per beam at index 3 with
        /// BEAM_BENDING_MY reads word 18 + 3 = 21.
        /// </summary>
        internal IEnumerable<double> GetBeamResultList(int entityId, double fact, string name)
        {
            ElementType elementType;
            int index = _initialGeometry.GetElementIndex((uint)entityId, out elementType);
            int offset = (int)_numberOfResultForBeam * index;
            double value = 0.0;

            if (name == "BEAM_AXIAL_FX")
            {
                value = _currentResults[offset] * fact;
            }
            else if (name == "BEAM_BENDING_MY")
            {
                value = _currentResults[offset + 3] * fact;
            }
            else if (name == "BEAM_BENDING_MZ")
            {
                value = _currentResults[offset + 4] * fact;
            }
            else if (name == "BEAM_TORSION_MX")
            {
                value = _currentResults[offset + 5] * fact;
            }
            else if (name == "BEAM_SHEAR_FY")
            {
                value = _currentResults[offset + 1] * fact;
            }
            else if (name == "BEAM_SHEAR_FZ")
            {
                value = _currentResults[offset + 2] * fact;
            }
            return new List<double> { value, value, value };
        }

        /// <summary>
        /// Reports 0.0 when the element is found and its stored word is above 1e-20; otherwise,
        /// including for an element that is not found, it reports 1.0.
        /// </summary>
        internal IEnumerable<double> GetErosionList(int entityId)
        {
            ElementType elementType;
            int index = _initialGeometry.GetElementIndex((uint)entityId, out elementType);
            double eroded = 1.0;
            if (index != -1)
            {
                if (_currentResults[index] > 1e-20)
                {
                    eroded = 0.0;
                }
            }
            return new List<double> { eroded };
        }

        /// <summary>
        /// Takes the first of the NumberOfTemperaturesOutput values stored for the node. Example: 3
        /// values per node at index 4 reads word 12. Unknown nodes, or no temperatures, give 0.0.
        /// </summary>
        internal double[] GetNodalTemperature(int entityId)
        {
            int index = _initialGeometry.GetNodeIndex((uint)entityId);
            double temperature = 0.0;
            if (index != -1 && _numberOfTemperaturesOutput > 0)
            {
                temperature = _currentResults[(int)_numberOfTemperaturesOutput * index];
            }
            return new[] { temperature };
        }

        /// <summary>
        /// Alias of CurrentResultSet; changing it makes the next GetValues call reread, because the
        /// cached step no longer matches.
        /// </summary>
        public int CurrentStep
        {
            get { return CurrentResultSet; }
            set { CurrentResultSet = value; }
        }

        public IEnumerable<string> GetComponentNames(string resultName)
        {
            return ComponentNames(resultName);
        }

        public string GetComponentUnit(string resultName, string componentName)
        {
            return ComponentUnit(resultName, componentName);
        }

        public int GetCurrentStep()
        {
            return CurrentStep;
        }

        /// <summary>
        /// A Set of -1 selects the last recorded state, whose Id equals the number of states
        /// because Ids count from 1.
        /// </summary>
        public virtual void SetCurrentStep(IStepInfo stepInfo)
        {
            CurrentStep = stepInfo.Set;
            if (stepInfo.Set == -1)
            {
                CurrentStep = _stateInfos.Count;
            }
        }

        public IEnumerable<string> GetResultNames()
        {
            return _resultnames;
        }

        public IEnumerable<double> GetStepValues()
        {
            return StepValues();
        }

        /// <summary>
        /// Vector for the nodal triples, Tensor for stress and strain names, and Scalar for
        /// everything else, including beam and erosion names.
        /// </summary>
        public ResultTypeEnum GetResultType(string resultName)
        {
            var type = ResultTypeEnum.Scalar;
            if (resultName == "U" || resultName == "V" || resultName == "A")
            {
                type = ResultTypeEnum.Vector;
            }
            if (resultName == "S" || resultName == "E" || resultName == "EPTO" || resultName == "EPEL" || resultName == "EPPL")
            {
                type = ResultTypeEnum.Tensor;
            }
            if (resultName == "BEAM_AXIAL_FX" || resultName == "BEAM_BENDING_MY" || resultName == "BEAM_BENDING_MZ" || resultName == "BEAM_TORSION_MX" || resultName == "BEAM_SHEAR_FY" || resultName == "BEAM_SHEAR_FZ")
            {
                type = ResultTypeEnum.Scalar;
            }
            if (resultName == "BEAM_AXIAL_F")
            {
                type = ResultTypeEnum.Scalar;
            }
            return type;
        }

        /// <summary>
        /// Names not listed fall back to Node.
        /// </summary>
        public ResultLocationEnum GetResultLocation(string resultName)
        {
            var location = ResultLocationEnum.Node;
            if (resultName == "U" || resultName == "V" || resultName == "A")
            {
                location = ResultLocationEnum.Node;
            }
            else if (resultName == "S" || resultName == "E" || resultName == "EPTO" || resultName == "EPEL" || resultName == "EPPL")
            {
                location = ResultLocationEnum.ElementNode;
            }
            else if (resultName == "EPS")
            {
                location = ResultLocationEnum.ElementNode;
            }
            else if (resultName == "TEMP")
            {
                location = ResultLocationEnum.Node;
            }
            else if (resultName == "BEAM_AXIAL_FX" || resultName == "BEAM_BENDING_MY" || resultName == "BEAM_BENDING_MZ" || resultName == "BEAM_TORSION_MX" || resultName == "BEAM_SHEAR_FY" || resultName == "BEAM_SHEAR_FZ")
            {
                location = ResultLocationEnum.ElementNode;
            }
            else if (resultName == "EROSION")
            {
                location = ResultLocationEnum.Element;
            }
            else if (resultName == "EROSION_N")
            {
                location = ResultLocationEnum.Node;
            }
            else if (resultName == "BEAM_AXIAL_F")
            {
                location = ResultLocationEnum.ElementNode;
            }
            return location;
        }

        public void SetCurrentStep(int step)
        {
            CurrentStep = step;
        }

        /// <summary>
        /// Fills the collector one id at a time. Each GetValues call may open a new stream, and the
        /// final Close releases the last one opened.
        /// </summary>
        public virtual void GetValues(string resultName, IResultCollector collector)
        {
            _newResultName = resultName;
            foreach (int id in collector.Ids)
            {
                collector.SetValues(id, GetValues(resultName, id));
            }
            _binaryFile.Close();
        }

        /// <summary>
        /// True exactly for the names that GetElementNodeFieldFactor can answer with 3.
        /// </summary>
        public bool HasCustomFieldFactor(string resultName)
        {
            return resultName == "S" || resultName == "E" || resultName == "EPTO" || resultName == "EPEL" || resultName == "EPPL";
        }

        /// <summary>
        /// Returns 3 only for the four shell types combined with a stress or strain name, matching
        /// the three-layer arrays built by the stress and strain methods; every other combination
        /// returns 1.
        /// </summary>
        public int GetElementNodeFieldFactor(string resultName, int elementId, ElementTypeEnum type)
        {
            // shells carry values for three integration layers
            if (type == ElementTypeEnum.kQuad4 || type == ElementTypeEnum.kTri3 || type == ElementTypeEnum.kQuad8 || type == ElementTypeEnum.kTri6)
            {
                if (resultName == "S" || resultName == "E" || resultName == "EPTO" || resultName == "EPEL" || resultName == "EPPL")
                {
                    return 3;
                }
            }
            return 1;
        }

        public int GetElementFieldFactor(string resultName, int elemendId)
        {
            return 1;
        }

        public int GetNodeFieldFactor(string resultName, int nodeId)
        {
            return 1;
        }

        /// <summary>
        /// Appends the step and the current result name to resultlog.txt in the solver directory.
        /// </summary>
        private void Log(int step)
        {
            string logPath = Path.Combine(SolverFilesDirectory, "resultlog.txt");
            var filestream = new FileStream(logPath, FileMode.Append);
            var file = new StreamWriter(filestream);
            file.WriteLine(step);
            file.WriteLine(_currentResultName);
            file.Close();
        }

        /// <summary>
        /// Moves the stream forward by whole words; a zero or negative count does nothing.
        /// </summary>
        protected void skipWords(int nwords, BinaryReader breader)
        {
            if (nwords > 0)
            {
                breader.BaseStream.Seek(nwords * BinaryReaderExtension.WordSize, SeekOrigin.Current);
            }
        }

        /// <summary>
        /// Walks one state from its time word to its last block. Each block is either read into
        /// results, when resultName needs it, or skipped by its exact size, because the next block
        /// starts where this one ends. The calls must therefore stay in file order.
        /// </summary>
        private void processState(BinaryReader breader, string resultName, ref Dictionary<string, double[]> results)
        {
            // globalsRead counts only global words, not the time word, so that the skip below
            // covers exactly the globals still unread.
            int globalsRead = 0;

            // time word followed by the first seven global values
            for (int i = 0; i < 8; i++)
            {
                breader.ReadNewWordAsFloat();
            }
            // Eight words are read but seven counted: the first is the time and the next seven are
            // globals.
            globalsRead += 7;

            // Each material adds six global words, in four runs of 1, 1, 3 and 1. Example: 40
            // global variables and 5 materials give 7 + 30 = 37 words read and 3 skipped.
            for (uint i = 1; i <= NumberOfMaterials; i++)
            {
                breader.ReadNewWordAsFloat();
                globalsRead++;
            }
            for (uint i = 1; i <= NumberOfMaterials; i++)
            {
                breader.ReadNewWordAsFloat();
                globalsRead++;
            }
            for (uint i = 1; i <= NumberOfMaterials; i++)
            {
                breader.ReadNewWordAsFloat();
                breader.ReadNewWordAsFloat();
                breader.ReadNewWordAsFloat();
                globalsRead += 3;
            }
            for (uint i = 1; i <= NumberOfMaterials; i++)
            {
                breader.ReadNewWordAsFloat();
                globalsRead++;
            }

            // Computed in long before narrowing; a header total smaller than the words read gives
            // a negative count, which skipWords ignores.
            int remaining = (int)((long)_controlSection.NumberOfGlobalVariables - globalsRead);
            skipWords(remaining, breader);

            processNodalCoordinates(breader, resultName, ref results);
            processNodalThermalResults(breader, resultName, ref results);
            processNodalMassScaling(breader, resultName, ref results);
            processNodalVelocities(breader, resultName, ref results);
            processNodalAccelerations(breader, resultName, ref results);
            processSolidResults(breader, resultName, ref results);
            processThickShellResults(breader, resultName, ref results);
            processBeamResults(breader, resultName, ref results);
            processShellResults(breader, resultName, ref results);
            processElementDeletionOption(breader, resultName, ref results);
        }

        /// <summary>
        /// The U block is read for 2D or 3D only; for any other dimensionality nothing is stored
        /// for U.
        /// </summary>
        private void processNodalCoordinates(BinaryReader breader, string resultName, ref Dictionary<string, double[]> results)
        {
            uint numnod = NumberOfNodes;
            int dimension = Dimensionality;
            if (DisplacementsAreOutputted)
            {
                if (resultName == "U")
                {
                    if (dimension == 2)
                    {
                        results["U"] = breader.Read2DNodalList(numnod);
                    }
                    if (dimension == 3)
                    {
                        results["U"] = breader.Read3DNodalList(numnod);
                    }
                }
                else
                {
                    skipWords(dimension * (int)numnod, breader);
                }
            }
        }

        /// <summary>
        /// For TEMP the block is read as NumberOfTemperaturesOutput values per node; for any other
        /// name one word per node is skipped.
        /// </summary>
        private void processNodalThermalResults(BinaryReader breader, string resultName, ref Dictionary<string, double[]> results)
        {
            uint numnod = NumberOfNodes;
            uint temperatures = NumberOfTemperaturesOutput;
            if (HasTemperatureOutput)
            {
                if (resultName == "TEMP")
                {
                    results["TEMP"] = breader.ReadTensor(numnod, temperatures);
                }
                else
                {
                    skipWords((int)numnod, breader);
                }
            }
        }

        /// <summary>
        /// Mass scaling words are read and dropped for MASS_SCALE and skipped otherwise; no key is
        /// stored for them.
        /// </summary>
        private void processNodalMassScaling(BinaryReader breader, string resultName, ref Dictionary<string, double[]> results)
        {
            uint numnod = NumberOfNodes;
            if (HasMassScalingOutput)
            {
                if (resultName == "MASS_SCALE")
                {
                    for (uint i = 1; i <= numnod; i++)
                    {
                        breader.ReadNewWordAsFloat();
                    }
                }
                else
                {
                    skipWords((int)numnod, breader);
                }
            }
        }

        /// <summary>
        /// Called after the velocity block in processState, matching the order of the two blocks in
        /// a state.
        /// </summary>
        private void processNodalAccelerations(BinaryReader breader, string resultName, ref Dictionary<string, double[]> results)
        {
            uint numnod = NumberOfNodes;
            int dimension = Dimensionality;
            if (AccelerationsAreOutputted)
            {
                if (resultName == "A")
                {
                    if (dimension == 2)
                    {
                        results["A"] = breader.Read2DNodalList(numnod);
                    }
                    if (dimension == 3)
                    {
                        results["A"] = breader.Read3DNodalList(numnod);
                    }
                }
                else
                {
                    skipWords(dimension * (int)numnod, breader);
                }
            }
        }

        private void processNodalVelocities(BinaryReader breader, string resultName, ref Dictionary<string, double[]> results)
        {
            uint numnod = NumberOfNodes;
            int dimension = Dimensionality;
            if (VelocitiesAreOutputted)
            {
                if (resultName == "V")
                {
                    if (dimension == 2)
                    {
                        results["V"] = breader.Read2DNodalList(numnod);
                    }
                    if (dimension == 3)
                    {
                        results["V"] = breader.Read3DNodalList(numnod);
                    }
                }
                else
                {
                    skipWords(dimension * (int)numnod, breader);
                }
            }
        }

        /// <summary>
        /// Stress and strain names load the whole solid block under SOLIDS; any other name skips
        /// count * valuesPerElement words.
        /// </summary>
        private void processSolidResults(BinaryReader breader, string resultName, ref Dictionary<string, double[]> results)
        {
            uint count = NumberOfSolidElements;
            uint valuesPerElement = NumberOfResultForSolid;
            if (resultName == "S" || resultName == "EPTO" || resultName == "EPPL" || resultName == "EPEL" || resultName == "EPS")
            {
                results["SOLIDS"] = breader.ReadTensor(count, valuesPerElement);
                return;
            }
            skipWords((int)(valuesPerElement * count), breader);
        }

        /// <summary>
        /// The same names load the thick-shell block under THICKSHELLS; other names skip it.
        /// </summary>
        private void processThickShellResults(BinaryReader breader, string resultName, ref Dictionary<string, double[]> results)
        {
            uint count = NumberOfThickShellElements;
            uint valuesPerElement = NumberOfResultForThickShell;
            if (resultName == "S" || resultName == "EPTO" || resultName == "EPPL" || resultName == "EPEL" || resultName == "EPS")
            {
                results["THICKSHELLS"] = breader.ReadTensor(count, valuesPerElement);
                return;
            }
            skipWords((int)(valuesPerElement * count), breader);
        }

        /// <summary>
        /// Any name starting with BEAM_ loads the beam block, BEAM_AXIAL_F included.
        /// </summary>
        private void processBeamResults(BinaryReader breader, string resultName, ref Dictionary<string, double[]> results)
        {
            uint count = NumberOfBeamElements;
            uint valuesPerElement = NumberOfResultForBeam;
            if (resultName.StartsWith("BEAM_"))
            {
                results["BEAMS"] = breader.ReadTensor(count, valuesPerElement);
                return;
            }
            skipWords((int)(valuesPerElement * count), breader);
        }

        /// <summary>
        /// The same stress and strain names load the shell block under SHELLS; other names skip it.
        /// </summary>
        private void processShellResults(BinaryReader breader, string resultName, ref Dictionary<string, double[]> results)
        {
            uint count = NumberOfShellElements;
            uint valuesPerElement = NumberOfResultForShell;
            if (resultName == "S" || resultName == "EPTO" || resultName == "EPPL" || resultName == "EPEL" || resultName == "EPS")
            {
                results["SHELLS"] = breader.ReadTensor(count, valuesPerElement);
                return;
            }
            skipWords((int)(valuesPerElement * count), breader);
        }

        /// <summary>
        /// Option 1 has one word per node, stored under NODEFLAGS for the two erosion names. Option
        /// 2 has one word per element of all four kinds, stored under EROSION. Any other option
        /// reads nothing.
        /// </summary>
        private void processElementDeletionOption(BinaryReader breader, string resultName, ref Dictionary<string, double[]> results)
        {
            if (_controlSection.ElementDeletionOption == 1)
            {
                uint numnod = NumberOfNodes;
                if (resultName == "EROSION" || resultName == "EROSION_N")
                {
                    results["NODEFLAGS"] = breader.ReadList(numnod);
                }
                else
                {
                    skipWords((int)numnod, breader);
                }
            }
            if (_controlSection.ElementDeletionOption == 2)
            {
                uint numberOfElements = NumberOfSolidElements + NumberOfShellElements + NumberOfThickShellElements + NumberOfBeamElements;
                if (resultName == "EROSION" || resultName == "EROSION_N")
                {
                    results["EROSION"] = breader.ReadList(numberOfElements);
                    return;
                }
                skipWords((int)numberOfElements, breader);
            }
        }

        /// <summary>
        /// Pairs an element id with its element type as plain public fields.
        /// </summary>
        public struct ElementDescription
        {
            public int Id;
            public ElementTypeEnum Type;

            public ElementDescription(int id, ElementTypeEnum type)
            {
                Id = id;
                Type = type;
            }
        }
    }
}
