using System.IO;
using OnDemandReader;

namespace LSDYNAReader
{
    /// <summary>
    /// Header for the interface file variant; it shares the title, runtime and word layout helpers
    /// but keeps its own field order.
    /// </summary>
    internal class InterfaceControlSection
    {
        private string _title;
        private uint _runtime;
        private int _filtyp;
        private int _svn; //(UNUSED VARIABLE)     
        private int _releasenumber; //(UNUSED VARIABLE)     
        private float _version;    
        private uint _ndim;    
        private uint _numnp;    
        private uint _icode;
        private uint _nglbv;    
        private uint _it; //NONZERO IF TEMPERATURES ARE SENT
        private uint _iu; //(UNUSED VARIABLE)     
        private uint _iv; //(UNUSED VARIABLE)     
        private uint _unused1;    
        private uint _unused2;    
        private uint _unused3;    
        private uint _unused6;    
        private uint _unused7;    
        private uint _unused8;    
        private uint _unused9;    
        private uint _unused4;    
        private uint _unused5;    
        private uint _numsg; //NUMBER OF CONTACT SEGMENTS     
        private uint _nummat4; //(UNUSED VARIABLE)     
        private uint _nv2D; //(UNUSED VARIABLE)     
        private uint _unused10;    
        private uint _narb; //(UNUSED VARIABLE)         
        private uint _unused11;    
        private uint _npresu;    
        private uint _nshear;    
        private uint _nforce;    
        private uint _ngapc;
        private uint _unused12;
        private uint _unused13;
        private uint _unused14;
        private uint _nvelo;   

        /// <summary>
        /// Gets the Nv2D Read from File
        /// </summary>
        public uint Nv2D
        {
            get { return _nv2D; }
        }

        /// <summary>
        /// Gets the number of segments read from file.
        /// </summary>
        public uint NumberOfSegments
        {
            get { return _numsg; }
        }

          /// <summary>
        /// Gets the number of nodes read from the file.
        /// </summary>
        public uint NumberOfNodes
        {
            get { return _numnp; }
        }

        /// <summary>
        /// Gets the number of additional storage read from the file.
        /// </summary>
        public uint NumberOfAdditionalStorage
        {
            get { return _narb; }
        }

        /// <summary>
        /// Gets the number of global variables read from the file.
        /// </summary>
        public long NumberOfGlobalVariables
        {
            get { return _nglbv; }
        }

        /// <summary>
        /// Gets the number of temperatures read from the file.
        /// </summary>
        public uint NumberOfTemperaturesOutput
        {
            get { return _it; }
        }

        /// <summary>
        /// Gets the dimensionality of the data.
        /// </summary>
        public int Dimensionality
        {
            // Unlike ControlSection, the raw code is returned as is, without being mapped to 2 or
            // 3.
            get { return (int)_ndim; }
        }

        /// <summary>
        /// Gets a flag indicating if temperatures are output.
        /// </summary>
        public long IT
        {
            get { return _it; }
        }

        /// <summary>
        /// Gets a flag indicating if displacements are output.
        /// </summary>
        public long IU
        {
            get { return _iu; }
        }

        /// <summary>
        /// Gets a flag indicating if velocities are output. 
        /// </summary>
        public long IV
        {
            get { return _iv; }
        }

        /// <summary>
        /// Initializes the control section
        /// </summary>
        /// <param name="breader">current state of file handle</param>
        public void Initialize(BinaryReader breader)
        {

            // The order here is fixed by the file layout; every field must be read even when it is
            // unused so that later offsets stay correct.
            _title = breader.ReadNewWordAsString();
            _runtime = breader.ReadNewWordAsUnsignedInt();

            // These three header words are decoded as signed 32-bit values.
            _filtyp = breader.ReadNewWordAsInt(); //file type: 2D/3D shells, solids + thick shells - read from file
            _svn = breader.ReadNewWordAsInt(); //Interface file version - read from file 
            _releasenumber = breader.ReadNewWordAsInt(); //Release number - read from file 
            _version = breader.ReadNewWordAsFloat();
            _ndim = breader.ReadNewWordAsUnsignedInt();
            _numnp = breader.ReadNewWordAsUnsignedInt();
            _icode = breader.ReadNewWordAsUnsignedInt();
            _nglbv = breader.ReadNewWordAsUnsignedInt();
            _it = breader.ReadNewWordAsUnsignedInt();
            _iu = breader.ReadNewWordAsUnsignedInt();
            _iv = breader.ReadNewWordAsUnsignedInt();
            _unused1= breader.ReadNewWordAsUnsignedInt();//nmsph, not used
            _unused2= breader.ReadNewWordAsUnsignedInt();//ngpsph, not used
            _unused3 = breader.ReadNewWordAsUnsignedInt();
            _unused4 = breader.ReadNewWordAsUnsignedInt();
            _unused5 = breader.ReadNewWordAsUnsignedInt();
            _unused6 = breader.ReadNewWordAsUnsignedInt();
            _unused7 = breader.ReadNewWordAsUnsignedInt();
            _unused8 = breader.ReadNewWordAsUnsignedInt();
            _unused9 = breader.ReadNewWordAsUnsignedInt();
            _numsg = breader.ReadNewWordAsUnsignedInt(); //NUMBER OF SEGMENTS FOR CONTACT
            _nummat4 = breader.ReadNewWordAsUnsignedInt(); // NUMBER OF MATS kept, not used
            _nv2D = breader.ReadNewWordAsUnsignedInt();
            _unused10= breader.ReadNewWordAsUnsignedInt();//NVAR2D not used
            _unused11 = breader.ReadNewWordAsUnsignedInt();
            _unused12= breader.ReadNewWordAsUnsignedInt();//NARBITRARY not used
            _unused13 = breader.ReadNewWordAsUnsignedInt();
            _unused14 = breader.ReadNewWordAsUnsignedInt();
            _narb = breader.ReadNewWordAsUnsignedInt();//NARBS - total wordsize of neigboour lists (arbitrary data)
            // read 19 unused variables
            for (var i = 0; i < 19; i++)
                breader.ReadNewWordAsUnsignedInt();
            
            _nvelo= breader.ReadNewWordAsUnsignedInt();
            _npresu = breader.ReadNewWordAsUnsignedInt(); 
            _nshear = breader.ReadNewWordAsUnsignedInt(); 
            _nforce = breader.ReadNewWordAsUnsignedInt();
            _ngapc = breader.ReadNewWordAsUnsignedInt();//currently not used
        }
    }
}
