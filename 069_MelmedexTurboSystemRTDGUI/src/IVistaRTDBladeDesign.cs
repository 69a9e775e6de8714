/*
 * Declares the contract through which a caller reads and writes a blade design object, mixing
 * assignable inputs with read-only results. Members with setters hold design choices: some are
 * Quantity values, others are plain float, int or bool, and some are option enums from
 * VistaRTDOptionTypes. Members with only getters expose values the caller can read but not assign.
 * The interface fixes no order between setting inputs and reading results, so any required
 * sequencing is up to the implementing class.
 */
using System.Collections.Generic;

using Melmedex.Core.Units;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.RTDGUI
{
    /// <summary>
    /// Interface to RTD RTDBladeDesignI
    /// </summary>
    public interface IVistaRTDBladeDesign
    {
        bool SIunits { get; set; }
        Quantity StagTemp { get; set; }
        Quantity StagPressure { get; set; }
        Quantity MassFlow { get; set; }
        float ExpRatio { get; set; }
        Quantity Omega { get; set; }
        float SpeedRatio { get; set; }
        /// <summary>
        /// Each bool flag and its related option enum or value, such as EtaUserOpt, EtaOption and
        /// EtaUser, is a separate property here, so callers must set each one themselves.
        /// </summary>
        bool EtaUserOpt { get; set; }
        VistaRTDOptionTypes.EtaType EtaOption { get; set; }
        float EtaUser { get; set; }
        float EtaNozzle { get; set; }
        bool AirOpt { get; set; }
        bool AFROpt { get; set; }
        float AFR { get; set; }
        bool FixedOpt { get; set; }
        Quantity CpUser { get; set; }
        Quantity RUser { get; set; }
        VistaRTDOptionTypes.GasPropType GasProps { get; set; }
        bool ZeroBetaInlet { get; set; }
        bool RelativeInlet { get; set; }
        Quantity Alpha2User { get; set; }
        Quantity Beta2User { get; set; }
        VistaRTDOptionTypes.InletAngleType InletOption { get; set; }
        bool RelativeExit { get; set; }
        Quantity Alpha3User { get; set; }
        Quantity Beta3User { get; set; }
        VistaRTDOptionTypes.ExitAngleType ExitOption { get; set; }
        Quantity ImpellerThickness { get; set; }
        int ImpellerNumber { get; set; }
        float ShroudRatio { get; set; }
        float HubRatio { get; set; }
        float ImpellerLengthUser { get; set; }
        /// <summary>
        /// nSpan has no setter, unlike SpanwiseDistribution beside it, so it can be read but not
        /// assigned through this interface.
        /// </summary>
        int nSpan { get; }
        int SpanwiseDistribution { get; set; }
        VistaRTDOptionTypes.SpanwiseDistributionType SpanwiseDistributionOption { get; set; }
        /// <summary>
        /// Every member from here through ShrY is get-only, so these are results for reading, not
        /// inputs.
        /// </summary>
        float Mach2 { get; }
        float MachRel2 { get; }
        Quantity U2 { get; }
        Quantity V2 { get; }
        Quantity W2 { get; }
        Quantity Vw2 { get; }
        Quantity Vr2 { get; }
        Quantity Alpha2 { get; }
        Quantity Beta2 { get; }
        float Mach3rms { get; }
        float MachRel3shroud { get; }
        Quantity U3shroud { get; }
        Quantity V3rms { get; }
        Quantity W3shroud { get; }
        Quantity Vw3rms { get; }
        Quantity Vax3rms { get; }
        Quantity Alpha3 { get; }
        Quantity Beta3shroud { get; }
        Quantity D2 { get; }
        Quantity TipWidth { get; }
        Quantity D3hub { get; }
        Quantity D3shroud { get; }
        float DiameterRatio { get; }
        float ImpellerLength { get; }
        Quantity Beta3 { get; }
        Quantity Beta3hub { get; }
        float RelVelRatShroud { get; }
        float VelRatio1 { get; }
        float ExpRatioTs { get; }
        float OvrChkRatio { get; }
        float MrootToverP { get; }
        Quantity Power { get; }
        float Reaction { get; }
        float VelRatio2 { get; }
        float Loading { get; }
        float Ns { get; }
        Quantity T2 { get; }
        Quantity T02 { get; }
        Quantity P2 { get; }
        Quantity P02 { get; }
        Quantity T3 { get; }
        Quantity T03 { get; }
        Quantity P3 { get; }
        Quantity P03 { get; }
        float EtaStageTT { get; }
        float EtaStageTS { get; }
        float EtaImpTT { get; }
        float EtaImpTS { get; }
        float FricLoss { get; }
        float LoadLoss { get; }
        float ClearLoss { get; }
        float IncLoss { get; }
        float ExitLoss { get; }
        float TotalLoss { get; }
        float NozChkRatio { get; }
        Quantity NozExitDiameter { get; }
        Quantity NozVlessRatio { get; }
        Quantity NozThtArea { get; }
        /// <summary>
        /// These four profile lists have only getters, so callers cannot replace the list
        /// reference, but List&lt;Quantity&gt; still lets them add, remove or change elements in
        /// the returned list.
        /// </summary>
        List<Quantity> HubX { get;}
        List<Quantity> HubY { get;}
        List<Quantity> ShrX { get;}
        List<Quantity> ShrY { get;}
    }
}
