namespace Melmedex.VistaTF.DataModel.Data
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Collections.Generic;
    using System.Globalization;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Units;
    using Melmedex.CFX.Foundation.Data;
    using Melmedex.CFX.Foundation.Utils;
    using static Melmedex.CFX.Foundation.Utils.AppData.VistaTF;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Commands;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using Melmedex.VistaTF.DataModel;
    
    /// <summary>
    /// Data of the Vista TF Setup cell.
    /// </summary>
    [DataEntity("VistaTFSetup", MemberApplicabilityHandler = typeof(SetupMemberApplicabilityHandler),
        Exposure = ExposureLevel.Normal, JournalVariableName = "setupEntity")]
    public class Setup : SourceDataObject
    {
        #region User Specs 

        [Spec(Usage = SpecUsage.OutputParameter, Exposure = ExposureLevel.Hidden)]
        public Dictionary<DataReference, Guid> GeometryDataConnections;
        [Spec(Usage = SpecUsage.OutputParameter, Exposure = ExposureLevel.Hidden)]
        public Dictionary<DataReference, Guid> ConditionsDataConnections;

        /// <summary>
        /// Through flow geometry data retrieved from the upstream geometry cell
        /// </summary>
        [Spec(Default = null, Usage = SpecUsage.OutputParameter, Exposure = ExposureLevel.Hidden, IsPersistent = false)]
        public string GeoData;

        #endregion

        #region Special Specs

        /// <summary>
        /// List of available downstream data connections
        /// </summary>
        [Spec(Usage = SpecUsage.OutputParameter, Exposure = ExposureLevel.Hidden)]
        public List<Guid> DownstreamConnectionKeys;

        [Spec(Label = "Imported Geometry File Name",
              Default = null,
              IsOptional = true,
              Exposure = ExposureLevel.Hidden)]
        public DataReference ImportFilename;

        /// <summary>
        /// Custom real gas file (if selected)
        /// </summary>
        [Spec(Label = "Custom Real Gas File", SpecType = typeof(FilePathSpec), Group = "Fluid Properties",
            Default = null, Exposure = ExposureLevel.Normal)]
        public string CustomRealGasFilename
        {
            get { return _customRealGasFilename; }
            set { _customRealGasFilename = value; }
        }

        /// <summary>
        /// Control template file
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnlyModifiable, Exposure = ExposureLevel.Advanced)]
        public DataReference ControlTemplate
        {
            get { return _controlTemplate; }
            set { _controlTemplate = value; }
        }

        /// <summary>
        /// Aero template file
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnlyModifiable, Exposure = ExposureLevel.Advanced)]
        public DataReference AeroTemplate
        {
            get { return _aeroTemplate; }
            set { _aeroTemplate = value; }
        }

        /// <summary>
        /// Correlation template file
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnlyModifiable, Exposure = ExposureLevel.Advanced)]
        public DataReference CorrelationsTemplate
        {
            get { return _correlationsTemplate; }
            set { _correlationsTemplate = value; }
        }

        /// <summary>
        /// Through flow geometry file
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnlyExposed, Exposure = ExposureLevel.Hidden)]
        public string GeoFilename
        {
            get { return _geoFilename; }
            set { _geoFilename = value; }
        }

        /// <summary>
        /// Control file
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnlyExposed, Exposure = ExposureLevel.Hidden)]
        public string ControlFilename
        {
            get { return _controlFilename; }
            set { _controlFilename = value; }
        }

        /// <summary>
        /// Aero file
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnlyExposed, Exposure = ExposureLevel.Hidden)]
        public string AeroFilename
        {
            get { return _aeroFilename; }
            set { _aeroFilename = value; }
        }

        /// <summary>
        /// Correlation file
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnlyExposed, Exposure = ExposureLevel.Hidden)]
        public string CorrelationsFilename
        {
            get { return _correlationsFilename; }
            set { _correlationsFilename = value; }
        }
        
        /// <summary>
        /// Real gas properties file
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnlyExposed, Exposure = ExposureLevel.Hidden)]
        public string RealGasFilename
        {
            get { return _realGasFilename; }
            set { _realGasFilename = value; }
        }

        /// <summary>
        /// This method is called when the Vista TF Setup is loaded
        /// </summary>
        /// <param name="context">
        /// some context object
        /// </param>
        protected override void OnLoad(PersistenceContext context)
        {
            base.OnLoad(context);

            // Clear the custom real gas filename; a custom real gas file has to be imported again.
            if (_customRealGasFilename != null)
            {
                if (_realGasOption == RealGas.Custom)
                {
                    ErrorMessage.showMessage(
                        MessageType.Error,
                        "",
                        "Unable to read custom real gas file into the throughflow Setup cell.\n" +
                        "\nPlease import the custom real gas file before proceeding.",
                        "");
                    using (context.CommandContext.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        context.Project.SetProperty(GetDataReference(), "State", State.ToBeRefreshed);
                    }
                }
                using (context.CommandContext.ContainerWriteLock(this.Container.ContainerReference))
                {
                    context.Project.SetProperty(GetDataReference(), "CustomRealGasFilename", null);
                }
            }
        }

        /// <summary>
        /// Specify the machine type
        /// </summary>
        /// <remarks>
        /// Compressors, fans and gas turbines change a liquid fluid type to IdealGas, pumps and
        /// hydraulic turbines set the fluid type to Liquid. "Other" is stored as "unknown".
        /// </remarks>
        [Spec(Label = "Machine Type", Default = MachineType.CentrifugalCompressor, Exposure = ExposureLevel.Normal)]
        public MachineType MachineTypeOption
        {
            get { return _machineType; }
            set
            {
                MachineType newValue = value;
                // Other is stored as Unknown. GetMachineTypeString therefore returns "Unknown" for
                // a stored Other, and the templates are looked up under that name.
                if (newValue == MachineType.Other)
                {
                    newValue = MachineType.Unknown;
                }
                _machineType = newValue;
                switch (_machineType)
                {
                    case MachineType.AxialCompressor:
                    case MachineType.CentrifugalCompressor:
                    case MachineType.Fan:
                    case MachineType.AxialTurbine:
                    case MachineType.RadialTurbine:
                        {
                            // Automatically change the fuild type to Ideal Gas if it's set to liquid
                            if (this.FluidOption == FluidType.Liquid)
                            {
                                this.FluidOption = FluidType.IdealGas;
                            }
                            break;
                        }
                    case MachineType.Pump:
                    case MachineType.HydraulicTurbine:
                        {
                            // Pumps and hydraulic turbines force Liquid. The compressible types
                            // change only a Liquid setting, so a real gas choice survives a switch
                            // between those types.
                            this.FluidOption = FluidType.Liquid;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Specify that unknown machine type
        /// </summary>
        /// <remarks>
        /// We have to differentiate between the user setting 'unknown', and setting unknown
        /// because of an unknown machine type from a connected Geometry cell.
        /// </remarks>
        [Spec(Exposure = ExposureLevel.Hidden, Access = SpecAccess.ReadOnlyExposed)]
        public bool UnknownMachineType
        {
            get { return _unknownMachineType; }
            set { _unknownMachineType = value; }
        }

        /// <summary>
        /// Get the number of blade rows
        /// </summary>
        /// <remarks>
        /// For a multi-cell system, the number of blade rows is set from the connected geometry
        /// cell when the setup cell is updated.
        /// </remarks>
        [Spec(Label = "Number of Blade Rows", Default = 1, Min = 1, Exposure = ExposureLevel.Normal)]
        public int NumBladeRows
        {
            get { return _numBladeRows; }
            set { _numBladeRows = value; }
        }

        /// <summary>
        /// Set the number of streamlines
        /// </summary>
        [Spec(Label = "Number of Streamlines", Group = "Solver Settings", Min = 3,
            Max = 19, Default = 9, Exposure = ExposureLevel.Normal)]
        public int NumStreamlines
        {
            get
            {
                return _numSl;
            }
            set
            {
                // The check warns but still stores the value. It rejects values below the spec
                // minimum of 3, and it rejects even numbers.
                if (value < 3 || value > 19 || value % 2 == 0)
                {
                    ErrorMessage.showMessage(
                        MessageType.Error, null,
                        Message.Format("The specified number of streamlines must be an odd number " +
                        "greater than two and less than 20"), null);
                }
                _numSl = value;
            }
        }

        /// <summary>
        /// Set the maximum number of iterations
        /// </summary>
        [Spec(Label = "Maximum Iterations", Group = "Solver Settings", Min = 1, Max = 100000, Default = 1000, Exposure = ExposureLevel.Normal)]
        public int MaxIterations
        {
            get { return _maxIterations; }
            set { _maxIterations = value; }
        }

        /// <summary>
        /// Update the setup cell from the Operating Conditions cell
        /// </summary>
        [Spec(Label = "Update from upstream cell", Group = "Operating Conditions", Access = SpecAccess.Modifiable,
            Usage = SpecUsage.Input, IsPersistent = true, Default = true, Exposure = ExposureLevel.Normal)]
        public bool ConditionsFromUpstream;

        /// <summary>
        /// Rotational direction of the machine
        /// </summary>
        [Spec(Label = "Machine Rotational Direction", Group = "Operating Conditions", Default = RotationType.RightHanded, Exposure = ExposureLevel.Normal)]
        public RotationType RotationalDirection;

        /// <summary>
        /// Specify the rotational speed of the blade row
        /// </summary>
        [Spec(Label = "Machine Rotational Speed", Group = "Operating Conditions", QuantityName = "Angular Velocity", Min = "0 [rev min^-1]",
            Default = "90000.0 [rev min^-1]", Exposure = ExposureLevel.Normal)]
        public Quantity RotationalSpeed;
    
        /// <summary>
        /// Specify whether to use mass flow rate or pressure ratio to drive the solution
        /// </summary>
        [Spec(Label = "Flow Option", Group = "Operating Conditions", Default = FlowType.MassFlow, Exposure = ExposureLevel.Normal)]
        public FlowType FlowOption
        {
            get { return _flowOpt; }
            set { _flowOpt = value; }
        }

        /// <summary>
        /// Specify whether to use ideal or real gas model
        /// </summary>
        [Spec(Label = "Material", Group = "Fluid Properties", Default = RealGas.Air, Exposure = ExposureLevel.Normal)]
        public RealGas RealGasOption
        {
            get { return _realGasOption; }
            set { _realGasOption = value; }
        }
        
        /// <summary>
        /// Specify the mass flow rate
        /// </summary>
        [Spec(Label = "Mass Flow Rate", Group = "Operating Conditions", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]",
            Default = "0.6 [kg s^-1]", Exposure = ExposureLevel.Normal)]
        public Quantity MassFlow
        {
            get { return _massFlow; }
            set { _massFlow = value; }
        }
        
        /// <summary>
        /// Specify the pressure ratio
        /// </summary>
        [Spec(Label = "Pressure Ratio", Group = "Operating Conditions", Min = 0.0f, Default = 2.0f, Exposure = ExposureLevel.Normal)]
        public float PressureRatio
        {
            get { return _pressureRatio; }
            set { _pressureRatio = value; }
        }

        /// <summary>
        /// Specify the static pressure difference between outlet and inlet
        /// </summary>
        [Spec(Label = "Pressure Difference", Group = "Operating Conditions",
            QuantityName = "Pressure", Default = "1.0 [bar]", Exposure = ExposureLevel.Normal)]
        public Quantity PressureDifference
        {
            get
            {
                return _pressureDifference;
            }
            set
            {
                _pressureDifference = value;
            }
        }

        /// <summary>
        /// Specify the total inlet pressure
        /// </summary>
        [Spec(Label = "Inlet Total Pressure", Group = "Operating Conditions", QuantityName = "Pressure",
            Default = "101.325 [kPa]", Exposure = ExposureLevel.Normal)]
        public Quantity InletPt
        {
            get { return _inletPt; }
            set { _inletPt = value; }
        }

        /// <summary>
        /// Specify the total inlet temperature
        /// </summary>
        [Spec(Label = "Inlet Total Temperature", Group = "Operating Conditions", QuantityName = "Temperature",
            Min = "0.0 [K]", Default = "15.0 [C]", Exposure = ExposureLevel.Normal)]
        public Quantity InletTt
        {
            get { return _inletTt; }
            set { _inletTt = value; }
        }

        /// <summary>
        /// Specify the inlet swirl angle
        /// </summary>
        [Spec(Label = "Inlet Swirl Angle", Group = "Operating Conditions", QuantityName = "Angle",
            Default = "0.0 [degree]", Exposure = ExposureLevel.Normal)]
        public Quantity InletSwirlAngle
        {
            get { return _swirlAngle; }
            set { _swirlAngle = value; }
        }
        
        /// <summary>
        /// Specify whether the reference diameter should be computed or user defined
        /// </summary>
        [Spec(Label = "Reference Diameter Option", Group = "Reference Values", Default = RefDiameterType.Automatic, Exposure = ExposureLevel.Normal)]
        public RefDiameterType RefDiameterOption
        {
            get 
            {
                return _refDiameterOption;
            }
            set
            {
                // A changed reference diameter or option sets the restart-removal flag, which is
                // consumed in WriteSolverDataFiles. Setting the same value leaves the flag as it
                // is.
                if (value != _refDiameterOption)
                {
                    _removeRestart = true;
                }
                _refDiameterOption = value;
            }
        }
        
        /// <summary>
        /// Specify the reference diameter
        /// </summary>
        [Spec(Label = "Reference Diameter", Group = "Reference Values", QuantityName = "Length", Min = "0.0 [m]",
            Max = "1000.0 [m]", Default = "0.1 [m]", Exposure = ExposureLevel.Normal)]
        public Quantity RefDiameter
        {
            get
            {
                return _refDiam;
            }
            set
            {
                if (value != _refDiam)
                {
                    _removeRestart = true;
                }
                _refDiam = value;
            }
        }

        /// <summary>
        /// Specify reference polytropic efficiency
        /// </summary>
        [Spec(Label = "Polytropic Efficiency", Group = "Reference Values", Min = 0.0f,
            Max = 100.0f, Default = 0.85f, Exposure = ExposureLevel.Normal)]
        public float PolytropicEfficiency
        {
            get { return _polyEff; }
            set { _polyEff = value; }
        }

        /// <summary>
        /// Specify whether to use ideal gas or liquid
        /// </summary>
        [Spec(Label = "Fluid Option", Group = "Fluid Properties", Default = FluidType.IdealGas, Exposure = ExposureLevel.Normal)]
        public FluidType FluidOption
        {
            get { return _fluidOpt; }
            set { _fluidOpt = value; }
        }

        /// <summary>
        /// Specify the gas Cp
        /// </summary>
        [Spec(Label = "Gas Specific Heat Cp", Group = "Fluid Properties", QuantityName = "Specific Heat Capacity",
            Min = "0.0 [J kg^-1 K^-1]", Default = "1004.0 [J kg^-1 K^-1]", Exposure = ExposureLevel.Normal)]
        public Quantity CpGas
        {
            get { return _cpGas; }
            set { _cpGas = value; }
        }

        /// <summary>
        /// Specify the gas gamma
        /// </summary>
        [Spec(Label = "Specific Heat Ratio", Group = "Fluid Properties", Min = 0.0f, Default = 1.4f, Exposure = ExposureLevel.Normal)]
        public float GammaGas
        {
            get { return _gammaGas; }
            set { _gammaGas = value; }
        }

        /// <summary>
        /// Specify the gas R
        /// </summary>
        [Spec(Label = "Specific Gas Constant", Group = "Fluid Properties", Access = SpecAccess.Modifiable, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Specific Heat Capacity", Default = "287.053 [J kg^-1 K^-1]", Min = "0.0 [J kg^-1 K^-1]")]
        public Quantity RGas
        {
            get { return _rGas; }
            set { _rGas = value; }
        }

        /// <summary>
        /// Specify the critical pressure
        /// </summary>
        [Spec(Label = "Critical pressure", Group = "Fluid Properties", Access = SpecAccess.Modifiable, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Pressure", Default = "3758000.0 [Pa]", Min = "0.0 [Pa]")]
        public Quantity CriticalPressure
        {
            get { return _criticalPressure; }
            set { _criticalPressure = value; }
        }

        /// <summary>
        /// Specify the critical temperature
        /// </summary>
        [Spec(Label = "Critical temperature", Group = "Fluid Properties", Access = SpecAccess.Modifiable, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Temperature", Default = "132.3 [K]", Min = "0.0 [K]")]
        public Quantity CriticalTemp
        {
            get { return _criticalTemp; }
            set { _criticalTemp = value; }
        }

        /// <summary>
        /// Specify the critical volume
        /// </summary>
        [Spec(Label = "Critical volume", Group = "Fluid Properties", Access = SpecAccess.Modifiable, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Specific Volume", Default = "0.002857 [m^3 kg^-1]", Min = "0.0 [m^3 kg^-1]")]
        public Quantity CriticalVol
        {
            get { return _criticalVol; }
            set { _criticalVol = value; }
        }

        /// <summary>
        /// Specify the Acentric factor
        /// </summary>
        [Spec(Label = "Acentric factor", Group = "Fluid Properties", Access = SpecAccess.Modifiable, Usage = SpecUsage.Input,
            IsPersistent = true, Default = 0.033f)]
        public float Acentric
        {
            get { return _acentric; }
            set { _acentric = value; }
        }

        /// <summary>
        /// Specify the Cp polynomial min temperature
        /// </summary>
        [Spec(Label = "Cp lower temperature limit (K)", Group = "Fluid Properties", Access = SpecAccess.Modifiable,
            Usage = SpecUsage.Input, IsPersistent = true, Default = 100.0f, Min = 0.0f)]
        public float CpMin
        {
            get { return _cpMin; }
            set { _cpMin = value; }
        }

        /// <summary>
        /// Specify the Cp polynomial max temperature
        /// </summary>
        [Spec(Label = "Cp upper temperature limit (K)", Group = "Fluid Properties", Access = SpecAccess.Modifiable,
            Usage = SpecUsage.Input, IsPersistent = true, Default = 1000.0f, Min = 0.0f)]
        public float CpMax
        {
            get { return _cpMax; }
            set { _cpMax = value; }
        }

        /// <summary>
        /// Specify the Cp polynomial coefficients
        /// </summary>
        [Spec(Label = "Cp polynomial coefficients", Group = "Fluid Properties", Access = SpecAccess.Modifiable,
            Usage = SpecUsage.Input, IsPersistent = true)]
        public List<double> CpCoeff
        {
            get { return _cpCoeff; }
            set { _cpCoeff = value; }
        }

        /// <summary>
        /// Specify the liquid density
        /// </summary>
        [Spec(Label = "Fluid Density", Group = "Fluid Properties", QuantityName = "Density", Min = "0.0 [kg m^-3]",
            Default = "1000.0 [kg m^-3]", Exposure = ExposureLevel.Normal)]
        public Quantity RhoFluid
        {
            get { return _rhoFluid; }
            set { _rhoFluid = value; }
        }

        /// <summary>
        /// Specify the liquid Cw
        /// </summary>
        [Spec(Label = "Fluid Specific Heat", Group = "Fluid Properties", QuantityName = "Specific Heat Capacity",
            Min = "0.0 [J kg^-1 K^-1]", Default = "4182.0 [J kg^-1 K^-1]", Exposure = ExposureLevel.Normal)]
        public Quantity CwFluid
        {
            get { return _cwFluid; }
            set { _cwFluid = value; }
        }

        /// <summary>
        /// Specify the reference dynamic viscosity
        /// </summary>
        [Spec(Label = "Dynamic Viscosity", Group = "Fluid Properties", QuantityName = "Dynamic Viscosity", Min = "0.0 [N s m^-2]",
            Default = "0.0 [N s m^-2]", Exposure = ExposureLevel.Normal)]
        public Quantity DynamicViscosity
        {
            get { return _refMue; }
            set { _refMue = value; }
        }

        /// <summary>
        /// Specify the initial Cm/U velocity
        /// </summary>
        [Spec(Label = "Initial Cm/U_ref", Group = "Initial Conditions", Min = 0.0f, Default = 0.3f, Exposure = ExposureLevel.Normal)]
        public float InitialCmUref
        {
            get
            {
                return _cmInit;
            }
            set
            {
                _cmInit = value;
            }
        }

        #endregion

        #region Fields for specs

        /// <summary>
        /// Custom real gas file
        /// </summary>
        private string _customRealGasFilename;
        /// <summary>
        /// Control template file
        /// </summary>
        private DataReference _controlTemplate;
        /// <summary>
        /// Aero template file
        /// </summary>
        private DataReference _aeroTemplate;
        /// <summary>
        /// Correlation template file
        /// </summary>
        private DataReference _correlationsTemplate;

        /// <summary>
        /// Through flow geometry file
        /// </summary>
        private string _geoFilename;
        /// <summary>
        /// Control file
        /// </summary>
        private string _controlFilename;
        /// <summary>
        /// Aero file
        /// </summary>
        private string _aeroFilename;
        /// <summary>
        /// Correlation file
        /// </summary>
        private string _correlationsFilename;
        /// <summary>
        /// Real gas properties file
        /// </summary>
        private string _realGasFilename;

        /// <summary>
        /// Specifies the type of the machine.
        /// </summary>
        private MachineType _machineType;
        /// <summary>
        /// User specified machine type, or unknown due to incompatible data from a connected
        /// upstream cell.
        /// </summary>
        private bool _unknownMachineType;

        /// <summary>
        /// Specifies the number of blade rows.
        /// </summary>
        private int _numBladeRows;
        private int _numSl;
        private int _maxIterations;

        private FlowType _flowOpt;

        private RealGas _realGasOption;
        /// <summary>
        /// Specifies the mass flow rate for this file.
        /// </summary>
        private Quantity _massFlow;
        /// <summary>
        /// Pressure ratio for this file.
        /// </summary>
        private float _pressureRatio;
        /// <summary>
        /// Static pressure increase for this file.
        /// </summary>
        private Quantity _pressureDifference;

        /// <summary>
        /// Specifies the inlet pressure.
        /// </summary>
        private Quantity _inletPt;
        /// <summary>
        /// Specifies the inlet temperature
        /// </summary>
        private Quantity _inletTt;
        /// <summary>
        /// The incoming  swirl angle.
        /// </summary>
        private Quantity _swirlAngle;

        /// <summary>
        /// Set when the reference diameter specs change. Used to determine if the
        /// custom restart file should be reset.
        /// </summary>
        private bool _removeRestart;

        /// <summary>
        /// Specifies whether the reference diameter should be computed or user defined
        /// </summary>
        private RefDiameterType _refDiameterOption;

        /// <summary>
        /// Specifies the reference diameter to be used to calculate some other input data.
        /// </summary>
        /// <remarks>
        /// This spec is only exposed if refdiatype is 'user'.
        /// </remarks>
        private Quantity _refDiam;

        /// <summary>
        /// Polytropic efficiency (only used for compressible flow through machines).
        /// </summary>
        /// <remarks>
        /// This spec is only exposed if machinetype is an axial compressor, centrifugal compressor,
        /// fan, axial turbine or radial turbine.
        /// </remarks>
        private float _polyEff;

        private FluidType _fluidOpt;
        private Quantity _cpGas;
        private float _gammaGas;

        /// <summary>
        /// Specified for information - read from real gas file
        /// </summary>
        private Quantity _rGas;
        /// <summary>
        /// Specified for information - read from real gas file
        /// </summary>
        private Quantity _criticalPressure;
        /// <summary>
        /// Specified for information - read from real gas file
        /// </summary>
        private Quantity _criticalTemp;
        /// <summary>
        /// Specified for information - read from real gas file
        /// </summary>
        private Quantity _criticalVol;
        /// <summary>
        /// Specified for information - read from real gas file
        /// </summary>
        private float _acentric;
        /// <summary>
        /// Specified for information - read from real gas file
        /// </summary>
        private float _cpMin;
        /// <summary>
        /// Specified for information - read from real gas file
        /// </summary>
        private float _cpMax;
        /// <summary>
        /// Specified for information - read from real gas file
        /// </summary>
        private List<double> _cpCoeff;

        private Quantity _rhoFluid;
        private Quantity _cwFluid;

        /// <summary>
        /// Reference dynamic viscosity.
        /// </summary>
        private Quantity _refMue;

        /// <summary>
        /// Initial streamline velocity, defined as Cm/U_ref.
        /// </summary>
        private float _cmInit;

        [Spec(OptionLabels = new string[] { "Mass Flow", "Pressure Ratio", "Pressure Difference" })]
        public enum FlowType
        {
            MassFlow,
            PressureRatio,
            PressureDifference
        }

        [Spec(OptionLabels = new string[] { "Ideal Gas", "Real Gas", "Liquid" })]
        public enum FluidType
        {
            IdealGas,
            RealGas,
            Liquid
        }

        [Spec(OptionLabels = new string[] { "Air", "Carbon Dioxide", "Hydrogen", "Methane", "Nitrogen", "Oxygen",
            "Parahydrogen", "Propylene", "R123", "R125", "R134a", "R141b", "R142b", "R245fa", "Water", "Custom" })]
        public enum RealGas
        {
            Air,
            CarbonDioxide,
            Hydrogen,
            Methane,
            Nitrogen,
            Oxygen,
            Parahydrogen,
            Propylene,
            R123,
            R125,
            R134a,
            R141b,
            R142b,
            R245fa,
            Water,
            Custom
        }

        [Spec(OptionLabels = new string[] { "Automatic", "User defined" })]
        public enum RefDiameterType
        {
            Automatic,
            User
        }

        [Spec(OptionLabels = new string[] { "Right-handed", "Left-handed" })]
        public enum RotationType
        {
            RightHanded,
            LeftHanded
        }

        private enum templateType
        {
            Control,
            Aero,
            Correlation
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initialize data for this Cell, construct spec objects and establish state persistence.
        /// </summary>
        /// <param name="name">Name for this container, used internally</param>
        /// <param name="container">Reference to the storage container where this object lives</param>
        public Setup(string name, DataObjectContainer container)
            : base(name, container)
        {
            // Initialize data needed for data transfer mechanism
            GeometryDataConnections = new Dictionary<DataReference, Guid>();
            ConditionsDataConnections = new Dictionary<DataReference, Guid>();

            // Set the default Cp polynomial coefficients which correspond to air.
            _cpCoeff = new List<double>();
            // Eight coefficients, matching the fixed eight written to the custom real gas file.
            _cpCoeff.Add(1161.482);
            _cpCoeff.Add(-2.368819);
            _cpCoeff.Add(0.01485511);
            _cpCoeff.Add(-5.034909E-05);
            _cpCoeff.Add(9.928569E-08);
            _cpCoeff.Add(-1.111097E-10);
            _cpCoeff.Add(6.540196E-14);
            _cpCoeff.Add(-1.573588E-17);

            // The machine type is known by default
            _unknownMachineType = false;

            // By default, the custom restart file is kept.
            _removeRestart = false;
        }
        #endregion

        /// <summary>
        /// This method must be called by the commands which handle the data changes.
        /// </summary>
        /// <param name="context">Query context from command object.</param>
        public void FindUpstreamConditions(IFullContext context)
        {
            Dictionary<DataReference, Guid> conditionsDataConnections;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                conditionsDataConnections = this.ConditionsDataConnections;
            }

            // the requestedConnections collection is references that have not yet been connected to,
            // the validConnections holds the connections that are current and don't need modification
            List<DataReference> requestedConnections = new List<DataReference>();
            List<DataReference> validConnections = new List<DataReference>();

            // At most one operating conditions source is allowed. More than one throws before any
            // connection changes are made.
            List<DataReference> allSourceReferences = GetSourceReferences("VistaTFPhysics", context);
            if (allSourceReferences.Count > 1)
            {
                UserReadableFailureException e = new UserReadableFailureException(
                    Message.Format("Vista TF Setup cell can depend on only one set of input operating conditions."));
                e.SetDataContainerReference(this.Container.ContainerReference);
                throw e;
            }
            foreach (DataReference sourceRef in allSourceReferences)
            {
                if (conditionsDataConnections.ContainsKey(sourceRef))
                {
                    validConnections.Add(sourceRef);
                }
                else
                {
                    requestedConnections.Add(sourceRef);
                }
            }

            // fetch the upstream dset object and acquire the guid connectionKey
            {
                // release all obsolete connections
                List<DataReference> tempList = new List<DataReference>();
                // Connections whose source no longer appears are released if the source container
                // still exists, and are removed from the map either way. Removal is deferred to
                // the list below so the dictionary is not modified while enumerated.
                foreach (KeyValuePair<DataReference, Guid> sourcePair in conditionsDataConnections)
                {
                    if (!validConnections.Contains(sourcePair.Key))
                    {
                        // release the data connection
                        if (context.Project.HasContainer(sourcePair.Key.Container))
                        {
                            ArgumentDictionary releaseArgs = new ArgumentDictionary();
                            releaseArgs.Add("Entity", sourcePair.Key);
                            releaseArgs.Add("ConnectionKey", sourcePair.Value);
                            context.InvokeMethodAndWait(sourcePair.Key, "ReleaseDataConnection", releaseArgs);
                        }

                        // remove the reference to the container from our data
                        tempList.Add(sourcePair.Key);
                    }
                }
                // Need to avoid modifying the collection while iterating over it.
                foreach (DataReference result in tempList)
                {
                    conditionsDataConnections.Remove(result);
                }

                // acquire all required connections
                foreach (DataReference sourceRef in requestedConnections)
                {
                    Output<Guid> newConnectionKey = new Output<Guid>();
                    ArgumentDictionary acquireArgs = new ArgumentDictionary();
                    acquireArgs.Add("DataType", "OperatingConditions");
                    acquireArgs.Add("ConnectionKey", newConnectionKey);
                    // invoke the acquire method of the cell that we want to talk to
                    context.InvokeMethodAndWait(sourceRef, "AcquireDataConnection", acquireArgs);

                    // save our connectionKey and the Reference to remember who we are connected to
                    conditionsDataConnections.Add(sourceRef, newConnectionKey.Get());
                }
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    // The map was edited in place outside the write lock. Assigning it back under
                    // the lock marks the property as written.
                    ConditionsDataConnections = conditionsDataConnections;
                }
            }
        }

        /// <summary>
        /// This method must be called by the commands which handle the data changes.
        /// </summary>
        /// <remarks>
        /// This method handles 'dangling' connections to source cells (and ensures they are released), and
        /// concerned parts of the geometry, and grid data.
        /// </remarks>
        /// <param name="context">Query context from command object.</param>
        public void FindUpstreamGeometry(IFullContext context)
        {
            Dictionary<DataReference, Guid> geometryDataConnections;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                geometryDataConnections = this.GeometryDataConnections;
            }

            // the requestedGeomConns collection is references that have not yet been connected to,
            // the validGeomConns holds the connections that are current and don't need modification
            List<DataReference> requestedGeometryTypeConnections = new List<DataReference>();
            List<DataReference> validGeometryTypeConnections = new List<DataReference>();

            // Two types of GeometryTypeConnection are permitted

            List<DataReference> allGeomSourceRefs = GetSourceReferences("Geometry", context);
            // Sources of both Geometry and VistaGeometry type count toward the single-geometry
            // limit.
            allGeomSourceRefs.AddRange(GetSourceReferences("VistaGeometry", context));
            if (allGeomSourceRefs.Count > 1)
            {
                UserReadableFailureException e = new UserReadableFailureException(
                   Message.Format("Vista TF Setup cell can depend on only one geometry cell."));
                e.SetDataContainerReference(this.Container.ContainerReference);
                throw e;
            }
            foreach (DataReference sourceRef in allGeomSourceRefs)
            {
                if (geometryDataConnections.ContainsKey(sourceRef))
                {
                    validGeometryTypeConnections.Add(sourceRef);
                }
                else
                {
                    requestedGeometryTypeConnections.Add(sourceRef);
                }
            }

            // fetch the upstream dset object and acquire the guid connectionKey
            {
                // release all obsolete connections
                List<DataReference> tempList = new List<DataReference>();
                foreach (KeyValuePair<DataReference, Guid> sourcePair in geometryDataConnections)
                {
                    if (!validGeometryTypeConnections.Contains(sourcePair.Key))
                    {
                        // release the data connection
                        if (context.Project.HasContainer(sourcePair.Key.Container))
                        {
                            ArgumentDictionary releaseArgs = new ArgumentDictionary();
                            releaseArgs.Add("Entity", sourcePair.Key);
                            releaseArgs.Add("ConnectionKey", sourcePair.Value);
                            context.InvokeMethodAndWait(sourcePair.Key, "ReleaseDataConnection", releaseArgs);
                        }

                        // remove the reference to the container from our data
                        tempList.Add(sourcePair.Key);
                    }
                }
                // Need to avoid modifying the collection while iterating over it.
                foreach (DataReference result in tempList)
                {
                    geometryDataConnections.Remove(result);
                }

                // acquire all required connections
                foreach (DataReference sourceRef in requestedGeometryTypeConnections)
                {
                    Output<Guid> newConnectionKey = new Output<Guid>();
                    ArgumentDictionary acquireArgs = new ArgumentDictionary();
                    acquireArgs.Add("DataType", "ThroughflowGeometry");
                    acquireArgs.Add("ConnectionKey", newConnectionKey);
                    // invoke the acquire method of the geometry cell that we want to talk to
                    context.InvokeMethodAndWait(sourceRef, "AcquireDataConnection", acquireArgs);

                    // An empty key means the source cell cannot supply throughflow geometry. The
                    // connection is not recorded.
                    if (newConnectionKey.Get() == Guid.Empty)
                    {
                        throw new UserReadableFailureException(
                            Message.Format("The upstream cell does not provide the correct blade geometry data."));
                    }

                    // save our connectionKey and the Reference to remember who we are connected to
                    geometryDataConnections.Add(sourceRef, newConnectionKey.Get());
                }
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    GeometryDataConnections = geometryDataConnections;
                }
            }
        }

        /// <summary>
        /// Query the geometry and operating conditions cells for their data.
        /// </summary>
        /// <param name="context"></param>
        public void UpdateSourceData(IFullContext context)
        {
            Dictionary<DataReference, Guid> geometryDataConnections;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                geometryDataConnections = this.GeometryDataConnections;
            }

            ComponentState myState = GetCellState(context);
            // With no geometry connection and the cell awaiting refresh, the cell is marked
            // refreshed, and the conditions are read only if a conditions connection exists.
            if ((geometryDataConnections.Count == 0) && (myState.State == State.ToBeRefreshed))
            {
                bool noConditions;
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.Container.SignalRefreshed();
                    noConditions = (this.ConditionsDataConnections.Count == 0);
                }
                if (noConditions)
                {
                    return;
                }
            }

            // iterate over the geometry connections, fetch data
            // we should really only have one geometry provider per setup cell.
            foreach (KeyValuePair<DataReference, Guid> sourcePair in geometryDataConnections)
            {
                Output<DataReference> retrievedData = new Output<DataReference>();
                ArgumentDictionary retrieveArgs = new ArgumentDictionary();
                retrieveArgs.Add("ConnectionKey", sourcePair.Value);
                retrieveArgs.Add("Data", retrievedData);
                context.InvokeMethodAndWait(sourcePair.Key, "RetrieveData", retrieveArgs);
                DataReference geometryDataReference = retrievedData.Get();

                // Get the transfer data
                List<Dictionary<string, string>> transferData = null;
                if (geometryDataReference != null)
                {
                    using (context.ContainerWriteLock(geometryDataReference.Container))
                    {
                        transferData = (List<Dictionary<string, string>>)context.Project.GetProperty(geometryDataReference, "TransferData");
                    }
                }

                if (transferData == null)
                {
                    UserReadableFailureException e = new UserReadableFailureException(
                        Message.Format("The transfer data is not available.  " +
                        "Please make sure the Vista TF Export feature is specified correctly."));
                    e.SetDataContainerReference(this.Container.ContainerReference);
                    throw e;
                }

                if (transferData.Count > 0)
                {
                    Dictionary<string, string> transferDict = ListOperations.First(transferData);

                    // The type and blade-row count are overwritten only when an upstream container
                    // is modified. GeoData is refreshed on every call.
                    bool updatedRequired = (GetModifiedUpstreamContainersQuery.InvokeAndWait(context, this.Container.ContainerReference, null).Count > 0);
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        // Any status other than "OK" clears GeoData, so a failed upstream cannot
                        // leave stale geometry to be written.
                        if (transferDict["Status"] == "OK")
                        {
                            GeoData = transferDict["GeoData"];
                        }
                        else
                        {
                            GeoData = null;
                        }
                        if (updatedRequired)
                        {
                            // An unrecognised upstream type keeps the current machine type and
                            // only raises UnknownMachineType. A recognised type goes through the
                            // MachineTypeOption setter, which can change FluidOption.
                            MachineType foundType = GetMachineType(transferDict["MachineType"]);
                            if (foundType != MachineType.Unknown)
                            {
                                MachineTypeOption = foundType;
                                UnknownMachineType = false;
                            }
                            else
                            {
                                this.UnknownMachineType = true;
                            }

                            // int.Parse throws on a missing or non-integer NumBladeRows entry in
                            // the transfer dictionary.
                            NumBladeRows = int.Parse(transferDict["NumBladeRows"]);

                            context.Project.SignalModified(this.Container.ContainerReference);
                        }
                    }

                    // The FAIL check comes after GeoData is cleared and the state is saved, so the
                    // cleared geometry persists even though an exception is raised.
                    if (transferDict["Status"] == "FAIL")
                    {
                        UserReadableFailureException e = new UserReadableFailureException(
                            Message.Format("The through flow geometry data is invalid."));
                        e.SetDataContainerReference(this.Container.ContainerReference);
                        throw e;
                    }

                    if (updatedRequired)
                    {
                        using (context.ContainerWriteLock(this.Container.ContainerReference))
                        {
                            this.Container.SignalRefreshed();
                        }
                    }
                }

                // Only the first connection is read.
                break;
            }

            // Grab the connections data
            geometryDataConnections = new Dictionary<DataReference, Guid>();
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                // From here the variable holds the conditions connections, although it keeps the
                // geometry name.
                geometryDataConnections = this.ConditionsDataConnections;
            }

            myState = GetCellState(context);
            if ((geometryDataConnections.Count == 0) && (myState.State == State.ToBeRefreshed))
            {
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.Container.SignalRefreshed();
                }
                return;
            }

            // With upstream updating switched off, the operating conditions are left as the user
            // set them and no refresh is signalled from this block.
            if (ConditionsFromUpstream)
            {
                // iterate over the operating conditions connections, fetch data
                // we should really only have one operating conditions provider per setup cell.
                foreach (KeyValuePair<DataReference, Guid> sourcePair in geometryDataConnections)
                {
                    Output<DataReference> retrievedData = new Output<DataReference>();
                    ArgumentDictionary retrieveArgs = new ArgumentDictionary();
                    retrieveArgs.Add("ConnectionKey", sourcePair.Value);
                    retrieveArgs.Add("Data", retrievedData);
                    context.InvokeMethodAndWait(sourcePair.Key, "RetrieveData", retrieveArgs);
                    DataReference conditionsDataReference = retrievedData.Get();

                    // Get the transfer data
                    Dictionary<string, List<string>> transferData = null;
                    if (conditionsDataReference != null)
                    {
                        using (context.ContainerWriteLock(conditionsDataReference.Container))
                        {
                            transferData = (Dictionary<string, List<string>>)context.Project.GetProperty(conditionsDataReference, "TransferData");
                        }
                    }

                    if (transferData == null)
                    {
                        UserReadableFailureException e = new UserReadableFailureException(
                            Message.Format("The transfer data is not available. Error reading the " +
                            "transferred operating conditions"));
                        e.SetDataContainerReference(this.Container.ContainerReference);
                        throw e;
                    }

                    if (transferData.Count > 0)
                    {
                        // Workout which parameterized entity properties are defined
                        DataReferenceSet unionParamRefs = GetParametersForContainerQuery.InvokeAndWait(context, Container.ContainerReference);
                        // Properties driven by a parameter are collected so that transferred
                        // values never overwrite them. The same property name listed twice makes
                        // Dictionary.Add throw.
                        Dictionary<string, bool> excludedProperties = new Dictionary<string, bool>();
                        foreach (DataReference paramRef in unionParamRefs)
                        {
                            ReadOnlyDictionary<DataReference, List<string>> clients = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, paramRef, Container.ContainerReference);
                            foreach (KeyValuePair<DataReference, List<string>> client in clients)
                            {
                                foreach (string property in client.Value)
                                {
                                    excludedProperties.Add(property, true);
                                }
                            }
                        }

                        using (context.ContainerWriteLock(this.Container.ContainerReference))
                        {
                            if (!excludedProperties.ContainsKey("RotationalDirection"))
                            {
                                // Rotation direction, flow option and fluid option are reset to
                                // fixed defaults rather than taken from the transfer data, unless
                                // they are parameterized. Pumps and hydraulic turbines keep their
                                // fluid option.
                                RotationalDirection = RotationType.RightHanded;
                            }
                            if (!excludedProperties.ContainsKey("RotationalSpeed"))
                            {
                                // Each transferred entry is a two-element list of value and unit.
                                // double.Parse uses the current culture, so a value written with a
                                // different decimal separator parses differently.
                                RotationalSpeed = new Quantity(double.Parse(transferData["RotationalSpeed"][0]), transferData["RotationalSpeed"][1]);
                            }
                            if (!excludedProperties.ContainsKey("FlowOption"))
                            {
                                FlowOption = FlowType.MassFlow;
                            }
                            if (!excludedProperties.ContainsKey("FluidOption") &&
                                MachineTypeOption != MachineType.Pump &&
                                MachineTypeOption != MachineType.HydraulicTurbine)
                            {
                                FluidOption = FluidType.IdealGas;
                            }
                            if (!excludedProperties.ContainsKey("MassFlow"))
                            {
                                MassFlow = new Quantity(double.Parse(transferData["MassFlow"][0]), transferData["MassFlow"][1]);
                            }
                            if (!excludedProperties.ContainsKey("InletPt"))
                            {
                                InletPt = new Quantity(double.Parse(transferData["InletPt"][0]), transferData["InletPt"][1]);
                            }
                            if (!excludedProperties.ContainsKey("InletTt"))
                            {
                                InletTt = new Quantity(double.Parse(transferData["InletTt"][0]), transferData["InletTt"][1]);
                            }
                            if (!excludedProperties.ContainsKey("InletSwirlAngle"))
                            {
                                InletSwirlAngle = new Quantity(double.Parse(transferData["InletSwirlAngle"][0]), transferData["InletSwirlAngle"][1]);
                            }
                            if (!excludedProperties.ContainsKey("CpGas"))
                            {
                                CpGas = new Quantity(double.Parse(transferData["CpGas"][0]), transferData["CpGas"][1]);
                            }
                            if (!excludedProperties.ContainsKey("GammaGas"))
                            {
                                GammaGas = float.Parse(transferData["GammaGas"][0]);
                            }
                            if (!excludedProperties.ContainsKey("RefDiameter"))
                            {
                                RefDiameter = new Quantity(double.Parse(transferData["RefDiameter"][0]), transferData["RefDiameter"][1]);
                            }

                            context.Project.SignalModified(this.Container.ContainerReference);
                            this.Container.SignalRefreshed();
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Perform Setup Cell specific delete actions
        /// </summary>
        /// <param name="context">Query context from command object</param>
        internal override void PrepareForDeletion(IFullContext context)
        {
            // This command will sever any connections we have as an upstream cell
            ReleaseUpstreamConnections(context);

            // Remove file association
            if (ImportFilename != null)
            {
                UnregisterFileCommand.InvokeAsync(context, ImportFilename,
                    DeleteIfNotUsed.RequireUnused, false);
            }

            // The file unregistration and upstream release happen before the base deletion. The
            // parameter cleanup after it needs only this object's data reference.
            base.PrepareForDeletion(context);

            // Remove parameterization
            DataReference dataRef = GetDataReference();
            ICollection<string> propertyNames;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                propertyNames = context.Project.GetProperties(dataRef).Keys;
            }
            foreach (string propertyName in propertyNames)
            {
                if (IsEntityPropertyParameterizedQuery.InvokeAndWait(context, dataRef, propertyName))
                {
                    DataReferenceSet parameterRefs = GetParametersForEntityPropertyQuery.InvokeAndWait(context, dataRef, propertyName);
                    foreach (DataReference parameterRef in parameterRefs)
                    {
                        // Each parameter is disassociated before it is deleted, for every
                        // parameterized property of this cell.
                        DisassociateParameterCommand.InvokeAndWait(context, parameterRef, dataRef, propertyName);
                        DeleteParameterCommand.InvokeAndWait(context, parameterRef);
                    }
                }
            }
        }

        /// <summary>
        /// Remove the data connections to the source cell container.
        /// </summary>
        /// <param name="context">Query context from command frame</param>
        private void ReleaseUpstreamConnections(IFullContext context)
        {
            Dictionary<DataReference, Guid> geometryDataConnections;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                geometryDataConnections = this.GeometryDataConnections;
            }

            foreach (KeyValuePair<DataReference, Guid> sourcePair in geometryDataConnections)
            {
                if (context.Project.HasContainer(sourcePair.Key.Container))
                {
                    ArgumentDictionary releaseArgs = new ArgumentDictionary();
                    releaseArgs.Add("Entity", sourcePair.Key);
                    releaseArgs.Add("ConnectionKey", sourcePair.Value);

                    // release the data connection
                    context.InvokeMethodAndWait(sourcePair.Key, "ReleaseDataConnection", releaseArgs);
                }
            }

            // Remove connection data
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                // The maps are cleared even for sources whose containers are gone, so no stale
                // keys survive.
                this.GeometryDataConnections.Clear();
            }

            Dictionary<DataReference, Guid> conditionsDataConnections;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                conditionsDataConnections = this.ConditionsDataConnections;
            }

            foreach (KeyValuePair<DataReference, Guid> sourcePair in conditionsDataConnections)
            {
                if (context.Project.HasContainer(sourcePair.Key.Container))
                {
                    ArgumentDictionary releaseArgs = new ArgumentDictionary();
                    releaseArgs.Add("Entity", sourcePair.Key);
                    releaseArgs.Add("ConnectionKey", sourcePair.Value);

                    // release the data connection
                    context.InvokeMethodAndWait(sourcePair.Key, "ReleaseDataConnection", releaseArgs);
                }
            }

            // Remove connection data
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                this.ConditionsDataConnections.Clear();
            }
        }

        /// <summary>
        /// Acquire a data connection between the setup cell and a solver cell.
        /// </summary>
        /// <param name="context">Query context from command frame</param>
        /// <returns>GUID connection key</returns>
        internal Guid AcquireDataConnection(IFullContext context)
        {
            // produce a guid connection key, track who makes connections in the downstreamDataConnections collection
            Guid connectionKey = Guid.NewGuid();
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                DownstreamConnectionKeys.Add(connectionKey);
            }
            return connectionKey;
        }

        /// <summary>
        /// Release a data connection between the setup cell and a solver cell.
        /// </summary>
        /// <param name="context">Query context from command frame</param>
        /// <param name="connectionKey">GUID of the connection to be removed.</param>
        internal void ReleaseDataConnection(IFullContext context, Guid connectionKey)
        {
            // remove the specified connection key
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                if (DownstreamConnectionKeys.Contains(connectionKey))
                {
                    DownstreamConnectionKeys.Remove(connectionKey);
                }
                else
                {
                    throw new ApplicationException("Data Transfer: Attempt to release connection key failed, key not found: " + connectionKey);
                }
            }
        }

        /// <summary>
        /// Provide a reference to the data which will be read by a downstream cell.
        /// </summary>
        /// <param name="context">Query context from command frame</param>
        /// <param name="connectionKey">GUID of the connection for reading the data</param>
        /// <returns>A DataReference to this setup object which the cell is to read.</returns>
        internal DataReference RetrieveSetupData(IFullContext context, Guid connectionKey)
        {
            // check to see if our connectionKey is in the list
            Boolean dataIsRetrieved = false;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                if (DownstreamConnectionKeys.Contains(connectionKey))
                {
                    dataIsRetrieved = true;
                }
                else
                {
                    throw new ApplicationException("Data Transfer: Attempt to retrieve data failed, key not found: " + connectionKey);
                }
            }

            // if the connection key was in our list, return a reference to this object
            if (dataIsRetrieved)
            {
                // A successful retrieve returns a reference to this whole object. The downstream
                // cell reads the file name properties from it.
                return GetDataReference();
            }

            return null;
        }

        /// <summary>
        /// Get GUI machine type from the file type
        /// </summary>
        /// <param name="name">Type of machine read from the geometry</param>
        /// <returns>VistaTF machine type enumeration</returns>
        public MachineType GetMachineType(string name)
        {
            switch (name)
            {
                case "Axial Compressor":
                    {
                        return MachineType.AxialCompressor;
                    }
                case "Centrifugal Compressor":
                    {
                        return MachineType.CentrifugalCompressor;
                    }
                case "Pump":
                    {
                        return MachineType.Pump;
                    }
                case "Hydraulic Turbine":
                    {
                        return MachineType.HydraulicTurbine;
                    }
                case "Fan":
                    {
                        return MachineType.Fan;
                    }
                case "Axial Turbine":
                    {
                        return MachineType.AxialTurbine;
                    }
                case "Radial Turbine":
                    {
                        return MachineType.RadialTurbine;
                    }
                case "Other":
                    {
                        return MachineType.Other;
                    }
                default:
                    {
                        // Only these exact, case-sensitive names map to types. Anything else
                        // becomes Unknown.
                        return MachineType.Unknown;
                    }
            }
        }

        /// <summary>
        /// Get machine type string from the GUI name.
        /// </summary>
        /// <param name="type">VistaTF machine types</param>
        /// <returns>Name string</returns>
        public static string GetMachineTypeString(MachineType type)
        {
            switch (type)
            {
                case MachineType.AxialCompressor:
                    {
                        return "Axial Compressor";
                    }
                case MachineType.CentrifugalCompressor:
                    {
                        return "Centrifugal Compressor";
                    }
                case MachineType.Pump:
                    {
                        return "Pump";
                    }
                case MachineType.HydraulicTurbine:
                    {
                        return "Hydraulic Turbine";
                    }
                case MachineType.Fan:
                    {
                        return "Fan";
                    }
                case MachineType.AxialTurbine:
                    {
                        return "Axial Turbine";
                    }
                case MachineType.RadialTurbine:
                    {
                        return "Radial Turbine";
                    }
                case MachineType.Other:
                    {
                        return "Other";
                    }
                default:
                    {
                        return "Unknown";
                    }
            }
        }

        /// <summary>
        /// Get real gas string from the gas name
        /// </summary>
        /// <param name="gas">Real gas types</param>
        /// <returns>Name string</returns>
        public string GetRealGasString(RealGas gas)
        {
            switch (gas)
            {
                case RealGas.Air:
                    {
                        return "Air";
                    }
                case RealGas.CarbonDioxide:
                    {
                        return "CarbonDioxide";
                    }
                case RealGas.Hydrogen:
                    {
                        return "Hydrogen";
                    }
                case RealGas.Methane:
                    {
                        return "Methane";
                    }
                case RealGas.Nitrogen:
                    {
                        return "Nitrogen";
                    }
                case RealGas.Oxygen:
                    {
                        return "Oxygen";
                    }
                case RealGas.Parahydrogen:
                    {
                        return "Parahydrogen";
                    }
                case RealGas.Propylene:
                    {
                        return "Propylene";
                    }
                case RealGas.R123:
                    {
                        return "R123";
                    }
                case RealGas.R125:
                    {
                        return "R125";
                    }
                case RealGas.R134a:
                    {
                        return "R134a";
                    }
                case RealGas.R141b:
                    {
                        return "R141b";
                    }
                case RealGas.R142b:
                    {
                        return "R142b";
                    }
                case RealGas.R245fa:
                    {
                        return "R245fa";
                    }
                case RealGas.Water:
                    {
                        return "Water";
                    }
                case RealGas.Custom:
                    {
                        return "Custom";
                    }
                default:
                    {
                        // An unlisted value falls back to the Air property file name.
                        return "Air";
                    }
            }
        }

        /// <summary>
        /// Write solver data files needed by downstream cells in the chain
        /// </summary>
        /// <param name="context">Context from command object</param>
        internal void WriteSolverDataFiles(IFullContext context)
        {
            // make backups of all data files, note: will not backup and remove the file if it is
            // already a backup
            BackupFiles(context);

            // Get the through flow geometry
            DataReference geomRef = null;
            DataReference file = null;
            string tfFile = null;
            string importLocation = null;
            string systemID = GetSystemID(context);
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                // With more than one geometry connection, the last one enumerated wins.
                // FindUpstreamGeometry allows at most one.
                foreach (KeyValuePair<DataReference, Guid> sourcePair in this.GeometryDataConnections)
                {
                    geomRef = sourcePair.Key;
                }
            }
            // A connected geometry cell takes precedence over an imported file. The import is
            // consulted only when no geometry connection exists.
            if (geomRef != null)
            {
                // get the retrieved data
                using (context.ContainerReadLock(this.Container.ContainerReference))
                {
                    tfFile = GeoData;
                }
                if (tfFile == null)
                {
                    UserReadableFailureException ioe = new UserReadableFailureException(
                        Message.Format("Missing through flow geometry in geometry provider."));
                    ioe.SetDataContainerReference(this.Container.ContainerReference);
                    throw ioe;
                }
            }
            else
            {
                // Using the imported geometry file
                using (context.ContainerReadLock(this.Container.ContainerReference))
                { file = ImportFilename; }
                if (file != null)
                {
                    using (context.ContainerReadLock(file.Container))
                    {
                        importLocation = context.Project.GetProperty(file, "Location") as string;
                    }
                }
                else
                {
                    UserReadableFailureException ioe = new UserReadableFailureException(
                        Message.Format("No through flow geometry filename specified."));
                    ioe.SetDataContainerReference(this.Container.ContainerReference);
                    throw ioe;
                }
            }

            // GEO file
            string geoPath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, "VTF");
            char pathSep = Path.DirectorySeparatorChar;

            // The real gas file is needed in the solver working directory, so copy it here with a
            // fixed name
            string realGasPath;
            // A custom gas is written into the solver directory as Custom.rgp, because the custom
            // data lives only in this object's specs. Built-in gases come from the installed real
            // gas directory by name.
            if (RealGasOption == RealGas.Custom)
            {
                realGasPath = geoPath + pathSep + "Custom.rgp";
                WriteCustomRGPFile(realGasPath);
            }
            else
            {
                realGasPath = DataModelAddin.RealGasPath + pathSep + GetRealGasString(RealGasOption) + ".rgp";
            }

            // Set file names and write references to them into the properties part of this Cell's object
            string geoFilename, controlFilename, aeroFilename, correlationFilename, realgasFilename;
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                // A stored file name is reused so the outputs keep their names across runs. Only
                // an empty name gets a new one derived from the system ID with the given
                // extension, and that new name is persisted.
                if (string.IsNullOrEmpty(this.GeoFilename))
                {
                    geoFilename = FileNameUtils.UserFileNameFromItem(geoPath, systemID, ".geo", true);
                    FileInfo fileInfo = new FileInfo(geoFilename);
                    this.GeoFilename = fileInfo.Name;
                }
                else
                {
                    geoFilename = FileNameUtils.UserFileNameFromItem(geoPath, GeoFilename, "", false);
                }

                if (string.IsNullOrEmpty(this.ControlFilename))
                {
                    controlFilename = FileNameUtils.UserFileNameFromItem(geoPath, systemID, ".con", true);
                    FileInfo fileInfo = new FileInfo(controlFilename);
                    this.ControlFilename = fileInfo.Name;
                }
                else
                {
                    controlFilename = FileNameUtils.UserFileNameFromItem(geoPath, ControlFilename, "", false);
                }

                if (string.IsNullOrEmpty(this.AeroFilename))
                {
                    aeroFilename = FileNameUtils.UserFileNameFromItem(geoPath, systemID, ".aer", true);
                    FileInfo fileInfo = new FileInfo(aeroFilename);
                    this.AeroFilename = fileInfo.Name;
                }
                else
                {
                    aeroFilename = FileNameUtils.UserFileNameFromItem(geoPath, AeroFilename, "", false);
                }

                if (string.IsNullOrEmpty(this.CorrelationsFilename))
                {
                    correlationFilename = FileNameUtils.UserFileNameFromItem(geoPath, systemID, ".cor", true);
                    FileInfo fileInfo = new FileInfo(correlationFilename);
                    this.CorrelationsFilename = fileInfo.Name;
                }
                else
                {
                    correlationFilename = FileNameUtils.UserFileNameFromItem(geoPath, CorrelationsFilename, "", false);
                }

                if (string.IsNullOrEmpty(this.RealGasFilename))
                {
                    realgasFilename = FileNameUtils.UserFileNameFromItem(geoPath, systemID, ".rgp", true);
                    FileInfo fileInfo = new FileInfo(realgasFilename);
                    this.RealGasFilename = fileInfo.Name;
                }
                else
                {
                    realgasFilename = FileNameUtils.UserFileNameFromItem(geoPath, RealGasFilename, "", false);
                }
            }

            // Set some default values to avoid warnings in the writer
            int numStreamlines = 0;
            int maxIterations = 1000;
            int domainSplits = 0;
            int streamsplitPerm = 0;
            int type = 0;
            int density = 0;
            int wallBC = 0;
            float cmInit = 0.0f;
            float underRelaxL = 1.0f;

            double omega = 0.0;
            double massFlow = 0.0;
            double refDiameter = 0.0;
            double pressureRatio = 0.0;
            double refMue = 0.0;
            double cpLift = 0.0;
            double gamma = 0.0;
            double refRho = 0.0;
            double refCwLift = 0.0;
            double inletPt = 0.0;
            double inletTt = 0.0;
            double swirlAngle = 0.0;
            double meridionalVelocity = 0.0;
            // The 1.0E-4f literal is a float widened to double, so the written value is not
            // exactly 0.0001.
            double blockageVelocity = 1.0E-4f;
            double pressureDifference = 0.0;

            // Get solver specific settings
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                numStreamlines = this._numSl;
                maxIterations = this._maxIterations;

                omega = RotationalSpeed.GetConvertedValue("rev min^-1");
                massFlow = MassFlow.GetConvertedValue("kg s^-1");

                // streamsplitPerm is 1, 5 or 7 by flow option. Its sign is then flipped for
                // left-handed rotation. For example, pressure ratio with left-handed rotation
                // gives -5.
                switch (FlowOption)
                {
                    case FlowType.MassFlow:
                        {
                            streamsplitPerm = 1;
                            break;
                        }
                    case FlowType.PressureRatio:
                        {
                            streamsplitPerm = 5;
                            pressureRatio = PressureRatio;
                            break;
                        }
                    case FlowType.PressureDifference:
                        {
                            streamsplitPerm = 7;
                            pressureDifference = PressureDifference.GetConvertedValue("Pa");
                            break;
                        }
                }
                if (RotationalDirection == RotationType.LeftHanded)
                {
                    streamsplitPerm *= -1;
                }

                switch (FluidOption)
                {
                    case FluidType.IdealGas:
                        {
                            type = 0;
                            cpLift = CpGas.GetConvertedValue("J kg^-1 K^-1");
                            gamma = GammaGas;
                            refMue = DynamicViscosity.GetConvertedValue("N s m^-2");
                            break;
                        }
                    case FluidType.Liquid:
                        {
                            type = 1;
                            refCwLift = CwFluid.GetConvertedValue("J kg^-1 K^-1");
                            refRho = RhoFluid.GetConvertedValue("kg m^-3");
                            refMue = DynamicViscosity.GetConvertedValue("N s m^-2");
                            break;
                        }
                    case FluidType.RealGas:
                        {
                            type = 2;
                            refMue = DynamicViscosity.GetConvertedValue("N s m^-2");
                            break;
                        }
                }

                inletPt = InletPt.GetConvertedValue("Pa");
                inletTt = InletTt.GetConvertedValue("K");
                swirlAngle = InletSwirlAngle.GetConvertedValue("degree");
                cmInit = this.InitialCmUref;
                meridionalVelocity = PolytropicEfficiency;
            }

            // Copy the geometry file somewhere local
            if (geomRef != null)
            {
                // Upstream geometry text is written with WriteLine, so the file gains a trailing
                // newline. An imported file is instead copied byte for byte, overwriting any
                // existing file.
                using (StreamWriter geoStream = new StreamWriter(geoFilename))
                {
                    geoStream.WriteLine(tfFile);
                    geoStream.Flush();
                    geoStream.Close();
                }
            }
            else if (importLocation != null)
            {
                File.Copy(importLocation, geoFilename, true);
            }
            {
                if (RefDiameterOption == RefDiameterType.User)
                {
                    refDiameter = RefDiameter.GetConvertedValue("m");
                }
                else
                {
                    // The automatic diameter is read from geoFilename, so the geometry file must
                    // be written before this call.
                    Quantity automaticRefDiam = CalcRefDiameter(geoFilename);
                    refDiameter = automaticRefDiam.GetConvertedValue("m");
                }
                // For real gas the property file is copied into the working directory under
                // realgasFilename. For a custom gas, realGasPath already lies in geoPath, and the
                // comparison skips the copy only when the two path strings are equal.
                if (FluidOption == FluidType.RealGas && realGasPath != realgasFilename)
                {
                    File.Copy(realGasPath, realgasFilename, true);
                    // Normal attributes clear any read-only flag inherited from the installed
                    // source, so a later overwrite of this copy does not fail.
                    File.SetAttributes(realgasFilename, FileAttributes.Normal);
                }

                // determine the template files
                DataReference controlTemp = null;
                DataReference aeroTemp = null;
                DataReference corrTemp = null;

                using (context.ContainerReadLock(this.Container.ContainerReference))
                {
                    controlTemp = this.ControlTemplate;
                    aeroTemp = this.AeroTemplate;
                    corrTemp = this.CorrelationsTemplate;
                }

                // Default templates are found by the machine type name with the extension
                // replaced. For example, "Centrifugal Compressor" with .cont yields
                // TemplatePath/Centrifugal Compressor.cont.
                string templatePath = DataModelAddin.TemplatePath + Path.DirectorySeparatorChar +
                    GetMachineTypeString(this.MachineTypeOption);

                string templateFile;
                if (controlTemp != null)
                {
                    using (context.ContainerReadLock(controlTemp.Container))
                    {
                        templateFile = context.Project.GetProperty(controlTemp, "Location") as string;
                    }
                }
                else
                {
                    templateFile = Path.ChangeExtension(templatePath, ".cont");
                }
                string setupFileHandle = ReadTemplate(templateFile, templateType.Control);

                using (StreamWriter controlFileStream = new StreamWriter(controlFilename))
                {
                    // The template text is the format pattern. Placeholder {0} is the geometry file
                    // name without its directory, and {1} to {9} follow the argument order here.
                    // Reordering the arguments changes which value lands in which template slot.
                    controlFileStream.Write(setupFileHandle,
                        Path.GetFileName(geoFilename),
                        numStreamlines.ToString(CultureInfo.InvariantCulture),
                        maxIterations.ToString(CultureInfo.InvariantCulture),
                        domainSplits.ToString(CultureInfo.InvariantCulture),
                        streamsplitPerm.ToString(CultureInfo.InvariantCulture),
                        type.ToString(CultureInfo.InvariantCulture),
                        density.ToString(CultureInfo.InvariantCulture),
                        wallBC.ToString(CultureInfo.InvariantCulture),
                        cmInit.ToString(CultureInfo.InvariantCulture),
                        underRelaxL.ToString(CultureInfo.InvariantCulture));
                    controlFileStream.Flush();
                    controlFileStream.Close();
                }

                string aeroFile;
                if (aeroTemp != null)
                {
                    using (context.ContainerReadLock(aeroTemp.Container))
                    {
                        aeroFile = context.Project.GetProperty(aeroTemp, "Location") as string;
                    }
                }
                else
                {
                    aeroFile = Path.ChangeExtension(templatePath, ".aert");
                }
                string aeroFileHandle = ReadTemplate(aeroFile, templateType.Aero);

                string tmpString = "";
                switch (FlowOption)
                {
                    case FlowType.MassFlow:
                        {
                            // Mass flow drive writes an empty string into the flow-option slot.
                            // Pressure ratio and pressure difference write their own value there.
                            tmpString = "";
                            break;
                        }

                    case FlowType.PressureRatio:
                        {
                            tmpString = pressureRatio.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    case FlowType.PressureDifference:
                        {
                            tmpString = pressureDifference.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                }

                string tmpString1 = "";
                string tmpString2 = "";
                switch (FluidOption)
                {
                    case FluidType.IdealGas:
                        {
                            tmpString1 = cpLift.ToString(CultureInfo.InvariantCulture);
                            tmpString2 = gamma.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    case FluidType.Liquid:
                        {
                            tmpString1 = refCwLift.ToString(CultureInfo.InvariantCulture);
                            tmpString2 = refRho.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    // Real gas writes cpLift and gamma as the ideal gas case does. For real gas
                    // they keep their initial 0.0, because only viscosity was read for that
                    // option.
                    case FluidType.RealGas:
                        {
                            tmpString1 = cpLift.ToString(CultureInfo.InvariantCulture);
                            tmpString2 = gamma.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                }

                using (StreamWriter aeroFileStream = new StreamWriter(aeroFilename))
                {
                    // Aero template slots in order: speed in rev/min, mass flow in kg/s, reference
                    // diameter in m, the flow-option value, viscosity, the two fluid values, inlet Pt
                    // in Pa, inlet Tt in K, swirl in degrees, and blockage.
                    aeroFileStream.Write(aeroFileHandle,
                        omega.ToString(CultureInfo.InvariantCulture),
                        massFlow.ToString(CultureInfo.InvariantCulture),
                        refDiameter.ToString(CultureInfo.InvariantCulture),
                        tmpString,
                        refMue.ToString(CultureInfo.InvariantCulture),
                        tmpString1,
                        tmpString2,
                        inletPt.ToString(CultureInfo.InvariantCulture),
                        inletTt.ToString(CultureInfo.InvariantCulture),
                        swirlAngle.ToString(CultureInfo.InvariantCulture),
                        blockageVelocity.ToString(CultureInfo.InvariantCulture));
                    aeroFileStream.Flush();
                    aeroFileStream.Close();
                }

                string corFile;
                if (corrTemp != null)
                {
                    using (context.ContainerReadLock(corrTemp.Container))
                    {
                        corFile = context.Project.GetProperty(corrTemp, "Location") as string;
                    }
                }
                else
                {
                    corFile = Path.ChangeExtension(templatePath, ".cort");
                }
                string corFileHandle = ReadTemplate(corFile, templateType.Correlation);

                using (StreamWriter correlationsFileStream = new StreamWriter(correlationFilename))
                {
                    // The correlation template's single slot {0} receives meridionalVelocity, which is
                    // filled from PolytropicEfficiency above.
                    correlationsFileStream.Write(corFileHandle, meridionalVelocity.ToString(CultureInfo.InvariantCulture));
                    correlationsFileStream.Flush();
                    correlationsFileStream.Close();
                }

                // Restart data on every downstream connection is removed once after a reference
                // diameter change. The flag is cleared even when there are no downstream keys.
                if (_removeRestart)
                {
                    foreach (Guid connKey in this.DownstreamConnectionKeys)
                    {
                        RemoveRestartCommand.InvokeAndWait(context, connKey);
                    }
                }
                _removeRestart = false;
            }
        }

        /// <summary>
        /// Calculate a reference diameter based on inlet dimensions.
        /// </summary>
        /// <param name="geoFilename">Name of the file where the geometry could be found.</param>
        /// <returns>Quantity containing reference diameter including the units.</returns>
        private Quantity CalcRefDiameter(string geoFilename)
        {
            // Variables used in the reading procedure
            List<string> splitNumbers = new List<string>();
            int nqos;
            double scale;
            List<double> hubList = new List<double>();
            List<double> shroudList = new List<double>();
            int componentType;
            bool rotatingRowFound = false;
            bool finished = false;

            // The file is opened read-only. Both streams are closed in the finally block, also
            // when a parse failure throws.
            FileStream file = new FileStream(geoFilename, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(file);
            try
            {
            // Parsing uses en-US so that a decimal point in the file is read the same way on
            // machines with a comma decimal separator.
            IFormatProvider provider = new CultureInfo("en-US"); // use to ignore local culture
            reader.BaseStream.Seek(0, SeekOrigin.Begin);

            // Loop over the file, reading the general geometry data
            while (true)
            {
                // This scans forward to the line containing n_qo. The next line holds the QO count
                // and the scale factor.
                if (reader.ReadLine().Contains("n_qo"))
                {
                    break;
                }
            }

            // Read the number of QOs and the scale factor to metres we need to convert to the
            // dimensions to metres
            splitNumbers.Clear();
            // Split(null) splits on any whitespace. The length filter discards the empty entries
            // produced by runs of spaces, so "  12   0.001" yields exactly two fields.
            foreach (string record in reader.ReadLine().Split(null))
            {
                if (record.Length > 0)
                {
                    splitNumbers.Add(record);
                }
            }
            if (splitNumbers.Count != 2)
            {
                // Not enough entries to be able to read the general geometry info
                throw new UserReadableFailureException(Message.Format(
                    "Reference Diameter Calculation: Wrong number of entries when reading " +
                    "the number of QOs and scale.\nFound " + Convert.ToString(splitNumbers.Count) +
                    " but was expecting 2.\n\nPlease check the geometry file."));
            }

            if (!int.TryParse(splitNumbers[0],
                             NumberStyles.Integer,
                             provider,
                             out nqos))
            {
                throw new UserReadableFailureException(Message.Format(
                    "Reference Diameter Calculation: Can't read the number of QOs.\n\n" +
                    "Please check the geometry file."));
            }

            if (!double.TryParse(splitNumbers[1],
                                 NumberStyles.Float,
                                 provider,
                                 out scale))
            {
                throw new UserReadableFailureException(Message.Format(
                    "Reference Diameter Calculation: Can't read the scale factor.\n\n" +
                    "Please check the geometry file."));
            }

            // Loop over the file, reading until we get to geometry definitions for close to
            // axisymmetric blades
            while (true)
            {
                // This skips ahead to the header line containing r_hub. The annulus rows are read
                // from the line after it. ReadLine returns null at end of file, so a file without
                // this header throws here rather than ending the loop.
                if (reader.ReadLine().Contains("r_hub"))
                {
                    break;
                }
            }

            int loopCount = 0;

            // Loop over the blade rows, reading the geometry from the file
            while (!finished)
            {
                splitNumbers.Clear();
                foreach (string record in reader.ReadLine().Split(null))
                {
                    if (record.Length > 0)
                    {
                        splitNumbers.Add(record);
                    }
                }
                // Each annulus row must split into exactly 10 whitespace-separated fields. Empty
                // strings produced by repeated separators were already dropped above.
                if (splitNumbers.Count != 10)
                {
                    // Not enough entries to be able to read the blade definition
                    throw new UserReadableFailureException(Message.Format(
                        "Reference Diameter Calculation: Wrong number of entries when reading " +
                        "the annulus definition.\nFound " + Convert.ToString(splitNumbers.Count) +
                        " but was expecting 10.\n\nPlease check the geometry file."));
                }

                if (!int.TryParse(splitNumbers[7],
                                 NumberStyles.Integer,
                                 provider,
                                 out componentType))
                {
                    throw new UserReadableFailureException(Message.Format(
                        "Reference Diameter Calculation: Can't read the component type.\n\n" +
                        "Please check the geometry file."));
                }

                // Only rows whose eighth column (index 7) is 3 contribute hub (index 1) and shroud
                // (index 2) radii. Every row must still have exactly 10 fields, or reading fails.
                if (componentType == 3) // row is axisymmetric BD problem
                {
                    if (!rotatingRowFound)
                    {
                        rotatingRowFound = true;
                    }

                    double hubValue;
                    double shroudValue;
                    if (!double.TryParse(splitNumbers[1],
                                         NumberStyles.Float,
                                         provider,
                                         out hubValue))
                    {
                        throw new UserReadableFailureException(Message.Format(
                            "Reference Diameter Calculation: Can't read the hub radius.\n\n" +
                            "Please check the geometry file."));
                    }
                    hubList.Add(hubValue);

                    if (!double.TryParse(splitNumbers[2],
                                         NumberStyles.Float,
                                         provider,
                                         out shroudValue))
                    {
                        throw new UserReadableFailureException(Message.Format(
                            "Reference Diameter Calculation: Can't read the shroud radius.\n\n" +
                            "Please check the geometry file."));
                    }
                    shroudList.Add(shroudValue);
                }

                // Check for finishing when we are have a non-zero component type and we have 
                // rotors in the machine
                if ((componentType == 1) && !finished)
                {
                    if (rotatingRowFound)
                    {
                        finished = true;
                    }
                }

                loopCount += 1;
                // This stops the scan once nqos rows have been read without reaching a type 1 row
                // after a type 3 row. For example, with nqos = 5 the fifth row without the stop
                // condition raises the error. A row that sets finished does not raise it, even
                // if it is the nqos-th row.
                if ((loopCount == nqos) && !finished)
                {
                    throw new UserReadableFailureException(Message.Format(
                        "Reference Diameter Calculation: Can't find a rotating blade row.\n\n" +
                        "Please check the geometry file."));
                }
            }

            }
            finally
            {
                reader.Close();
                file.Close();
            }

            // Calculate the reference diameter from the hub and shroud geometry
            double refDiam = new double();
            // num is the count of rows with component type 3 read before the loop stopped. The
            // loop exits normally only after such a row, because finished is set only when
            // rotatingRowFound is true, so num is at least 1 here.
            int num = hubList.Count;
            switch (_machineType)
            {
                case MachineType.CentrifugalCompressor:
                case MachineType.Pump:
                    {
                        // Centrifugal compressors and pumps take the last collected axisymmetric
                        // station, hub plus shroud radius. For example, a hub of 0.02 and a shroud
                        // of 0.05 in file units give 0.07. The unit is attached afterwards from
                        // the scale factor.
                        refDiam = hubList[num - 1] + shroudList[num - 1];
                        break;
                    }
                case MachineType.RadialTurbine:
                case MachineType.HydraulicTurbine:
                    {
                        // Radial and hydraulic turbines take the first collected station instead
                        // of the last. The collection order follows the file order, so swapping
                        // index 0 and num - 1 changes which end of the machine sets the diameter.
                        refDiam = hubList[0] + shroudList[0];
                        break;
                    }
                case MachineType.AxialCompressor:
                case MachineType.Fan:
                case MachineType.AxialTurbine:
                case MachineType.Unknown:
                    {
                        // Axial machines and Unknown use twice the hub radius of the last
                        // collected station. For example, a hub of 0.04 gives 0.08. A setter maps
                        // Other to Unknown, so geometry reported as Other also lands here.
                        refDiam = 2 * hubList[num - 1];
                        break;
                    }
                default:
                    {
                        throw new UserReadableFailureException(Message.Format(
                            "Reference Diameter Calculation: Invalid machine type specified in " +
                            "the Vista TF Setup."));
                    }
            }

            // Return a quantity containing the calculated reference diameter including the units
            {
                // The keys are conversion factors to metres and the values are the unit strings
                // Quantity accepts. The diameter is returned in the file's own unit, not converted
                // to metres.
                Dictionary<double, string> units = new Dictionary<double, string>()
                {
                    { 1000.0, "km" },                   // kilometre
                    { 1.0, "m" },                       // metre
                    { 0.01, "cm" },                     // centimetre
                    { 0.001, "mm" },                    // millimetre
                    { 1.0E-6, "um" },                   // micrometer
                    { 1.609347E3, "mile" },             // mile
                    { 0.0254, "in" },                   // inch
                    { 0.3048, "ft" }                    // foot
                };
                string result;
                // The scale factor from the geometry file must match one of these keys exactly as
                // a double. A value such as 0.0010000001 fails the lookup and raises the
                // unknown-units error rather than being rounded.
                if (!units.TryGetValue(scale, out result))
                {
                    throw new UserReadableFailureException(Message.Format(
                        "Reference Diameter Calculation: Unknown units type in the geometry file."));
                }
                return new Quantity(refDiam, result);
            }
        }

        /// <summary>
        /// Read a template file, and correct for any differences between versions.
        /// </summary>
        /// <remarks>
        /// Template file is unchangeable and is the most recent file; it should not be altered
        /// by the user</remarks>
        /// <param name="filename">Name of the template file</param>
        /// <param name="tt">Enumeration of the template file type</param>
        /// <returns>A string of the template file contents</returns>
        private string ReadTemplate(string filename, templateType tt)
        {
            StreamReader templateReader = new StreamReader(filename);
            try
            {

            string version = templateReader.ReadLine();
            float fileVersion;
            // A first line starting with "version" (case-insensitive) carries the number directly
            // after those seven characters. For example, "version 4.0" parses as 4.0 under en-US.
            if (version.StartsWith("version", true, new CultureInfo("en-US")))
            {
                fileVersion = float.Parse(version.Substring(7), new CultureInfo("en-US"));
            }
            else
            {
                // Files before version 3 don't have a version number
                fileVersion = 3.0f;
                // Without a version header, the reader is reopened so the first line is treated as
                // content rather than consumed.
                templateReader.Close();
                templateReader = new StreamReader(filename);
            }

            StreamReader data;
            switch (tt)
            {
                case templateType.Control:
                    {
                        data = UpdateControlTemplate(templateReader, fileVersion);
                        break;
                    }
                case templateType.Aero:
                    {
                        data = UpdateAeroTemplate(templateReader, fileVersion);
                        break;
                    }
                case templateType.Correlation:
                    {
                        data = UpdateCorrTemplate(templateReader, fileVersion);
                        break;
                    }
                default:
                    {
                        // All templates are generated from the enum type, so this shouldn't happen
                        throw new ApplicationException(
                            Message.Format("Unknown template file type specified"));
                    }
            }

            // The returned text is used as a String.Format pattern by the callers, so braces in a
            // template must be placeholders or escaped.
            string results = data.ReadToEnd();
            data.Close();
            // When an update built a new reader, data and templateReader are different streams, so
            // both are closed.
            templateReader.Close();
            return results;
            }
            finally
            {
                templateReader.Close();
            }
        }

        /// <summary>
        /// Update a control template file demoting past version 4
        /// </summary>
        /// <param name="sr">Stream to the template file contents</param>
        /// <param name="fileVersion">Version number</param>
        /// <returns>Stream of the updated template</returns>
        private StreamReader UpdateControlTemplate(StreamReader sr, float fileVersion)
        {
            // points file not defined before version 4.0
            if (fileVersion < 4.0f)
            {
                // Read to point part
                string controlData = sr.ReadLine() + "\n";
                controlData += sr.ReadLine() + "\n";
                controlData += sr.ReadLine() + "\n";
                controlData += sr.ReadLine() + "\n";
                controlData += sr.ReadLine() + "\n";
                controlData += sr.ReadLine() + "\n";

                // For templates older than 4.0, the seventh line gets the n_points, n_speeds and
                // n_reserve headers appended, and the eighth line gets the values 1, 1 and 0.
                // Lines 1 to 6 are copied unchanged.
                controlData += sr.ReadLine() + "     n_points     n_speeds     n_reserve\n";
                controlData += sr.ReadLine() + "          1            1            0\n";

                controlData += sr.ReadToEnd();

                // Turn the string into a stream for the update routine to read
                Stream controlStream = new MemoryStream(System.Text.Encoding.Default.GetBytes(controlData));

                // Recursively call the update routine
                return UpdateControlTemplate(new StreamReader(controlStream), 4.0f);
            }
            return sr;
        }

        /// <summary>
        /// Update an aerodynamic template file demoting past the first version
        /// </summary>
        /// <param name="sr">Stream to the template file contents</param>
        /// <param name="fileVersion">Version number</param>
        /// <returns>Stream of the updated template</returns>
        private StreamReader UpdateAeroTemplate(StreamReader sr, float fileVersion)
        {
            // There is nothing to update here - this function is here just to illustrate how
            // template file updating could be dealt with.
            return sr;
        }

        /// <summary>
        /// Update a correlations template file demoting past the first version
        /// </summary>
        /// <param name="sr">Stream to the template file contents</param>
        /// <param name="fileVersion">Version number</param>
        /// <returns>Stream of the updated template</returns>
        private StreamReader UpdateCorrTemplate(StreamReader sr, float fileVersion)
        {
            // There is nothing to update here - this function is here just to illustrate how
            // template file updating could be dealt with.
            return sr;
        }

        /// <summary>
        /// Write the custom real gas file with the current data.
        /// </summary>
        /// <param name="filename">Output file name</param>
        private void WriteCustomRGPFile(string filename)
        {
            // Local variables
            double molarMass;
            double gasConstant = _rGas.GetConvertedValue("J kg^-1 K^-1");
            // Molar mass is the constant 8315 divided by the specific gas constant. For example,
            // 8315 / 287.053 is about 28.97 kg/kmol.
            molarMass = 8315.0 / gasConstant;

            double criticalPressure = _criticalPressure.GetConvertedValue("Pa");
            double criticalTemperature = _criticalTemp.GetConvertedValue("K");
            double criticalVolume = _criticalVol.GetConvertedValue("m^3 kg^-1");

            // FileMode.Create truncates an existing file at this path, so rewriting Custom.rgp
            // replaces its previous contents.
            FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write);
            StreamWriter writer = new StreamWriter(file);
            try
            {
            IFormatProvider provider = new CultureInfo("en-US"); // use to ignore local culture
            writer.BaseStream.Seek(0, SeekOrigin.Begin);

            // Write the header
            writer.WriteLine("Lines 1: 3 lines of characters identifying the run (max 72 characters/line)");
            writer.WriteLine("Custom real gas data");
            writer.WriteLine("Written by VistaCCD");
            // The timestamp line uses the current culture's date format. Only the numeric fields
            // below are formatted with en-US.
            writer.WriteLine(DateTime.Now);
            writer.WriteLine();

            // Write the gas name
            writer.WriteLine("Lines 2: Name of gas (72 characters)");
            writer.WriteLine("gas_name");
            writer.WriteLine("Custom");
            writer.WriteLine();

            // Write the molecular mass
            writer.WriteLine("Lines 3:  Molecular mass and/or Gas constant");
            writer.WriteLine("MW (kg/kmol)   Gas_R (J/kg/K)");
            writer.WriteLine(string.Format(provider, "{0:0.000}", molarMass) + "\t\t" + string.Format(provider, "{0:0.000}", gasConstant));
            writer.WriteLine();

            // Write the critical point data
            writer.WriteLine("Lines 4:  Critical point parameters and acentric factor");
            writer.WriteLine("Pc  (Pa)    Tc (K)    Vc (m3/kg)     gas_omega (-)");
            writer.WriteLine(
                string.Format(provider, "{0:0.0}", criticalPressure) + "\t" +
                string.Format(provider, "{0:0.0}", criticalTemperature) + "\t" +
                string.Format(provider, "{0:0.000000}", criticalVolume) + "\t" +
                string.Format(provider, "{0:0.000}", _acentric));
            writer.WriteLine();

            // Write the Cp polynomial temperature range
            writer.WriteLine("Lines 5:  Temperature limits of piecewise specific heat curves");
            writer.WriteLine("T_min (K)   T_max(K)  order_T_poly (max 8)");
            // The polynomial order is written as the literal 8, matching the eight coefficients
            // written below.
            writer.WriteLine(string.Format(provider, "{0:0.0}", _cpMin) + "\t\t" + string.Format(provider, "{0:0.0}", _cpMax) + "\t\t8");
            writer.WriteLine();

            // Write the Cp polynomial coefficients
            writer.WriteLine("Lines 6: Coefficients of cp_polynomial for temperature range (T_min<T<T_max)");
            writer.WriteLine("A1              A2              A3             A4               A5               A6               A7               A8");
            // Exactly eight coefficients are written, indexes 0 to 7. A CpCoeff list with fewer
            // than eight entries throws ArgumentOutOfRangeException here.
            writer.WriteLine(
                string.Format(provider, "{0:e6}", _cpCoeff[0]) + "\t" +
                string.Format(provider, "{0:e6}", _cpCoeff[1]) + "\t" +
                string.Format(provider, "{0:e6}", _cpCoeff[2]) + "\t" +
                string.Format(provider, "{0:e6}", _cpCoeff[3]) + "\t" +
                string.Format(provider, "{0:e6}", _cpCoeff[4]) + "\t" +
                string.Format(provider, "{0:e6}", _cpCoeff[5]) + "\t" +
                string.Format(provider, "{0:e6}", _cpCoeff[6]) + "\t" +
                string.Format(provider, "{0:e6}", _cpCoeff[7]));
            writer.WriteLine();
            writer.Flush();
            }
            finally
            {
                file.Close();
            }
        }
        #region Data Transfer Overrides and Methods

        /// <summary>
        /// Copies the internal information of this to the passed in dataObject.
        /// </summary>
        /// <param name="context">Full context object</param>
        /// <param name="source">Source object</param>
        /// <param name="upstreamContainerMap">Map of upstream containers</param>
        /// <param name="systemID">System ID if this is a new container</param>
        public override void CopyInternals(IFullContext context,
            ICustomDuplicate source, Dictionary<DataContainerReference,
            DataContainerReference> upstreamContainerMap, string systemID)
        {
            // Files get reset but not renamed.  They are renamed when the solver is started.
            ControlFilename = "";
            AeroFilename = "";
            CorrelationsFilename = "";

            if (ImportFilename != null)
            {
                // Register the source file again, then associate it with this container and set it
                // as reference.
                string location;
                using (context.ContainerReadLock(ImportFilename.Container))
                {
                    location = context.Project.GetProperty(ImportFilename, "Location") as string;
                }
                // The imported geometry is registered again from its location and associated with
                // this container, so the copy does not share the source's file reference.
                ImportFilename = RegisterFileCommand.InvokeAndWait(context, location, null, null);
                AssociateFileWithContainerCommand.InvokeAsync(context, ImportFilename,
                    this.Container.ContainerReference);
            }
            base.CopyInternals(context, source, upstreamContainerMap, systemID);
        }

        /// <summary>
        /// A list of file properties which are referencing files which should be copied
        /// with the copy-paste of this Cell.
        /// </summary>
        public override IEnumerable<string> DuplicateFileProperties
        {
            get
            {
                return new string[] { "ControlTemplate", "AeroTemplate", "CorrelationsTemplate" };
            }
        }

        /// <summary>
        /// Removes the solver files written by this cell
        /// </summary>
        /// <param name="context">Full context object</param>
        public override void RemoveOutputs(IFullContext context)
        {
            string systemID = GetSystemID(context);
            string setupPath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, "VTF");

            // The real gas file is not removed here, only the four solver input files.
            RemoveOutputFile(setupPath, GeoFilename);
            RemoveOutputFile(setupPath, AeroFilename);
            RemoveOutputFile(setupPath, CorrelationsFilename);
            RemoveOutputFile(setupPath, ControlFilename);

            State = State.NotSolved;

            base.RemoveOutputs(context);
        }

        /// <summary>
        /// Removes a specific output file
        /// </summary>
        /// <param name="dirname">Directory name</param>
        /// <param name="filename">File name</param>
        private void RemoveOutputFile(string dirname, string filename)
        {
            if (!string.IsNullOrEmpty(filename))
            {
                FileInfo fileinfo = new FileInfo(FileNameUtils.UserFileNameFromItem(dirname, filename, "", false));
                if (fileinfo.Exists)
                {
                    fileinfo.Delete();
                }
            }
        }

        /// <summary>
        /// The partner method for 'Reset All Files' context menu item
        /// </summary>
        /// <param name="context">Query context from command object</param>
        public override void ResetData(IFullContext context)
        {
            // Remember to do this first (while the source data is valid), then to reset the persisted data
            DataReference importRef = null;
            DataReference correlationRef = null;
            DataReference aeroRef = null;
            DataReference controlRef = null;
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                importRef = this.ImportFilename;
                this.ImportFilename = null;
                correlationRef = this.CorrelationsTemplate;
                this.CorrelationsTemplate = null;
                aeroRef = this.AeroTemplate;
                this.AeroTemplate = null;
                controlRef = this.ControlTemplate;
                this.ControlTemplate = null;
            }

            {
                if (correlationRef != null)
                {
                    UnregisterFileCommand.InvokeAsync(context, correlationRef,
                        DeleteIfNotUsed.Yes, true);
                }
                if (aeroRef != null)
                {
                    UnregisterFileCommand.InvokeAsync(context, aeroRef,
                        DeleteIfNotUsed.Yes, true);
                }
                if (controlRef != null)
                {
                    UnregisterFileCommand.InvokeAsync(context, controlRef,
                        DeleteIfNotUsed.Yes, true);
                }
                if (importRef != null)
                {
                    UnregisterFileCommand.InvokeAsync(context, importRef,
                        DeleteIfNotUsed.RequireUnused, false);
                }
            }

            // reset the properties
            base.ResetData(context);
        }
        #endregion

        #region Cut/Copy/Paste Overrides
        /// <summary>
        /// Copy useful data from the old state to the retained data so it may be copied appropriately.
        /// </summary>
        /// <param name="context">Query context from the command frame</param>
        /// <param name="src">Source object</param>
        public override void CopyRetainedData(IFullContext context, SourceDataObject src)
        {
            // Preserve the connectionkeys as they aren't actually copied and pasted, so connections wouldn't
            // restore on undo
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                // The downstream keys are taken over from the source, so downstream cells keep
                // valid keys after undo. Upstream connections are then re-established, and that
                // must happen after the base copy.
                this.DownstreamConnectionKeys = ((Setup)src).DownstreamConnectionKeys;
            }

            base.CopyRetainedData(context, src);

            // Re-connect to the upstream geometry cell
            FindUpstreamGeometry(context);

            // Re-connect to the upstream operating conditions cell
            FindUpstreamConditions(context);
        }
        #endregion

        public override string HelpIDPrefix
        {
            get { return "VistaTF_Setup"; }
        }

        public override String GetAddinDirectory()
        {
            return "VTF";
        }
    }
}
