// Stand-in of the centrifugal compressor tool's design entity (the object the host hands the compressor
// designer's form as both its data and its IWorkbenchOperations): the inputs the form writes and
// UpdateBladeDesign, which builds the gas properties (from the materials database or the user's values),
// runs the meanline design on the inputs and keeps its results as the entity's properties.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.CCDCore;
using Melmedex.TurboSystem.CCDInterface;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.Host
{
    public class CCDBladeDesign : WorkbenchOperations, IVistaCCDBladeDesign
    {
        public CCDBladeDesign(Project project, string name) : base(project, name) { }

        /// <summary>The materials database, shipped beside the common tools.</summary>
        public string MaterialsFile { get; set; } = Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(gasProps).Assembly.CodeBase).LocalPath), "materials.xml");

        public bool SIunits { get; set; } = true;
        public double PressureRatio { get; set; } = 2.5;
        public Quantity MassFlow { get; set; } = new Quantity(1, "kg s^-1");
        public Quantity Omega { get; set; } = new Quantity(40000, "rev min^-1");
        public Quantity StagTemp { get; set; } = new Quantity(288.15, "K");
        public Quantity StagPressure { get; set; } = new Quantity(101325, "Pa");
        public VistaCCDOptionTypes.PreswirlType PreswirlOption { get; set; }
        public double VwRatioUser { get; set; }
        public double MerVelGrad { get; set; } = 1.0;
        public double RelVelRatio { get; set; } = 1.6;
        public Quantity IncShrUser { get; set; } = new Quantity(2, "degree");
        public VistaCCDOptionTypes.EtaType EfficiencyOption { get; set; } = VistaCCDOptionTypes.EtaType.Correlation;
        public VistaCCDOptionTypes.EtaCorrelType CorrelationOption { get; set; }
        public bool ReCorrectOpt { get; set; }
        public bool TipCorrectOpt { get; set; }
        public double EtaIsenUser { get; set; } = 0.8;
        public VistaCCDOptionTypes.EtaUserType UserEfficiencyOption { get; set; }
        public double EtaPolyUser { get; set; } = 0.82;
        public VistaCCDOptionTypes.EtaImpType ImpellerEfficiencyOption { get; set; }
        public double EtaIsenImpUser { get; set; } = 0.9;
        public VistaCCDOptionTypes.PIFType PIFOption { get; set; }
        public double PIFUser { get; set; } = 1.05;
        public VistaCCDOptionTypes.IncidenceType IncidenceOption { get; set; }
        public double ChokeUser { get; set; } = 0.1;
        public Quantity Alpha3 { get; set; } = new Quantity(0, "degree");
        public VistaCCDOptionTypes.DiffuserType Diffuser { get; set; } = VistaCCDOptionTypes.DiffuserType.Vaneless;
        public VistaCommonTypes.ImpellerType Impeller { get; set; }
        public GasPropsTypes.GasModelType GasModelOption { get; set; }
        public Quantity RUser { get; set; } = new Quantity(287.1, "J kg^-1 K^-1");
        public double GammaUser { get; set; } = 1.4;
        public GasPropsTypes.ViscosityType ViscosityOption { get; set; }
        public Quantity NuUser { get; set; } = new Quantity(1.5e-5, "m^2 s^-1");
        public Quantity MuUser { get; set; } = new Quantity(1.8e-5, "Pa s");
        public Quantity CriticalPressure { get; set; } = new Quantity(3786000, "Pa");
        public Quantity CriticalTemp { get; set; } = new Quantity(132.5, "K");
        public Quantity CriticalVol { get; set; } = new Quantity(0.00305, "kg^-1 m^3");
        public double Acentric { get; set; } = 0.035;
        public double Cp_Amin { get; set; } = 100;
        public double Cp_Amax { get; set; } = 1000;
        public double Cp_A0 { get; set; } = 1005;
        public double Cp_A1 { get; set; }
        public double Cp_A2 { get; set; }
        public double Cp_A3 { get; set; }
        public double Cp_A4 { get; set; }
        public double Cp_A5 { get; set; }
        public double Cp_A6 { get; set; }
        public double Cp_A7 { get; set; }
        public double Cp_Bmax { get; set; } = 2000;
        public double Cp_B0 { get; set; } = 1005;
        public double Cp_B1 { get; set; }
        public double Cp_B2 { get; set; }
        public double Cp_B3 { get; set; }
        public double Cp_B4 { get; set; }
        public double Cp_B5 { get; set; }
        public double Cp_B6 { get; set; }
        public double Cp_B7 { get; set; }
        public GasPropsTypes.MaterialPropsType MaterialPropsOption { get; set; }
        public GasPropsTypes.MaterialNamesList MaterialNameSelection { get; set; }
        public Quantity D3Hub { get; set; } = new Quantity(30, "mm");
        public VistaCCDOptionTypes.StackingType StackingOption { get; set; }
        public int Stacking { get; set; }
        public Quantity BetaBlade3HubUser { get; set; } = new Quantity(-30, "degree");
        public Quantity ThkHub { get; set; } = new Quantity(2, "mm");
        public VistaCCDOptionTypes.ShroudDiameterType ShroudDiameterOption { get; set; } = VistaCCDOptionTypes.ShroudDiameterType.Optimum;
        public Quantity D3ShrUser { get; set; } = new Quantity(100, "mm");
        public Quantity BetaBlade3ShrUser { get; set; } = new Quantity(-60, "degree");
        public Quantity ThkShr { get; set; } = new Quantity(1, "mm");
        public double ShrLELoc { get; set; }
        public bool NormalToHubLE { get; set; }
        public Quantity LEInclinationUser { get; set; } = new Quantity(0, "degree");
        public int NMain { get; set; } = 9;
        public int NSplit { get; set; } = 9;
        public Quantity BetaBlade5 { get; set; } = new Quantity(-30, "degree");
        public VistaCommonTypes.ClearanceType ClearanceOption { get; set; }
        public double ClearRatioUser { get; set; } = 0.03;
        public Quantity ClearUser { get; set; } = new Quantity(0.3, "mm");
        public VistaCommonTypes.RoughnessType SurfaceFinish { get; set; }
        public VistaCommonTypes.ImpellerLengthType ImpellerLengthOption { get; set; }
        public double ImpellerLength { get; set; } = 30;
        public Quantity RakeAngle { get; set; } = new Quantity(0, "degree");

        public Quantity RGas { get; private set; } = new Quantity(0, "J kg^-1 K^-1");
        public Quantity Nu { get; private set; } = new Quantity(0, "m^2 s^-1");
        public Quantity VrmsLE { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity ThroatAreaLE { get; private set; } = new Quantity(0, "m^2");
        public Quantity H0LE { get; private set; } = new Quantity(0, "J kg^-1");
        public Quantity SLE { get; private set; } = new Quantity(0, "J kg^-1 K^-1");
        public Quantity DLEhub { get; private set; } = new Quantity(0, "m");
        public Quantity VwLEhub { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity VmLEhub { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity DLErms { get; private set; } = new Quantity(0, "m");
        public Quantity VwLErms { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity VmLErms { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity DLEshr { get; private set; } = new Quantity(0, "m");
        public Quantity VwLEshr { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity VmLEshr { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity D5 { get; private set; } = new Quantity(0, "m");
        public Quantity B5 { get; private set; } = new Quantity(0, "m");
        public Quantity P05rms { get; private set; } = new Quantity(0, "Pa");
        public Quantity P5rms { get; private set; } = new Quantity(0, "Pa");
        public Quantity T05rms { get; private set; } = new Quantity(0, "K");
        public Quantity H05 { get; private set; } = new Quantity(0, "J kg^-1");
        public Quantity S5 { get; private set; } = new Quantity(0, "J kg^-1 K^-1");
        public Quantity U5 { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity V5rms { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity W5rms { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity Power { get; private set; } = new Quantity(0, "W");
        public float EtaIsen { get; private set; }

        /// <summary>The gas properties of the entity: a fluid of the materials database, or the user's values.</summary>
        internal gasProps GasProperties()
        {
            List<object> properties;
            if (MaterialPropsOption == GasPropsTypes.MaterialPropsType.Database)
                properties = gasProps.ReadMaterials(MaterialsFile).Values.ElementAt((int)MaterialNameSelection);
            else
                properties = new List<object> { (float)RUser.GetConvertedValue("J kg^-1 K^-1"), (float)GammaUser, ViscosityOption,
                    (float)NuUser.GetConvertedValue("m^2 s^-1"), (float)MuUser.GetConvertedValue("Pa s"),
                    (float)CriticalPressure.GetConvertedValue("Pa"), (float)CriticalTemp.GetConvertedValue("K"),
                    (float)CriticalVol.GetConvertedValue("kg^-1 m^3"), (float)Acentric,
                    (float)Cp_Amin, (float)Cp_Amax, 8, new List<double> { Cp_A0, Cp_A1, Cp_A2, Cp_A3, Cp_A4, Cp_A5, Cp_A6, Cp_A7 }, Powers(),
                    (float)Cp_Amax, (float)Cp_Bmax, 8, new List<double> { Cp_B0, Cp_B1, Cp_B2, Cp_B3, Cp_B4, Cp_B5, Cp_B6, Cp_B7 }, Powers() };
            return new gasProps((int)GasModelOption, properties);
        }

        private static List<double> Powers() { return new List<double> { 0, 1, 2, 3, 4, 5, 6, 7 }; }

        /// <summary>Runs the meanline design on the entity's inputs (SI, speed in rpm, angles in degrees) and keeps the results.</summary>
        public override void UpdateBladeDesign(IFullContext context, DataContainerReference dcref)
        {
            gasProps props = GasProperties();
            // Efficiency deductions for a vaned diffuser and for a shrouded impeller's recirculation.
            float diffloss = Diffuser == VistaCCDOptionTypes.DiffuserType.Vaned ? 0.01f : 0f;
            float shrloss = Impeller == VistaCommonTypes.ImpellerType.Shrouded ? 0.01f : 0f;
            aerodynamics aero = new aerodynamics((float)PressureRatio, (float)MassFlow.GetConvertedValue("kg s^-1"), (float)Omega.GetConvertedValue("rev min^-1"),
                (float)StagTemp.GetConvertedValue("K"), (float)StagPressure.GetConvertedValue("Pa"), (int)PreswirlOption, (float)VwRatioUser,
                (float)MerVelGrad, (float)RelVelRatio, (float)IncShrUser.GetConvertedValue("degree"),
                EfficiencyOption == VistaCCDOptionTypes.EtaType.Correlation, (int)CorrelationOption, ReCorrectOpt, TipCorrectOpt,
                (float)EtaIsenUser, UserEfficiencyOption == VistaCCDOptionTypes.EtaUserType.Polytropic, (float)EtaPolyUser,
                ImpellerEfficiencyOption == VistaCCDOptionTypes.EtaImpType.User, (float)EtaIsenImpUser,
                PIFOption == VistaCCDOptionTypes.PIFType.User, (float)PIFUser, IncidenceOption == VistaCCDOptionTypes.IncidenceType.choke,
                (float)ChokeUser, (float)Alpha3.GetConvertedValue("degree"), diffloss, shrloss);
            // Surface roughness (m) of the finish the form offers.
            float roughness = SurfaceFinish == VistaCommonTypes.RoughnessType.Machined ? 1.6e-6f : 6.3e-6f;
            geometry geom = new geometry(NMain, NSplit, (float)BetaBlade5.GetConvertedValue("degree"), (float)D3Hub.GetConvertedValue("m"), Stacking,
                (float)BetaBlade3HubUser.GetConvertedValue("degree"), (int)ShroudDiameterOption, (float)D3ShrUser.GetConvertedValue("m"),
                (float)BetaBlade3ShrUser.GetConvertedValue("degree"), (float)ThkHub.GetConvertedValue("m"), (float)ThkShr.GetConvertedValue("m"),
                (float)(ShrLELoc / 100), NormalToHubLE, (float)LEInclinationUser.GetConvertedValue("degree"),
                ClearanceOption == VistaCommonTypes.ClearanceType.User, (float)ClearRatioUser, (float)ClearUser.GetConvertedValue("m"), roughness,
                ImpellerLengthOption == VistaCommonTypes.ImpellerLengthType.User, (float)(ImpellerLength / 100),
                (float)RakeAngle.GetConvertedValue("degree"), 5);
            Compressor compressor = new Compressor(aero, props, geom);
            compressor.Calculate();

            station le = compressor.LeadingEdge;
            RGas = new Quantity(props.R, "J kg^-1 K^-1"); Nu = new Quantity(props.Nu, "m^2 s^-1");
            VrmsLE = new Quantity(le.RMS.V, "m s^-1"); ThroatAreaLE = new Quantity(geom.ThroatArea, "m^2");
            H0LE = new Quantity(le.RMS.H0, "J kg^-1"); SLE = new Quantity(le.RMS.S, "J kg^-1 K^-1");
            DLEhub = new Quantity(le.Hub.D, "m"); VwLEhub = new Quantity(le.Hub.Vw, "m s^-1"); VmLEhub = new Quantity(le.Hub.Vm, "m s^-1");
            DLErms = new Quantity(le.RMS.D, "m"); VwLErms = new Quantity(le.RMS.Vw, "m s^-1"); VmLErms = new Quantity(le.RMS.Vm, "m s^-1");
            DLEshr = new Quantity(le.Shr.D, "m"); VwLEshr = new Quantity(le.Shr.Vw, "m s^-1"); VmLEshr = new Quantity(le.Shr.Vm, "m s^-1");
            D5 = new Quantity(geom.D5, "m"); B5 = new Quantity(geom.B5, "m");
            P05rms = new Quantity(aero.P05rms, "Pa"); P5rms = new Quantity(aero.P5rms, "Pa"); T05rms = new Quantity(aero.T05rms, "K");
            H05 = new Quantity(aero.H05, "J kg^-1"); S5 = new Quantity(aero.S5, "J kg^-1 K^-1");
            U5 = new Quantity(aero.U5, "m s^-1"); V5rms = new Quantity(aero.V5rms, "m s^-1"); W5rms = new Quantity(aero.W5rms, "m s^-1");
            Power = new Quantity(aero.Power, "W"); EtaIsen = aero.EtaIsen;
            base.UpdateBladeDesign(context, dcref);
        }
    }
}
