// Stand-in of the radial turbine tool's design entity (the object the host hands the turbine designer's
// form as both its data and its IWorkbenchOperations): the inputs the form writes, the option properties
// with the flags they imply, and UpdateBladeDesign, which runs the meanline design on them and keeps its
// results as the entity's properties.
using System.Collections.Generic;
using System.Drawing;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.RTDCore;
using Melmedex.TurboSystem.RTDGUI;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.Host
{
    public class RTDBladeDesign : WorkbenchOperations, IVistaRTDBladeDesign
    {
        public RTDBladeDesign(Project project, string name) : base(project, name) { }

        public string VistaRTDTitle { get; set; } = "Radial Turbine Designer";
        public bool SIunits { get; set; } = true;
        public Quantity StagTemp { get; set; } = new Quantity(873, "K");
        public Quantity StagPressure { get; set; } = new Quantity(250000, "Pa");
        public Quantity MassFlow { get; set; } = new Quantity(0.25, "kg s^-1");
        public float ExpRatio { get; set; } = 2.2f;
        public Quantity Omega { get; set; } = new Quantity(90000, "rev min^-1");
        public float SpeedRatio { get; set; } = 0.7f;
        public VistaRTDOptionTypes.EtaType EtaOption { get; set; } = VistaRTDOptionTypes.EtaType.User;
        public bool EtaUserOpt { get { return EtaOption == VistaRTDOptionTypes.EtaType.User; } set { EtaOption = value ? VistaRTDOptionTypes.EtaType.User : VistaRTDOptionTypes.EtaType.Correlation; } }
        public VistaRTDOptionTypes.EtaCorrelType CorrelationOption { get; set; }
        public int EtaCorrel { get { return (int)CorrelationOption; } }
        public float EtaUser { get; set; } = 0.8f;
        public float EtaNozzle { get; set; } = 0.95f;
        public VistaRTDOptionTypes.GasPropType GasProps { get; set; }
        public bool AirOpt { get { return GasProps == VistaRTDOptionTypes.GasPropType.Air; } set { if (value) GasProps = VistaRTDOptionTypes.GasPropType.Air; } }
        public bool AFROpt { get { return GasProps == VistaRTDOptionTypes.GasPropType.AFR; } set { if (value) GasProps = VistaRTDOptionTypes.GasPropType.AFR; } }
        public bool FixedOpt { get { return GasProps == VistaRTDOptionTypes.GasPropType.Fixed; } set { if (value) GasProps = VistaRTDOptionTypes.GasPropType.Fixed; } }
        public float AFR { get; set; } = 60f;
        public Quantity CpUser { get; set; } = new Quantity(1148, "J kg^-1 K^-1");
        public Quantity RUser { get; set; } = new Quantity(287.1, "J kg^-1 K^-1");
        public bool ZeroBetaInlet { get; set; }
        public VistaRTDOptionTypes.InletAngleType InletOption { get; set; }
        public bool RelativeInlet { get { return InletOption == VistaRTDOptionTypes.InletAngleType.Relative; } set { InletOption = value ? VistaRTDOptionTypes.InletAngleType.Relative : VistaRTDOptionTypes.InletAngleType.Absolute; } }
        public Quantity Alpha2User { get; set; } = new Quantity(75, "degree");
        public Quantity Beta2User { get; set; } = new Quantity(0, "degree");
        public VistaRTDOptionTypes.ExitAngleType ExitOption { get; set; }
        public bool RelativeExit { get { return ExitOption == VistaRTDOptionTypes.ExitAngleType.Relative; } set { ExitOption = value ? VistaRTDOptionTypes.ExitAngleType.Relative : VistaRTDOptionTypes.ExitAngleType.Absolute; } }
        public Quantity Alpha3User { get; set; } = new Quantity(0, "degree");
        public Quantity Beta3User { get; set; } = new Quantity(-55, "degree");
        public Quantity ImpellerThickness { get; set; } = new Quantity(1, "mm");
        public int ImpellerNumber { get; set; } = 11;
        public float ShroudRatio { get; set; } = 0.7f;
        public float HubRatio { get; set; } = 0.3f;
        public VistaCommonTypes.ImpellerLengthType ImpellerLengthOption { get; set; }
        public bool ImpellerLengthUserOpt { get { return ImpellerLengthOption == VistaCommonTypes.ImpellerLengthType.User; } }
        public float ImpellerLengthUser { get; set; } = 0.35f;
        public VistaCommonTypes.ClearanceType ClearanceOption { get; set; }
        public bool ClearUserOpt { get { return ClearanceOption == VistaCommonTypes.ClearanceType.User; } }
        public float ClearRatioUser { get; set; } = 0.05f;
        public Quantity ClearUser { get; set; } = new Quantity(0.3, "mm");
        public VistaCommonTypes.RoughnessType SurfaceFinish { get; set; } = VistaCommonTypes.RoughnessType.Machined;
        public int nSpan { get { return 5; } }
        public VistaRTDOptionTypes.SpanwiseDistributionType SpanwiseDistributionOption { get; set; }
        public int SpanwiseDistribution { get { return (int)SpanwiseDistributionOption; } set { SpanwiseDistributionOption = (VistaRTDOptionTypes.SpanwiseDistributionType)value; } }

        public float Mach2 { get; private set; }
        public float MachRel2 { get; private set; }
        public Quantity U2 { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity V2 { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity W2 { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity Vw2 { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity Vr2 { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity Alpha2 { get; private set; } = new Quantity(0, "degree");
        public Quantity Beta2 { get; private set; } = new Quantity(0, "degree");
        public float Mach3rms { get; private set; }
        public float MachRel3shroud { get; private set; }
        public Quantity U3shroud { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity V3rms { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity W3shroud { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity Vw3rms { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity Vax3rms { get; private set; } = new Quantity(0, "m s^-1");
        public Quantity Alpha3 { get; private set; } = new Quantity(0, "degree");
        public Quantity Beta3shroud { get; private set; } = new Quantity(0, "degree");
        public Quantity D2 { get; private set; } = new Quantity(0, "m");
        public Quantity TipWidth { get; private set; } = new Quantity(0, "m");
        public Quantity D3hub { get; private set; } = new Quantity(0, "m");
        public Quantity D3shroud { get; private set; } = new Quantity(0, "m");
        public float DiameterRatio { get; private set; }
        public float ImpellerLength { get; private set; }
        public Quantity Beta3 { get; private set; } = new Quantity(0, "degree");
        public Quantity Beta3hub { get; private set; } = new Quantity(0, "degree");
        public float RelVelRatShroud { get; private set; }
        public float VelRatio1 { get; private set; }
        public float ExpRatioTs { get; private set; }
        public float OvrChkRatio { get; private set; }
        public float MrootToverP { get; private set; }
        public Quantity Power { get; private set; } = new Quantity(0, "W");
        public float Reaction { get; private set; }
        public float VelRatio2 { get; private set; }
        public float Loading { get; private set; }
        public float Ns { get; private set; }
        public Quantity T2 { get; private set; } = new Quantity(0, "K");
        public Quantity T02 { get; private set; } = new Quantity(0, "K");
        public Quantity P2 { get; private set; } = new Quantity(0, "Pa");
        public Quantity P02 { get; private set; } = new Quantity(0, "Pa");
        public Quantity T3 { get; private set; } = new Quantity(0, "K");
        public Quantity T03 { get; private set; } = new Quantity(0, "K");
        public Quantity P3 { get; private set; } = new Quantity(0, "Pa");
        public Quantity P03 { get; private set; } = new Quantity(0, "Pa");
        public float EtaStageTT { get; private set; }
        public float EtaStageTS { get; private set; }
        public float EtaImpTT { get; private set; }
        public float EtaImpTS { get; private set; }
        public float FricLoss { get; private set; }
        public float LoadLoss { get; private set; }
        public float ClearLoss { get; private set; }
        public float IncLoss { get; private set; }
        public float ExitLoss { get; private set; }
        public float TotalLoss { get; private set; }
        public float NozChkRatio { get; private set; }
        public Quantity NozExitDiameter { get; private set; } = new Quantity(0, "m");
        public Quantity NozVlessRatio { get; private set; } = new Quantity(0, "m");
        public Quantity NozThtArea { get; private set; } = new Quantity(0, "m^2");
        public List<Quantity> HubX { get; private set; } = new List<Quantity>();
        public List<Quantity> HubY { get; private set; } = new List<Quantity>();
        public List<Quantity> ShrX { get; private set; } = new List<Quantity>();
        public List<Quantity> ShrY { get; private set; } = new List<Quantity>();

        /// <summary>Runs the meanline design on the entity's inputs (SI, speed in rpm, angles in degrees) and keeps the results.</summary>
        public override void UpdateBladeDesign(IFullContext context, DataContainerReference dcref)
        {
            aerodynamics aero = new aerodynamics((float)StagTemp.GetConvertedValue("K"), (float)StagPressure.GetConvertedValue("Pa"),
                (float)MassFlow.GetConvertedValue("kg s^-1"), ExpRatio, (float)Omega.GetConvertedValue("rev min^-1"), SpeedRatio, EtaUser, AFR,
                (float)CpUser.GetConvertedValue("J kg^-1 K^-1"), (float)RUser.GetConvertedValue("J kg^-1 K^-1"), RelativeInlet,
                (float)Alpha2User.GetConvertedValue("degree"), (float)Beta2User.GetConvertedValue("degree"), RelativeExit,
                (float)Alpha3User.GetConvertedValue("degree"), (float)Beta3User.GetConvertedValue("degree"), ZeroBetaInlet,
                InletOption == VistaRTDOptionTypes.InletAngleType.Calculated, AirOpt, AFROpt, FixedOpt, false, EtaUserOpt, EtaCorrel, EtaNozzle);
            // Surface roughness (m) of the finish the form offers.
            float roughness = SurfaceFinish == VistaCommonTypes.RoughnessType.Machined ? 1.6e-6f : 6.3e-6f;
            geometry geom = new geometry(ShroudRatio, HubRatio, 0f, ImpellerNumber, ImpellerLengthUser, (float)ImpellerThickness.GetConvertedValue("m"),
                nSpan, (float)ClearUser.GetConvertedValue("m"), ClearRatioUser, ClearUserOpt, roughness, ImpellerLengthUserOpt, SpanwiseDistribution);
            Turbine turbine = new Turbine(aero, geom);
            turbine.Calculate();

            Mach2 = aero.Mach2; MachRel2 = aero.MachRel2;
            U2 = Speed(aero.U2); V2 = Speed(aero.V2); W2 = Speed(aero.W2); Vw2 = Speed(aero.Vw2); Vr2 = Speed(aero.Vr2);
            Alpha2 = new Quantity(aero.Alpha2, "degree"); Beta2 = new Quantity(aero.Beta2, "degree");
            Mach3rms = aero.Mach3rms; MachRel3shroud = aero.MachRel3shroud;
            U3shroud = Speed(aero.U3shroud); V3rms = Speed(aero.V3rms); W3shroud = Speed(aero.W3shroud); Vw3rms = Speed(aero.Vw3rms); Vax3rms = Speed(aero.Vax3rms);
            Alpha3 = new Quantity(aero.Alpha3, "degree"); Beta3shroud = new Quantity(aero.Beta3shroud, "degree");
            Beta3 = new Quantity(aero.Beta3, "degree"); Beta3hub = new Quantity(aero.Beta3hub, "degree");
            D2 = new Quantity(2 * geom.R2, "m"); TipWidth = new Quantity(geom.H2, "m");
            D3hub = new Quantity(2 * geom.R3hub, "m"); D3shroud = new Quantity(2 * geom.R3shroud, "m");
            DiameterRatio = geom.R3rms / geom.R2; ImpellerLength = geom.ImpellerLength;
            RelVelRatShroud = aero.RelVelRatShroud; VelRatio1 = aero.SpeedRatio; VelRatio2 = aero.SpeedRatioStatic;
            ExpRatioTs = aero.ExpRatioTs; OvrChkRatio = aero.OvrChkRatio; MrootToverP = aero.MrootToverP;
            Power = new Quantity(aero.Power, "W"); Reaction = aero.Reaction; Loading = aero.Loading; Ns = aero.Ns;
            T2 = new Quantity(aero.T2, "K"); P2 = new Quantity(aero.P2, "Pa"); T02 = new Quantity(aero.T01, "K"); P02 = new Quantity(aero.P02, "Pa");
            T3 = new Quantity(aero.T3rms, "K"); T03 = new Quantity(aero.T03, "K"); P3 = new Quantity(aero.P3rms, "Pa"); P03 = new Quantity(aero.P03, "Pa");
            EtaStageTT = aero.EtaStageTT; EtaStageTS = aero.EtaStageTS; EtaImpTT = aero.EtaImpTT; EtaImpTS = aero.EtaImpTS;
            FricLoss = aero.FricLoss; LoadLoss = aero.LoadLoss; ClearLoss = aero.ClearLoss; IncLoss = aero.IncLoss; ExitLoss = aero.ExitLoss; TotalLoss = aero.TotalLoss;
            NozChkRatio = aero.NozChkRatio; NozExitDiameter = new Quantity(geom.NozExitDiameter, "m");
            NozVlessRatio = new Quantity(geom.NozVlessRatio, "m"); NozThtArea = new Quantity(geom.NozThtArea, "m^2");
            HubX = Points(geom.Hub, true); HubY = Points(geom.Hub, false); ShrX = Points(geom.Shr, true); ShrY = Points(geom.Shr, false);
            base.UpdateBladeDesign(context, dcref);
        }

        private static Quantity Speed(float value) { return new Quantity(value, "m s^-1"); }

        private static List<Quantity> Points(PointF[] points, bool x)
        {
            List<Quantity> list = new List<Quantity>();
            foreach (PointF point in points)
                list.Add(new Quantity(x ? point.X : point.Y, "m"));
            return list;
        }
    }
}
