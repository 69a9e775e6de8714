/*
 * Adapts results read through native reader pointers to the result-reader interface. It lists a
 * fixed set of result names and maps each one to a location, a value type, component names and a
 * unit label. It serves per-entity values for the step chosen by SetCurrentStep, which picks
 * either a 1-based result set or a time; in time mode GetValues blends two steps linearly. Unit
 * factors default to mm/MPa/N/N.mm and are replaced by SetSolverUnits when file.actunits in the
 * solver directory names a known unit system. Native resources are released only through
 * Dispose(true).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Post; //for StepInfo
using Melmedex.ACTLSDYNA.Interfaces; 

namespace ACTLSDynaReader
{
    public partial class DynaReaderWrapperClass : Melmedex.ACTLSDYNA.Interfaces.IDynaResultReader, IDisposable
    {
        #region Private variables
        /// <summary>
        /// Both constructors start the native pointers as null; ReleaseNativeResources is reached
        /// only from Dispose(true).
        /// </summary>
        unsafe lspost.reader.Reader* _reader;
		unsafe lspost.data.DataCenter* _dc;
        unsafe Id2IndexConvertor* _id2indexConvertor;
        double[] _scalar;              //scalar values (only one double used for scalar results)
		double[] _vector;              //vector values (only three doubles used for vector results)
		double[] _tensor;              //tensor values
        string _solver_files_directory;//passed by ACT directly from act.json
        List<string> _result_names;     //List of all available result names
        readonly List<double> _time_steps = new List<double>();//to cache the time steps, exposed through IDynaResultReader 
        /// <summary>
        /// Zero-based, because the CurrentStep setter stores one less than the set number it is
        /// given.
        /// </summary>
        int _curr_step;// Current time step
        /// <summary>
        /// Zero-based index of the later of the two steps blended in time mode; only SetCurrentStep
        /// assigns it.
        /// </summary>
        private int _nextstep = 0; // Next time step
        /// <summary>
        /// Weight given to the _nextstep values in the blend; the current step gets 1 minus this
        /// weight.
        /// </summary>
        private double _frac = 0.0; // Used for intermediate steps transfer
        /// <summary>
        /// SetCurrentStep sets bySet and byTime as a pair, one true and one false. Both start
        /// false, so before any step is chosen GetValues reads CurrentStep directly.
        /// </summary>
        private bool bySet = false; // Tell user selcts based on Set
        private bool byTime = false; // Tell user select based on time
        /// <summary>
        /// The constructors set the defaults, and SetSolverUnits may overwrite all four factors
        /// together.
        /// </summary>
        double _unit_length_factor; //length unit factor
        double _pressure_factor; //pressure unit factor
        double _force_factor; //force unit factor
        double _moment_factor; //moment unit factor    	
        private Dictionary<string, SolverUnits> _unitsMap = new Dictionary<string, SolverUnits>(); //map to read "file.actunits" file
        #endregion
        #region IDynaResultReader


        public string SolverFilesDirectory
        {
            get
            {
                return _solver_files_directory;
            }

            set
            {
                _solver_files_directory = value;
            }
        }
        /// <summary>
        /// Clears the cached step times along with the directory change. The SolverFilesDirectory
        /// setter keeps the cache, and neither path rereads file.actunits.
        /// </summary>
        public virtual void SetDirectory(string directory)
        {
            _solver_files_directory = directory;
            _time_steps.Clear();
        }
        public List<string> ResultsName
        {
            get
            {
                return _result_names;
            }
        }
        /// <summary>
        /// Reads only the first line of file.actunits in the solver directory. When that line
        /// matches a _unitsMap key, all four factors are replaced; an empty file, an unknown name
        /// or a null or empty directory leaves the earlier values. Only FileNotFoundException is
        /// caught and written to the console, so other I/O exceptions reach the caller.
        /// </summary>
        void SetSolverUnits()
        {
            if (String.IsNullOrEmpty(_solver_files_directory) != true)
            {
                try {
                    string solver;

                    // Path.Combine builds the path, so the directory works with or without a
                    // trailing separator.
                    var fileHandle = new StreamReader(Path.Combine(_solver_files_directory, "file.actunits"));
                    solver = fileHandle.ReadLine();

                    if (solver != null && _unitsMap.ContainsKey(solver))
                    {
                        switch (_unitsMap[solver])
                        {
                            // In the metric cases the moment factor is the force factor times the
                            // length factor: here 1 × 1e-3 = 1e-3, for UMKS 1e-6 × 1e-6 = 1e-12,
                            // and for CGS 1e-5 × 0.01 = 1e-7.
                            case SolverUnits.SOLV_MPA: //t(s) , x (mm), E(MPa),  F (N), M (N.mm)
                                _unit_length_factor = 1e-3;
                                _pressure_factor = 1e6;
                                _force_factor = 1;
                                _moment_factor = 1e-3;
                                break;

                            case SolverUnits.SOLV_UMKS: //t(s) , x (um), E(MPa),  F (uN), M (uN.um)
                                _unit_length_factor = 1e-6;
                                _pressure_factor = 1e6;
                                _force_factor = 1e-6;
                                _moment_factor = 1e-12;
                                break;

                            case SolverUnits.SOLV_BFT: //t(s) , x (ft), p (psf),  F (lbf), M (lbf.ft)
                                _unit_length_factor = 0.3048;
                                _pressure_factor = 47.88026;
                                _force_factor = 4.44962;
                                _moment_factor = 1.35558;
                                break;

                            case SolverUnits.SOLV_BIN: // gravity = 386.4, x (in), p (psi),  F (lbf), M (lbf.in)
                                _unit_length_factor = 0.0254;
                                _pressure_factor = 6894.76;
                                _force_factor = 4.44962;
                                _moment_factor = 1.12984e-1;
                                break;

                            case SolverUnits.SOLV_CGS: //t(s) , x (cm), p (Ba),  F (dyne), M (dyne.cm)
                                _unit_length_factor = 0.01;
                                _pressure_factor = 0.1;
                                _force_factor = 1e-5;
                                _moment_factor = 1e-7;
                                break;

                            case SolverUnits.SOLV_MKS: //t(s) , x_(m), p (Pa),  F (N), M (N.m)
                                _unit_length_factor = 1.0;
                                _pressure_factor = 1.0;
                                _force_factor = 1.0;
                                _moment_factor = 1.0;
                                break;
                        }
                    }
                    fileHandle.Close();

                }
                catch (FileNotFoundException ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            


        }
        /// <summary>
        /// SetCurrentStep also searches TimeSteps when picking steps by time.
        /// </summary>
        public virtual IEnumerable<double> StepValues()
        {
            return TimeSteps;

        }
        
        public virtual IEnumerable<string> ResultNames()
        {
            return _result_names;
        }

        /// <summary>
        /// Unlisted and unknown names fall back to Node, and EROSION is the only result mapped to
        /// Element.
        /// </summary>
        public virtual ResultLocationEnum GetResultLocation(string resultName)
        {
            ResultLocationEnum resloc = ResultLocationEnum.Node;
            switch (resultName)
            {
                case "U":
                case "V":
                case "A":
                    resloc = ResultLocationEnum.Node;
                    break;
                case "S":
                case "EPTO":
                case "EPEL":
                case "EPPL":
                    resloc = ResultLocationEnum.ElementNode;
                    break;
                case "EPS":
                    resloc = ResultLocationEnum.ElementNode;
                    break;
                case "TEMP":
                    resloc = ResultLocationEnum.Node;
                    break;
                case "BEAM_AXIAL_FX":
                case "BEAM_BENDING_MY" :
                case "BEAM_BENDING_MZ" :
                case "BEAM_TORSION_MX":
				case "BEAM_SHEAR_FY":
                case "BEAM_SHEAR_FZ":
                    resloc = ResultLocationEnum.ElementNode;
                    break;
                case "EROSION":
                    resloc = ResultLocationEnum.Element;
                    break;
                case "EROSION_N":
                    resloc = ResultLocationEnum.Node;
                    break;
            }
            return resloc;
        }


        /// <summary>
        /// Scalar is the default, so EPS, TEMP, EROSION, EROSION_N and any unknown name are scalar;
        /// the beam cases only restate the default.
        /// </summary>
        public virtual  ResultTypeEnum GetResultType(string resultName)
        {
            ResultTypeEnum resType = ResultTypeEnum.Scalar;
            switch (resultName)
            {
                case "U":
                case "V":
                case "A":
                    resType = ResultTypeEnum.Vector;
                    break;
                case "S":
                case "EPTO":
                case "EPEL":
                case "EPPL":
                    resType = ResultTypeEnum.Tensor;
                    break;
                case "BEAM_AXIAL_FX":
                case "BEAM_BENDING_MY":
                case "BEAM_BENDING_MZ":
                case "BEAM_TORSION_MX":
                case "BEAM_SHEAR_FY":
                case "BEAM_SHEAR_FZ":
                    resType = ResultTypeEnum.Scalar;
                    break;
            }
            return resType;
        }

        /// <summary>
        /// Vector results get three components. Tensor results get ten: six stress or strain
        /// components, three principal values and the equivalent value. The last branch matches
        /// only the literal name BEAM, so names that fit no branch, including each BEAM_* result,
        /// get an empty list.
        /// </summary>
        public virtual IEnumerable<string> ComponentNames(string resultName)
        {
            List<string> componentNames = new List<string>();
            if (resultName == "U" || resultName == "V" || resultName == "A")
            {
                componentNames.Add("X");
                componentNames.Add("Y");
                componentNames.Add("Z");
            }
            else
            if (resultName == "S" || resultName == "EPTO" || resultName=="EPPL" || resultName=="EPEL")
            {
                componentNames.Add("X");
                componentNames.Add("Y");
                componentNames.Add("Z");
                componentNames.Add("XY");
                componentNames.Add("YZ");
                componentNames.Add("ZX");
                componentNames.Add("1");
                componentNames.Add("2");
                componentNames.Add("3");
                componentNames.Add("EQV");
            }
            if (resultName == "BEAM")
            {
                componentNames.Add("AXIAL_FX");
                componentNames.Add("BENDING_MY");
                componentNames.Add("BENDING_MZ");
                componentNames.Add("TORSION_MX");
                componentNames.Add("SHEAR_FY");
                componentNames.Add("SHEAR_FZ");
            }

            return componentNames;
        }
        /// <summary>
        /// componentName is never read, so every component of a result shares one unit label;
        /// unknown names return an empty string.
        /// </summary>
        public virtual string ComponentUnit(string resultName, string componentName)
        {
            string unitName = "";
            if (resultName == "U")
                unitName = "Length";
            else if (resultName == "V")
                unitName = "Velocity";
            else if (resultName == "A")
                unitName = "Acceleration";
            else if (resultName == "S")
                unitName = "Stress";
            else if (resultName == "EPTO")
                unitName = "Strain";
            else if (resultName == "EPPL")
                unitName = "Strain";
            else if (resultName == "EPEL")
                unitName = "Strain";
            else if (resultName == "EPS")
                unitName = "Strain";
            else if (resultName == "TEMP")
                unitName = "Temperature";
            else if (resultName == "BEAM_AXIAL_FX")
                unitName = "Force";
            else if (resultName == "BEAM_BENDING_MY")
                unitName = "Moment";
            else if (resultName == "BEAM_BENDING_MZ")
                unitName = "Moment";
            else if (resultName == "BEAM_TORSION_MX")
                unitName = "Moment";
            else if (resultName == "BEAM_SHEAR_FY")
                unitName = "Force";
            else if (resultName == "BEAM_SHEAR_FZ")
                unitName = "Force";

            return unitName;
        }

        /// <summary>
        /// Each id in collector.Ids is fetched on its own through the single-entity overload, so
        /// time blending applies per entity.
        /// </summary>
        public virtual void GetValues(string resultName, IResultCollector collector)
        {

            foreach (int id in collector.Ids)
            {
                collector.SetValues(id, GetValues(resultName, id));
            }

        }

        /// <summary>
        /// In time mode both steps are read and blended per component: with values 2 and 6 and
        /// _frac 0.25, the result is 2×0.75 + 6×0.25 = 3. Each read is cloned, so the second call
        /// cannot change the first step's array, and the casts need the step overload to return a
        /// double[]. When the two arrays differ in length, the current step's values come back
        /// unblended.
        /// </summary>
        public virtual IEnumerable<double> GetValues(string resultName, int entityId)
        {
            if (byTime)
            {
                IEnumerable<double> oneStep = (double[])GetValues(CurrentStep, resultName, entityId).Clone();
                IEnumerable<double> anotherStep = (double[])GetValues(_nextstep, resultName, entityId).Clone();
                int i;
                int size = ((double[])oneStep).Length;
                double[] interpol = new double[size];
                if (size == ((double[])anotherStep).Length)
                {
                    for (i = 0; i < ((double[])oneStep).Length; ++i)
                    {
                        double frac = _frac;
                        interpol[i] = ((double[])oneStep)[i] * (1.0 - frac) + ((double[])anotherStep)[i] * frac;
                    }
                    return interpol;
                }
                else return oneStep;
            }
            else
                return GetValues(CurrentStep, resultName, entityId);
        }
        /// <summary>
        /// The setter takes a 1-based set number and stores it zero-based, while the getter returns
        /// the stored value unchanged, so setting 3 and then reading gives 2.
        /// </summary>
        public virtual int CurrentStep
        {
            get
            {
                return _curr_step;
                
            }
            set
            {
                _curr_step = value - 1 ;   // Set Results use 1 based        
            }
        }
        #endregion


        #region IDynaResultReader Mapping

        public virtual IEnumerable<double> GetStepValues()
        {
            return StepValues();
        }

        public virtual IEnumerable<string> GetResultNames()
        {
            return _result_names;
        }

        public virtual IEnumerable<string> GetComponentNames(string resultName)
        {
            return ComponentNames(resultName);
        }

        public virtual string GetComponentUnit(string resultName, string componentName)
        {
            return ComponentUnit(resultName, componentName);
        }
        /// <summary>
        /// An info.Set of zero or more selects a set and -1 selects by time; any other value leaves
        /// the step, the weight and the mode unchanged.
        /// </summary>
        public virtual void SetCurrentStep(IStepInfo info)
        {
            double frac;
            int s1, s2, s3;
            if (info.Set >= 0)
            {
                CurrentStep = info.Set;
                bySet = true; byTime = false;
            }
            else if (info.Set == -1)
            {
                // s1 and s2 get the same minus-one conversion, s1 through the CurrentStep setter
                // and s2 directly, so both are stored zero-based; s3 is not used here.
                double[] tss = TimeSteps;
                this.GetResultSetsAtTime(tss, info.Time, out s1, out s2, out s3, out frac);
                CurrentStep = s1;
                _nextstep = s2-1;
                byTime = true; bySet = false;
                _frac = frac;
           }

        }
        #endregion

		//MemCore
		//if the field is a custom factor (i.e. the returned factor does not equals 1 in all cases), HasCustomFieldFactor should return true and GetElementFieldFactor, GetElementNodeFieldFactor and GetNodeFieldFactor methods must be implemented
        [return:MarshalAs(UnmanagedType.U1)]
		public virtual bool HasCustomFieldFactor(string resultName)
		{
            // Only these tensor names report a factor other than 1, and GetElementNodeFieldFactor
            // supplies that factor.
            if (resultName == "S")return true;
            if (resultName == "E")return true;
            if (resultName == "EPTO")return true;
            if (resultName == "EPEL")return true;
            if (resultName == "EPPL") return true;
			return false;
		}
		
		//MemCore
		public virtual int GetElementNodeFieldFactor(string resultName, int elementId, ElementTypeEnum type)
		{
			// The solid types kHex8, kTet10, kHex20 and kWedge6 return 3 for the same names
			// HasCustomFieldFactor lists. Every other type or result returns 1.
			if (type == ElementTypeEnum.kHex8 || type == ElementTypeEnum.kTet10 || type == ElementTypeEnum.kHex20 || type == ElementTypeEnum.kWedge6){
                if (resultName == "S" || resultName == "E" || resultName == "EPTO" || resultName == "EPEL" || resultName == "EPPL")
                    return 3;
            }
            return 1;
		}
		
        //memcor
		public virtual int GetElementFieldFactor(string resultName, int elemendId)
		{
			// Element-level values never carry a factor other than 1.
			return 1;
			
		}
		
        //memcor
		public virtual int GetNodeFieldFactor(string resultName, int nodeId)
		{
			return 1;
		}
		
		
        /// <summary>
        /// Sets the same defaults as the parameterless constructor, then takes the solver directory
        /// from arguments. A null or empty array skips SetSolverUnits. Three or more arguments
        /// leave the directory null, so SetSolverUnits runs but changes nothing.
        /// </summary>
        unsafe public DynaReaderWrapperClass(string[] arguments)
        {
            _reader = null; _id2indexConvertor = null; _dc = null;
            _time_steps.Clear();
            _scalar = new double[1];
            _vector = new double[3];
            _tensor = new double[72];
            // GetResultLocation, GetResultType and ComponentUnit each switch on these exact
            // strings.
            _result_names = new List<string> { "U", "V", "A" , "S", "EPTO","EPEL","EPPL","EPS" ,"TEMP", "BEAM_AXIAL_FX", "BEAM_BENDING_MY" , 
												"BEAM_BENDING_MZ" , "BEAM_TORSION_MX", "BEAM_SHEAR_FY", "BEAM_SHEAR_FZ"  , "EROSION", "EROSION_N"};
            //units map
            // dictionary (associative array)
            _unitsMap = new Dictionary<string, SolverUnits> { { "SOLV_MPA", SolverUnits.SOLV_MPA }, { "SOLV_UMKS", SolverUnits.SOLV_UMKS },
                                                              { "SOLV_BFT", SolverUnits.SOLV_BFT }, { "SOLV_BIN", SolverUnits.SOLV_BIN },
                                                              { "SOLV_CGS", SolverUnits.SOLV_CGS }, { "SOLV_MKS", SolverUnits.SOLV_MKS } };
            
            //define default units for solver and ACT
            _unit_length_factor = 1e-3; // default is x (mm), p (MPa), F (N), M (N.mm)
            _pressure_factor = 1e6;       // for a good rendering to work, the units must not differ too much
            _force_factor = 1;
            _moment_factor = 1e-3;

            if (arguments != null)
            {
                int nbr_arguments = arguments.Length;
                if (nbr_arguments > 0)
                {
                    //1 arg : working directory
                    if (nbr_arguments == 1)
                    {
                        _solver_files_directory = arguments[0];
                    }
                    
                    //2 arg : results file and working directory
                    if (arguments.Length == 2)
                    {
                        // When the first argument is a folder holding a d3plot file, it becomes
                        // the directory; otherwise the second argument does.
                        if (File.Exists(arguments[0]+"\\d3plot"))
                        {
                            //arguments corresponding to results file and to working directory, but in the wrong order
                            _solver_files_directory = arguments[0];
                        }
                        else
                        {
                            //arguments normally ordered
                            _solver_files_directory = arguments[1];
                        }
                    }
                    SetSolverUnits();   	
                    
                }
            }
        }

        /// <summary>
        /// Leaves the directory null and keeps the default mm/MPa/N/N.mm factors, because
        /// SetSolverUnits is not called here.
        /// </summary>
        unsafe public DynaReaderWrapperClass()
        {
                    _reader = null;
            _id2indexConvertor=null;
            _dc = null;
            _time_steps.Clear();
            _scalar = new double[1];
            _vector = new double[3];
            _tensor = new double[72];
            _result_names = new List<string> { "U", "V", "A" , "S", "EPTO","EPEL","EPPL","EPS" ,"TEMP", "BEAM_AXIAL_FX", "BEAM_BENDING_MY" ,
												"BEAM_BENDING_MZ" , "BEAM_TORSION_MX", "BEAM_SHEAR_FY", "BEAM_SHEAR_FZ"  , "EROSION", "EROSION_N"};

            //units map
            // dictionary (associative array)
            _unitsMap = new Dictionary<string, SolverUnits> { { "SOLV_MPA", SolverUnits.SOLV_MPA }, { "SOLV_UMKS", SolverUnits.SOLV_UMKS },
                                                              { "SOLV_BFT", SolverUnits.SOLV_BFT }, { "SOLV_BIN", SolverUnits.SOLV_BIN },
                                                              { "SOLV_CGS", SolverUnits.SOLV_CGS }, { "SOLV_MKS", SolverUnits.SOLV_MKS } };
            
            //define default units for solver and ACT
            _unit_length_factor = 1e-3; // default is x (mm), p (MPa), F (N), M (N.mm)
            _pressure_factor = 1e6;       // for a good rendering to work, the units must not differ too much
            _force_factor = 1;
            _moment_factor = 1e-3;
            
        
        }
        
        /// <summary>
        /// Native resources are released only when disposing is true; a call with false does
        /// nothing.
        /// </summary>
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if(disposing)
            {
                ReleaseNativeResources();
            }

          
        }

            #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
      #endregion
    }
}
