using System;
using System.IO;
using OnDemandReader;

namespace LSDYNAReader
{
    /// <summary>
    /// This class contains Header definition for D3PLOT file format. 
    /// </summary>
    internal class ControlSection
    {
        #region Fields

        private uint _blank1;
        private uint _blank2;
        private uint _blank3;
        private uint _blank4;
        private uint _blank5;
        private uint _blank6;
        private uint _blank7;

        /// <summary>
        /// Source code version
        /// </summary>
        private uint _code;

        /// <summary>
        /// File creation date
        /// </summary>
        private uint _date;

        /// <summary>
        /// Flag indicating if accelerations are output
        /// </summary>
        private uint _ia;

        /// <summary>
        /// Number of ALE materials
        /// </summary>
        private uint _ialemat;

        /// <summary>
        /// Code flag
        /// </summary>
        private uint _icode;

        /// <summary>
        /// Ref: Documentation [Flag]
        /// </summary>
        private uint _id3Prop;

        /// <summary>
        /// Temperature rate flag
        /// </summary>
        private uint _idtdt;

        /// <summary>
        /// Variable related to 6-component stress for shell element. 
        /// If 0, only normal and shear is written. if 1000, all 6 stress components are output.
        /// </summary>
        private uint _ioshell1;

        /// <summary>
        /// Flag to indicate if plastic strain is output.
        /// 4 output integration point values for each shell. 
        /// If 0, no plastic strain will be output. if 1000, plastic strain
        /// for a given integration point is output.
        /// </summary>
        private uint _ioshell2;

        /// <summary>
        /// Flag to indicate if shell force, and bending moment is output.
        /// - 8 number of result values for each shell. 
        /// </summary>
        private uint _ioshell3;

        /// <summary>
        /// Flag to indicate if shell thickness is output.
        /// - 4 number of result values. 
        /// </summary>
        private uint _ioshell4;

        /// <summary>
        /// Output frequency for nodal temperatures
        /// </summary>
        private uint _it;

        /// <summary>
        /// Flag indicating if displacements are output
        /// </summary>
        private uint _iu;

        /// <summary>
        /// Flag indicating if velocities are output
        /// </summary>
        private uint _iv;

        /// <summary>
        /// Machine code
        /// </summary>
        private uint _machine;

        /// <summary>
        /// Max integration points
        /// </summary>
        private int _maxint;

        /// <summary>
        /// Number of adapted element
        /// </summary>
        private uint _nadapt;

        /// <summary>
        /// Number of arbitrary nodes
        /// </summary>
        private uint _narb;

        /// <summary>
        /// Flag to indicate if the road surface triangles are present
        /// </summary>
        private uint _ncfdv1;

        /// <summary>
        /// Flag to indicate if the road surface node velocity are present.
        /// </summary>
        private uint _ncfdv2;

        /// <summary>
        /// Dimensionality of nodal position. 
        /// 3D results will be expected if value is 3. Otherwise 2D results. 
        /// </summary>
        private uint _ndim;

        /// <summary>
        /// Number of extra solid element history variables. 
        /// </summary>
        private uint _neiph;

        /// <summary>
        /// Number of extra shells history variables. 
        /// </summary>
        private uint _neips;

        /// <summary>
        /// Number of 2 noded element
        /// </summary>
        private uint _nel2;

        /// <summary>
        /// Number of 4 noded element
        /// </summary>
        private uint _nel4;

        /// <summary>
        /// Number of hexaedron element . Negative value indicates that 
        /// 10 noded solid elements are present. 
        /// </summary>
        private int _nel8;

        /// <summary>
        /// Number of thick shell elements
        /// </summary>
        private uint _nelt;

        /// <summary>
        /// Number of global variables per state
        /// </summary>
        private uint _nglbv;

        private uint _ngpsph;

        /// <summary>
        /// Number of material additional lines
        /// </summary>
        private uint _nmmat;

        /// <summary>
        /// Number of smooth particle hydrodynamic(SPH) nodes
        /// </summary>
        private uint _nmsph;

        private uint _npefg;

        /// <summary>
        /// Number of inviscid fluid groups (airbag).
        /// </summary>
        private uint _numfluid;

        /// <summary>
        /// Number of different materials for 2 noded element
        /// </summary>
        private uint _nummat2;

        /// <summary>
        /// Number of different materials for 4 noded element
        /// </summary>
        private uint _nummat4;

        /// <summary>
        /// Number of different materials for 8 noded element
        /// </summary>
        private uint _nummat8;

        /// <summary>
        /// Number of different materials for thick shell element
        /// </summary>
        private uint _nummatt;

        /// <summary>
        /// Number of nodes in model. 
        /// </summary>
        private uint _numnp;

        /// <summary>
        /// Flag to indicate number of results per 4 noded element
        /// </summary>
        private uint _nv2D;

        /// <summary>
        /// Flag to indicate number of results per 8 noded element
        /// </summary>
        private uint _nv3D;

        /// <summary>
        /// Flag to indicate number of results per thick shell element.
        /// </summary>
        private uint _nv3Dt;

        private uint _nvepg;

        /// <summary>
        /// Number of result value per each element for 2 noded element
        /// </summary>
        private uint _nvid;

        /// <summary>
        /// Model runtime
        /// </summary>
        private uint _runtime;

        /// <summary>
        /// Description of model. This is mostly redudant information. 
        /// </summary>
        private string _title;

        /// <summary>
        /// Unused field.
        /// </summary>
        private uint _unused1;

        /// <summary>
        /// Unused field
        /// </summary>
        private uint _unused2;

        /// <summary>
        /// File version number
        /// </summary>
        private float _version;

        #endregion

        #region Properties

        /// <summary>
        /// Runtime of a given file
        /// </summary>
        public uint Runtime
        {
            get { return _runtime; }
        }

        /// <summary>
        /// File creation date
        /// </summary>
        public uint Date
        {
            get { return _date; }
        }

        /// <summary>
        /// File code
        /// </summary>
        public uint Code
        {
            get { return _code; }
        }

        /// <summary>
        /// Gets the title which defines the file title. This is redundant information
        /// in the d3plot file header.
        /// </summary>
        public string Title
        {
            get { return _title; }
        }


        /// <summary>
        /// Gets the d3plot file version
        /// </summary>
        public float Version
        {
            get { return _version; }
        }

        /// <summary>
        /// Gets the number of ALE materials in mesh. Usually 0 for non data.
        /// </summary>
        public uint NumberOfAleMaterials
        {
            get { return _ialemat; }
        }

        /// <summary>
        /// Gets the number of airbag particle groups in the mesh. Usually 0 for non data. 
        /// </summary>
        public uint NumOfAlefluidGroups
        {
            get { return _numfluid; }
        }

        /// <summary>
        /// Gets the number of adapted element. Usually 0 for non data. 
        /// </summary>
        public uint NumberOfAdaptedElements
        {
            get { return _nadapt; }
        }

        /// <summary>
        /// Gets the number of nodes in mesh. 
        /// </summary>
        public uint NumberOfNodes
        {
            get { return _numnp; }
        }

        /// <summary>
        /// Gets the total number of elements in model.
        /// </summary>
        public uint NumberOfElements
        {
            get { return _nel2 + _nel4 + _nelt+  (uint)Math.Abs(_nel8); }
        }

        /// <summary>
        /// Gets the number of solid elements
        /// </summary>
        public uint NumberOfSolidElements
        {
            get { return (uint)Math.Abs(_nel8); }
        }

        /// <summary>
        /// Gets the number of shell elements
        /// </summary>
        public uint NumberOfShellElements
        {
            get { return _nel4; }
        }

        /// <summary>
        /// Gets the number of beam elements.
        /// </summary>
        public uint NumberOfBeamElements
        {
            get { return _nel2; }
        }

        /// <summary>
        /// Gets the number of thick shell elements
        /// </summary>
        public uint NumberOfThickShellElements
        {
            get { return _nelt; }
        }

        /// <summary>
        /// Gets the number of sph nodes in the mesh. 
        /// </summary>
        public uint NumberOfSphNodes
        {
            get { return _nmsph; }
        }

        /// <summary>
        /// Gets the number of result components per each solid element. 
        /// </summary>
        public uint NumberOfResultForSolid
        {
            get { return _nv3D; }
        }

        /// <summary>
        /// Gets the number of result components for each shell element. 
        /// </summary>
        public uint NumberOfResultForShell
        {
            get { return _nv2D; }
        }

        /// <summary>
        /// Gets the number of result components per each beam element. 
        /// </summary>
        public uint NumberOfResultForBeam
        {
            get { return _nvid; }
        }

        /// <summary>
        /// Gets the number of result components for each thick shell element. 
        /// </summary>
        public uint NumberOfResultForThickShell
        {
            get { return _nv3Dt; }
        }

        /// <summary>
        /// Gets the number of global variables per state.
        /// </summary>
        public uint NumberOfGlobalVariables
        {
            get { return _nglbv; }
        }

        /// <summary>
        /// Gets the number of additional storage words for neighbour list.
        /// </summary>
        public uint NumberOfAdditionalStorage
        {
            get { return _narb; }
        }

        /// <summary>
        /// Gets the dimensionality of the model.
        /// </summary>
        public int Dimensionality
        {
            get { return _dimension; }
        }

        /// <summary>
        /// Gets a flag indicating if the model has a material type array.
        /// This is a throw away array that is read from the file.
        /// </summary>
        public bool HasMaterialTypeArray
        {
            get { return _mattyp; }
        }

        /// <summary>
        /// Gets a flag indicating if the model has unpacked the array. This flag controls connectivity calculations
        /// and number of words to read from input.
        /// </summary>
        public bool ConnectivityAreUnpacked
        {
            get { return _connectivityUnpacked; }
        }

        /// <summary>
        /// Gets a flag indicating if the track contains rigid body motion.
        /// </summary>
        public bool ContainsRigidRoadMovement
        {
            get { return _readRigidRoadMvmt; }
        }

        /// <summary>
        /// Gets a flag indicating if the solid elements may have 10 nodes.
        /// </summary>
        public bool HasTenSolidNodeElement
        {
            get { return _tenNodeSolidElement; }
        }

        /// <summary>
        /// Gets total number of materials over beams, shells, solids and thick shells. 
        /// </summary>
        public uint NumberofMaterials
        {
            get { return _nmaterials; }
        }

        /// <summary>
        /// Gets the total number of materials.
        /// </summary>
        public uint TotalNumberOfMaterials
        {
            get { return _nmmat; }
        }

        /// <summary>
        /// Gets the number of materials for solid elements.
        /// </summary>
        public uint NumberOfSolidMaterials
        {
            get { return _nummat8; }
        }

        /// <summary>
        /// Gets the number of materials for beam elements.
        /// </summary>
        public uint NumberOfBeamMaterials
        {
            get { return _nummat2; }
        }

        /// <summary>
        /// Gets the number of materials for shell elements.
        /// </summary>
        public uint NumberOfShellMaterials
        {
            get { return _nummat4; }
        }

        /// <summary>
        /// Gets the number of materials for thick shell elements.
        /// </summary>
        public uint NumberOfThickShellMaterials
        {
            get { return _nummatt; }
        }

        /// <summary>
        /// Gets the number of sph materials. 
        /// </summary>
        public uint NumberOfSphMaterials
        {
            get { return _ngpsph; }
        }

        /// <summary>
        /// Gets the number of additional values for solid results.
        /// </summary>
        public uint NumberOfAdditionalValuesForSolidResult
        {
            get { return _neiph; }
        }

        /// <summary>
        /// Gets the number of additional values for shell integration points.
        /// </summary>
        public uint NumberOfAdditionalValuesForShellResultPerIntegrationPoint
        {
            get { return _neips; }
        }

        /// <summary>
        /// Gets the number of temperatures output. 
        /// 0 means no temperature results are present. 
        /// 1 means only mid plane temperature results are present.
        /// </summary>
        public uint NumberOfTemperaturesOutput
        {
            get { return _ntemperatures; }
        }

        /// <summary>
        /// Gets a flag indicating if model has temperatures results 
        /// </summary>
        public bool HasTemperatureOutput
        {
            get { return _temperatureFlag; }
        }

        /// <summary>
        /// Gets a flag indicating if model has mass scaling output.
        /// </summary>
        public bool HasMassScalingOutput
        {
            get { return _masscalingFlag; }
        }

        /// <summary>
        /// Gets an indicator of element deletion option.
        /// </summary>
        public uint ElementDeletionOption
        {
            get { return _mdlopt; }
        }

        /// <summary>
        /// Gets a flag indicating if displacements are output.
        /// </summary>
        public bool DisplacementsAreOutputted
        {
            get { return _displacementFlag; }
        }

        /// <summary>
        /// Gets a flag indicating if velocities are output
        /// </summary>
        public bool VelocitiesAreOutputted
        {
            get { return _velocityFlag; }
        }

        /// <summary>
        /// Gets a flag indicating if accelerations are output. 
        /// </summary>
        public bool AccelerationsAreOutputted
        {
            get { return _accelerationFlag; }
        }

        /// <summary>
        /// Gets a flag indicating if six stress components are present for shell elements.
        /// </summary>
        public bool SixStressComponentsAreOutputted
        {
            get { return _sixstresscompents; }
        }

        /// <summary>
        /// Gets an indicator value of the stress flag
        /// </summary>
        public uint StressOutputFlag
        {
            get { return _stressoutput; }
        }

        /// <summary>
        /// Gets a flag indicating if plastic strain is output for shell elements.
        /// </summary>
        public bool PlasticStrainIsOutputted
        {
            get { return _plasticstrain; }
        }

        /// <summary>
        /// Gets an indicator value of the plastic strain flag. 
        /// </summary>
        public uint PlasticStrainOutputFlag
        {
            get { return _plasticstrainoutput; }
        }

        /// <summary>
        /// Gets a flag indicating if shell forces are output.
        /// </summary>
        public bool ShellForceAreOutputted
        {
            get { return _shellforce; }
        }

        /// <summary>
        /// Gets an indicator value for the shell force flag. 
        /// </summary>
        public uint ShellForceOutputFlag
        {
            get { return _shellforceoutput; }
        }

        /// <summary>
        /// Gets a flag indicating if shell thcikness is output. 
        /// </summary>
        public bool ShellThicknessAreOutputted
        {
            get { return _shellthickness; }
        }

        /// <summary>
        /// Gets an indicator value for the shell thickness flag. 
        /// </summary>
        public uint ShellThicknessOutputFlag
        {
            get { return _shellthicknessoutput; }
        }

        /// <summary>
        /// Gets a flag indicating if strain output is present.
        /// </summary>
        public bool StrainsAreOutputted
        {
            get { return _istrn; }
        }

        /// <summary>
        /// Gets the actual number of integration points per shell element.
        /// </summary>
        public uint NumberOfIntegrationPointsPerShell
        {
            get { return _derivedMaxint; }
        }

        /// <summary>
        /// Gets the NCFDV1 flag value.
        /// </summary>
        public uint NCFDV1
        {
            get
            {
                return _ncfdv1;
            }
        }

        /// <summary>
        /// Gets the NCFDV2 Flag Value.
        /// </summary>
        public uint NCFDV2
        {
            get
            {
                return _ncfdv2;
            }
        }



        #endregion

        #region Flags

        /// <summary>
        /// Flag indicating if connectivity arrays are unpacked
        /// </summary>
        private bool _connectivityUnpacked;

        /// <summary>
        /// Flag indicating if rigid road arrays are present
        /// </summary>
        private bool _readRigidRoadMvmt;

        /// <summary>
        /// Flag indicating if ten node solid elements are present
        /// </summary>
        private bool _tenNodeSolidElement;

        /// <summary>
        /// Flag indicating if accelerations are output
        /// </summary>
        private bool _accelerationFlag;

        /// <summary>
        /// Derived field value indiciating actual number of integration points within a given
        /// shell element. File may report max integration points instead. 
        /// </summary>
        private uint _derivedMaxint;

        /// <summary>
        /// Indicating if displacements are output
        /// </summary>
        private bool _displacementFlag;

        /// <summary>
        /// Flag indicating if strains are present
        /// </summary>
        private bool _istrn;

        /// <summary>
        /// Flag indicating if material type flag is present 
        /// </summary>
        private bool _mattyp;

        /// <summary>
        /// Indicatior for element deletion option.
        /// 0 = Old d3plot element deletion option
        /// 1 = Non eroding mdl deletion option
        /// 2 = Eroding deletion option
        /// </summary>
        private uint _mdlopt;

        /// <summary>
        /// Total number of materials over all element types
        /// </summary>
        private uint _nmaterials;

        /// <summary>
        /// Flag indicating number of temperature output sets
        /// </summary>
        private uint _ntemperatures;

        /// <summary>
        /// Flag indicating if the plastic strains are present
        /// </summary>
        private bool _plasticstrain;

        /// <summary>
        /// Field indicating value writen to file for plastic strains
        /// </summary>
        private uint _plasticstrainoutput;

        /// <summary>
        /// Flag indicating if shelll forces are present
        /// </summary>
        private bool _shellforce;

        /// <summary>
        /// Flag indicating value written to file
        /// </summary>
        private uint _shellforceoutput;

        /// <summary>
        /// Flag indicating if shell thickness are present
        /// </summary>
        private bool _shellthickness;

        /// <summary>
        /// Flag indicating value written to file
        /// </summary>
        private uint _shellthicknessoutput;

        /// <summary>
        /// Flag indicating if 6-six stress components are present
        /// </summary>
        private bool _sixstresscompents;

        /// <summary>
        /// Flag indicating if stresses are present
        /// </summary>
        private uint _stressoutput;

        /// <summary>
        /// Flag indicating if temperature output is present
        /// </summary>
        private bool _temperatureFlag;
        
        /// <summary>
        /// Flag indicating if mass scaling resulst are output
        /// </summary>
        private bool _masscalingFlag;

        /// <summary>
        /// Flag indicating if velocitiesare present
        /// </summary>
        private bool _velocityFlag;

        #endregion


        #region Calculate Derived Fields/ Validation/ Error Corrections

        /// <summary>
        /// Calcualtes derivated fields. New versions of l-s dyna does not output
        /// proper flags for a class of variables. In such cases, the valid flags are 
        /// calculated here.
        /// </summary>
        public void CalculateDerivatedFields()
        {
            // Number of materials
            _nmaterials = _nummat2 + _nummat4 + _nummat8 + _nummatt;

            // A negative solid count marks ten-node solids; the element count properties use its
            // absolute value.
            if (_nel8 < 0)
                _tenNodeSolidElement = true;

            // Only codes 1, 2 and 3 set a temperature count (1, 2 and 4 values) and only 10 sets
            // mass scaling; any other positive code leaves both flags false.
            if (_it > 0)
            {
                if (_it == 1)
                {
                    _ntemperatures = 1;
                    _temperatureFlag = true;
                }
                if (_it == 2)
                {
                    _ntemperatures = 2;
                    _temperatureFlag = true;
                }
                if (_it == 3)
                {
                    _ntemperatures = 4;
                    _temperatureFlag = true;
                }
                if (_it == 10)
                    _masscalingFlag = true;
            }
            else
            {
                _temperatureFlag = false;
                _masscalingFlag = false;
            }

            // Each output flag is only ever set to true here, never reset, so a second call cannot
            // clear a flag that an earlier call set.
            if (_iu == 1)
                _displacementFlag = true;

            if (_iv == 1)
                _velocityFlag = true;

            if (_ia == 1)
                _accelerationFlag = true;

            // The shell output flags count only at exactly 1000; any other value leaves the
            // derived flag and its indicator at their defaults.
            if (_ioshell1 == 1000)
            {
                _sixstresscompents = true;
                _stressoutput = 1;
            }

            if (_ioshell2 == 1000)
            {
                _plasticstrain = true;
                _plasticstrainoutput = 1;
            }

            if (_ioshell3 == 1000)
            {
                _shellforce = true;
                _shellforceoutput = 1;
            }

            if (_ioshell4 == 1000)
            {
                _shellthickness = true;
                _shellthicknessoutput = 1;
            }

            // The stored value comes from a 32-bit signed read.
            if (_maxint >= 0)
            {
                _mdlopt = 0;
                _derivedMaxint = (uint)_maxint;
            }
            else
            {
                // Codes below -10000 carry the eroding option; e.g. -10005 gives option 2 with 5
                // integration points, and -3 gives option 1 with 3 points.
                if (_maxint < -10000)
                {
                    _mdlopt = 2;
                    _derivedMaxint = (uint)Math.Abs(_maxint) - 10000;
                }
                else
                {
                    _mdlopt = 1;
                    _derivedMaxint = (uint)Math.Abs(_maxint);
                }
            }

            // if shell has additional results we might have strains for them
            if (_nv2D > 0)
            {
                // number of variables that comes before shell strains
                var svars = _derivedMaxint * (6 * _ioshell1 / 1000 + _ioshell2 / 1000 + NumberOfAdditionalValuesForShellResultPerIntegrationPoint) + 8 * _ioshell3 / 1000 + 4 * _ioshell4 / 1000;
                // This subtraction is signed, so svars above _nv2D means no strains.
                var result = (long)_nv2D - svars;

                // Example: 3 integration points, all six stresses, plastic strain, no extra
                // values, forces and thickness give 3*7+8+4 = 33; with 45 values per shell, 12
                // remain, so strains are assumed.
                if (result > 1) // strains for layer 1 
                {
                    _istrn = true;
                }
            }

            // Strains detected from the shell count are kept, and at least six extra solid values
            // also mean strains; otherwise the flag is cleared.
            if (_istrn || _neiph >= 6)
            { // there are strain data.
                _istrn = true;
            }
            else
                _istrn = false;

            // strains for thick shells
            if (_nelt > 0)
            {
                // Thick shells are tested after the clearing step above, so a surplus here sets
                // strains regardless of the solid count; this subtraction is signed.
                var result = (long)_nv3Dt - _derivedMaxint * (6 * _ioshell1 / 1000 + _ioshell2 / 1000 + NumberOfAdditionalValuesForShellResultPerIntegrationPoint);
                if (result > 1) // strainsfor 
                    _istrn = true;
            }


            // The unpacking, material type and rigid road flags are only ever set when the code is
            // 3, 4, 5 or 7; code 2 leaves them at their defaults.
            switch (_ndim)
            {
                case 2: // only 2D
                    _dimension = 2;
                    break;
                case 3: // 3d results without unpacking connectivity
                    _mattyp = false;
                    _connectivityUnpacked = false;
                    _dimension = 3;
                    break;
                case 7: // 3d with rigid road movement
                    _mattyp = true;
                    _connectivityUnpacked = true;
                    _readRigidRoadMvmt = true;
                    _dimension = 3;
                    break;
                case 5: // rigidroad
                    _mattyp = true;
                    _connectivityUnpacked = true;
                    _dimension = 3;
                    break;
                case 4: // 3d with unpacking
                    _connectivityUnpacked = true;
                    _mattyp = false;
                    _dimension = 3;
                    break;
                default:
                    // Any other dimensionality code stops the header from loading, and the
                    // exception carries the value that was read.
                    throw new ControlSectionException(_ndim);
            }
        }
        #endregion

        private int _dimension = 3;

        /// <summary>
        /// Initializes a control section
        /// </summary>
        public void Initialize(BinaryReader breader)
        {
            // Fields are read strictly in file order, one word each, so adding, removing or
            // reordering any line here shifts every field that follows.
            _title = breader.ReadNewWordAsString();
            _runtime = breader.ReadNewWordAsUnsignedInt();
            _date = breader.ReadNewWordAsUnsignedInt();
            _machine = breader.ReadNewWordAsUnsignedInt(); // Machine
            _code = breader.ReadNewWordAsUnsignedInt();
            _version = breader.ReadNewWordAsFloat(); // File Version
            _ndim = breader.ReadNewWordAsUnsignedInt(); // Dimensionality
            _numnp = breader.ReadNewWordAsUnsignedInt(); //  number of nodes
            _icode = breader.ReadNewWordAsUnsignedInt(); // code value version
            _nglbv = breader.ReadNewWordAsUnsignedInt(); // Number of global variables
            _it = breader.ReadNewWordAsUnsignedInt(); // if nonzero, temps in the file, output frequency for nodal temperatures
            _iu = breader.ReadNewWordAsUnsignedInt(); // displacements
            _iv = breader.ReadNewWordAsUnsignedInt(); // velocities
            _ia = breader.ReadNewWordAsUnsignedInt(); // accelerations
            // The unsigned word is reinterpreted as a signed value, so a stored negative count
            // comes back out negative.
            _nel8 = (int)breader.ReadNewWordAsUnsignedInt(); // number of hex elements; 10 node solids if negative
            _nummat8 = breader.ReadNewWordAsUnsignedInt(); // number of materials active in the hexes
            _unused1 = breader.ReadNewWordAsUnsignedInt();
            _unused2 = breader.ReadNewWordAsUnsignedInt(); // !! also singlesurface contact Nsurf
            _nv3D = breader.ReadNewWordAsUnsignedInt(); // number of values for each hex
            _nel2 = breader.ReadNewWordAsUnsignedInt(); // numer of beam elements
            _nummat2 = breader.ReadNewWordAsUnsignedInt(); // number of actibve materials in beas
            _nvid = breader.ReadNewWordAsUnsignedInt(); // number of results assoicated with beams
            _nel4 = breader.ReadNewWordAsUnsignedInt(); // number of 4 node shells
            _nummat4 = breader.ReadNewWordAsUnsignedInt(); // number of active shell materials
            _nv2D = breader.ReadNewWordAsUnsignedInt(); // number of values per shell
            _neiph = breader.ReadNewWordAsUnsignedInt(); // additional variables assoicated with each solid
            _neips = breader.ReadNewWordAsUnsignedInt(); // number of additional variables per shell integration point
            // This field is read as signed because a negative value encodes the deletion option;
            // see CalculateDerivatedFields.
            _maxint = breader.ReadNewWordAsInt(); // number of shell integration points
            _nmsph = breader.ReadNewWordAsUnsignedInt(); // number of SPH nodes
            _ngpsph = breader.ReadNewWordAsUnsignedInt(); // number of SPH materials
            _narb = breader.ReadNewWordAsUnsignedInt(); // see geom and user
            _nelt = breader.ReadNewWordAsUnsignedInt(); // number of thick shell elements
            _nummatt = breader.ReadNewWordAsUnsignedInt(); // number of thick shell materials
            _nv3Dt = breader.ReadNewWordAsUnsignedInt();
            _ioshell1 = breader.ReadNewWordAsUnsignedInt();
            _ioshell2 = breader.ReadNewWordAsUnsignedInt();
            _ioshell3 = breader.ReadNewWordAsUnsignedInt();
            _ioshell4 = breader.ReadNewWordAsUnsignedInt();
            _ialemat = breader.ReadNewWordAsUnsignedInt(); // size of ALE material array
            _ncfdv1 = breader.ReadNewWordAsUnsignedInt();
            _ncfdv2 = breader.ReadNewWordAsUnsignedInt();
            _nadapt = breader.ReadNewWordAsUnsignedInt();
            _nmmat = breader.ReadNewWordAsUnsignedInt();
            _numfluid = breader.ReadNewWordAsUnsignedInt();
            _id3Prop = breader.ReadNewWordAsUnsignedInt();
            _npefg = breader.ReadNewWordAsUnsignedInt();
            _nvepg = breader.ReadNewWordAsUnsignedInt();
            _idtdt = breader.ReadNewWordAsUnsignedInt();
            // These seven words are read only to keep the stream aligned with the next section.
            _blank1 = breader.ReadNewWordAsUnsignedInt();
            _blank2 = breader.ReadNewWordAsUnsignedInt();
            _blank3 = breader.ReadNewWordAsUnsignedInt();
            _blank4 = breader.ReadNewWordAsUnsignedInt();
            _blank5 = breader.ReadNewWordAsUnsignedInt();
            _blank6 = breader.ReadNewWordAsUnsignedInt();
            _blank7 = breader.ReadNewWordAsUnsignedInt();

            // Derived flags depend on every raw field above, so this call must come after the last
            // read; it throws for an unknown dimensionality.
            CalculateDerivatedFields();
        }
    }
}
