/*
 * Sizes a radial-inflow turbine stage from aerodynamic inputs and builds its flow-path and blade
 * centreline geometry. Every result goes into the aerodynamics and geometry objects given to the
 * constructor, and later steps read earlier results back from them. Calculate is the entry point:
 * it repeats Meanline until the mean temperature settles (and, when efficiency is not user-fixed,
 * until the predicted stage efficiency settles too), then derives choke ratios, checks the inlet
 * proportions and runs CalcDuctGeom followed by one of the two blade-geometry routines. Meanline
 * calls an exit-velocity routine, optionally an inlet-velocity routine, and a loss correlation.
 * Most loops stop below a change of 1e-6 and throw on NaN or after too many passes; the blade-lean
 * loop sets a warning flag instead.
 */
using System;
using System.Drawing;
using Melmedex.TurboSystem.VistaCommonTools;
using System.IO;

namespace Melmedex.TurboSystem.RTDCore
{
    /// <summary>
    /// Encapsulates data for a centrifugal turbine (geometry and aerodynamics)
    /// </summary>
    internal class Turbine
    {
        /// <summary>
        /// Keeps references to the two data objects rather than copying their values, so the caller
        /// sees every result through them or through Aero and Geom. Also clears the lean warning.
        /// </summary>
        internal Turbine(aerodynamics aero, geometry geom)
        {
            this.aero = aero;
            this.geom = geom;
            this.leanWarning = false;
        }

        /// <summary>
        /// Shared iteration cap. Each counter is tested with "&gt; iterLimit" after it is
        /// incremented, so a loop gets 100 passes and fails or stops on the 101st.
        /// </summary>
        const int iterLimit = 100; // limit number of iterations (used for all procedures)
        aerodynamics aero;
        geometry geom;
        /// <summary>
        /// Set only by the lean-adjustment loop in CalcBladeGeom when that loop hits the cap. It is
        /// cleared only in the constructor, so it stays set across later Calculate calls on the
        /// same instance.
        /// </summary>
        bool leanWarning; // boolean indicating whether the turbine exit lean angle warning was thrown

        /// <summary>
        /// Solves for changes in Tmean (mean Temp between mainflow inlet and exit)
        /// and changes in Eta value, if you have chosen "calculate efficiency" option
        /// and stops when Tmean converges,
        /// then calculates geometry.
        /// </summary>
        internal void Calculate()
        {
            // Seeds the mean temperature with the inlet total temperature, so the first Meanline
            // pass evaluates Cp and gamma at T01.
            aero.Tmean = aero.T01;
            if (aero.EtaUserOpt)
            {
                // With a user-fixed efficiency only Tmean needs converging, because Meanline does
                // not change Eta in this mode.
                aero.Eta = aero.EtaUser;

                double delta = 1;
                int counter = 0;
                while (delta > 1e-06)
                {
                    double prev_Tmean = aero.Tmean;
                    Meanline();
                    // Relative change between passes. For example, Tmean moving from 800 to 799.9
                    // gives 1.25e-4, so another pass runs.
                    delta = Math.Abs(aero.Tmean - prev_Tmean) / prev_Tmean;
                    // The cast to float keeps the NaN test in single precision. A NaN delta would
                    // otherwise fail "delta > 1e-06" and end the loop as if it had converged, so
                    // it has to be caught here.
                    if (float.IsNaN((float)(delta)))
                        throw new Exception("Divergence in calculation procedure. Calculation unconverged.");
                    counter++;
                    // A counter of 101 means 100 Meanline passes have run without converging.
                    if (counter > iterLimit)
                        throw new Exception("Maximum iterations exceeded in calculation procedure. Calculation unconverged.");
                }
            }
            else
            {
                // cycle on Tmean and Eta until convergence on both
                aero.Eta = 0.78f;

                // Only delta_eta and counter_eta are initialised in these declarations. delta_temp
                // and counter_temp are set at the top of each outer pass, before the inner loop
                // reads them.
                double delta_temp, delta_eta = 1;
                int counter_temp, counter_eta = 0;
                // Nested fixed-point scheme: each outer pass first converges Tmean with the
                // current Eta, then replaces Eta with the loss-based stage efficiency from the
                // last Meanline pass. It repeats until the two efficiencies agree.
                while (delta_eta > 1e-06)
                {
                    delta_temp = 1;
                    counter_temp = 0;
                    while (delta_temp > 1e-06)
                    {
                        double prev_Tmean = aero.Tmean;
                        Meanline();
                        delta_temp = Math.Abs(aero.Tmean - prev_Tmean) / prev_Tmean;
                        if (float.IsNaN((float)(delta_temp)))
                            throw new Exception("Divergence in calculation procedure. Calculation unconverged.");
                        counter_temp++;
                        if (counter_temp > iterLimit)
                            throw new Exception("Maximum iterations exceeded in calculation procedure. Calculation unconverged.");
                    }

                    // Absolute (not relative) gap between the loss-correlation efficiency and the
                    // efficiency implied by the temperatures and pressures Meanline just produced
                    // with the assumed Eta.
                    delta_eta = Math.Abs(aero.EtaStageTTCalc - aero.EtaStageTT);
                    if (float.IsNaN((float)(delta_eta)))
                        throw new Exception("Divergence in calculation procedure. Calculation unconverged.");
                    // Feeds the predicted efficiency back, so the next inner loop recomputes
                    // DeltaT0 and T03 with it.
                    aero.Eta = aero.EtaStageTTCalc;
                    counter_eta++;
                    if (counter_eta > iterLimit)
                        throw new Exception("Maximum iterations exceeded in calculation procedure. Calculation unconverged.");
                }
            }

            // The length correlation uses Ns from the last converged Meanline pass. ImpellerLength
            // is treated as a fraction of the tip diameter, since CalcDuctGeom places the exit at
            // 2·R2·ImpellerLength.
            if (geom.LengthUserOpt)
                geom.ImpellerLength = geom.ImpellerLengthUser;
            else
                geom.ImpellerLength = AxialLength(aero.Ns, geom.ImpellerNumber);

            // calc choke ratios
            aero.ChokeFactor = (aero.GammaMean + 1) / (aero.GammaMean - 1);
            // ChokeFactor is built in three steps reusing one field. After this line it holds
            // (2/(γ+1))^((γ+1)/(γ−1)); for γ = 1.4 the exponent is 6 and the value is 0.8333^6 ≈
            // 0.335. The next line turns it into the mass-flow function √(γ/R·that), so choked
            // flow = factor·area·P0/√T0.
            aero.ChokeFactor = (float)Math.Pow(2 / (aero.GammaMean + 1), aero.ChokeFactor);
            aero.ChokeFactor = (float)Math.Pow(aero.GammaMean / aero.R * aero.ChokeFactor, 0.5);
            // Nozzle throat is the inlet flow area A2 projected by the cosine of Alpha2. Alpha2 is
            // in degrees and was recalculated from the velocities at the end of Meanline.
            geom.NozThtArea = (float)(geom.A2 * Math.Cos(aero.Alpha2 * Math.PI / 180));
            // Uses P02 with T01 because the nozzle is adiabatic in Meanline: its total temperature
            // stays at T01 throughout.
            aero.NozChkFlow = (float)(aero.ChokeFactor * geom.NozThtArea * aero.P02 / Math.Pow(aero.T01, 0.5));
            // A ratio above 1 means the design mass flow exceeds what the nozzle throat can pass
            // when choked.
            aero.NozChkRatio = aero.Mass / aero.NozChkFlow;
            // Impeller throat is the exit annulus area A3 projected by the cosine of the rms
            // relative exit angle Beta3.
            geom.ImpThtArea = (float)(geom.A3 * Math.Cos(aero.Beta3 * Math.PI / 180));
            // Combines the two throats in series as 1/Aeff² = 1/An² + 1/Ai². For example, two
            // equal throats of 1 give an effective area of 0.707.
            geom.EffThtArea = (float)(geom.NozThtArea * geom.ImpThtArea /
                Math.Pow(geom.NozThtArea * geom.NozThtArea + geom.ImpThtArea * geom.ImpThtArea, 0.5));
            // Overall choke uses the stage inlet total pressure P01, where the nozzle check uses
            // the nozzle-exit total P02.
            aero.OvrChkFlow = (float)(aero.ChokeFactor * geom.EffThtArea * aero.P01 / Math.Pow(aero.T01, 0.5));
            aero.OvrChkRatio = aero.Mass / aero.OvrChkFlow;

            // calc nozzle breadth
            geom.NozExitDiameter = 2.3f * geom.R2;
            // Depends only on the inlet width H2 and the flow angle. As Alpha2 approaches 90° the
            // tangent grows without bound and the ratio falls towards zero.
            geom.NozVlessRatio = (float)(2 * Math.PI * geom.H2 / Math.Tan(aero.Alpha2 * Math.PI / 180));

            // check inlet geometry
            float sratio = geom.R2 / geom.H2;
            // Rejects an inlet whose tip radius exceeds 10000 times its width, that is, a
            // vanishingly thin passage.
            if (sratio > 10000) // width to height ratio
                throw new Exception("Invalid annulus geometry. Calculated tip width is too small");
            // The inlet width may be at most 90% of the axial length 2·R2·ImpellerLength.
            // Otherwise the hub and shroud inlet offsets in CalcDuctGeom would not fit along the
            // impeller.
            float dimension = 0.9f * geom.ImpellerLength * 2 * geom.R2;
            if (geom.H2 > dimension)
                throw new Exception("Invalid annulus geometry. Calculated tip width is too large");

            // calculate geometry
            CalcDuctGeom();
            // Selects the blade-angle distribution: 0 is equal-angle, 1 is radial-intersecting,
            // and any other value throws. Both branches read the Hub and Shr points, so
            // CalcDuctGeom must run first.
            switch (geom.SpanwiseDistribution)
            {
                case 0:
                    CalcBladeGeom(geom.NSpan);
                    break;
                case 1:
                    CalcBladeGeomRadial(geom.NSpan);
                    break;
                default:
                    throw new ApplicationException("VistaRTD: Unknown impeller vane spanwise distribution");
            }
        }

        /// <summary>
        /// Runs the meanline routine, which is the main part of calculating the turbine performance.
        /// </summary>
        internal void Meanline()
        {
            // Properties at Tmean, which is T01 on the first pass and the average of the inlet and
            // exit static temperatures from the previous pass after that.
            aero.CpMean = aero.Cp((float)(aero.Tmean));
            aero.GammaMean = aero.Gamma(aero.Tmean);

            // calculate deltaT0isen, deltaT0 and C0
            aero.DeltaT0isen = aero.T01 * (float)(1 - Math.Pow(aero.ExpRatio, (1 - aero.GammaMean) / aero.GammaMean));
            // Example: T01 = 1000, ExpRatio = 3 and γ = 1.333 give the exponent −0.25 and 3^−0.25
            // = 0.760, so the isentropic drop is 240 K. With Eta = 0.78 the actual drop is 187 K.
            aero.DeltaT0 = aero.Eta * aero.DeltaT0isen;
            // Isentropic jet velocity, √(2·Cp·ΔT0isen). The speed ratio scales it to give the tip
            // speed.
            aero.C0 = (float)Math.Pow(2 * aero.CpMean * aero.DeltaT0isen, 0.5);

            // choose speed ratio, find rotor blade speed at rotor exit, calc totals at rotor exit
            aero.U2 = aero.C0 * aero.SpeedRatio;
            // ExpRatio is applied total-to-total here: the exit total pressure is the inlet total
            // divided by it, and the exit total temperature drops by the efficiency-scaled amount.
            aero.P03 = aero.P01 / aero.ExpRatio; // assume total pressure and temp drop is modelled with isentropic eta
            aero.T03 = aero.T01 - aero.DeltaT0;

            // calc rotor exit dimensions
            geom.R2 = (float)(aero.U2 / (2 * Math.PI * aero.Omega / 60));
            // Exit hub and shroud radii are fixed fractions of the tip radius, so they move with
            // R2 on every pass.
            geom.R3hub = geom.R2 * geom.HubRatio;
            geom.R3shroud = geom.R2 * geom.ShroudRatio;
            // Root-mean-square radius, which splits the exit annulus into two equal areas. With
            // hub and shroud ratios of 0.3 and 0.7 it is √0.29 ≈ 0.539 of R2.
            geom.R3rms = (float)Math.Pow((geom.R3hub * geom.R3hub + geom.R3shroud * geom.R3shroud) / 2, 0.5);
            geom.A3 = (float)(Math.PI * (geom.R3shroud * geom.R3shroud - geom.R3hub * geom.R3hub));

            // calc rotor exit speeds
            aero.U3rms = (float)(geom.R3rms * 2 * Math.PI * aero.Omega / 60);

            // calculate alpha3
            if (aero.ZeroBetaInlet)
                ZeroBetaInletCalc();
            else
                StandardCalc();

            // calculate inlet flow angles
            if (aero.CalcInletAlpha)
            {
                // Both inlet routines solve P2 and T2 from the mass flux through NozzleArea and
                // set V2. The input angles are not used on this path; Alpha2 and Beta2 come from
                // the velocities further down.
                if (aero.HighSpeed)
                    HighSpeedAlphaCalc();
                else
                    LowSpeedAlphaCalc();

                // Radial inlet velocity from the velocity triangle. If Vw2 exceeds V2 the term is
                // negative and Math.Pow returns NaN.
                aero.Vr2 = aero.V2 * aero.V2 - aero.Vw2 * aero.Vw2;
                aero.Vr2 = (float)Math.Pow(aero.Vr2, 0.5);
            }
            else
            {
                // The relative option uses the relative whirl Vw2 − U2 and Beta2; the absolute
                // option uses Vw2 and Alpha2, both in degrees. An angle near zero makes the
                // tangent tiny and Vr2 very large.
                if (aero.RelativeInlet)
                    aero.Vr2 = (float)((aero.Vw2 - aero.U2) / Math.Tan(Math.PI * aero.Beta2 / 180.0));
                else
                    aero.Vr2 = (float)(aero.Vw2 / Math.Tan(Math.PI * aero.Alpha2 / 180.0));
     
                // Absolute inlet speed from its radial and whirl components.
                aero.V2 = aero.Vr2 * aero.Vr2 + aero.Vw2 * aero.Vw2;
                aero.V2 = (float)Math.Pow(aero.V2, 0.5);
                
                // T2 from the energy equation T2 = T01 − V2²·(γ−1)/(2γR), which equals T01 −
                // V2²/(2Cp). It is iterated because gamma depends on T2.
                double delta = 1; // what is the allowed accuracy of V2, two different routines
                double prev_T2;
                int counter = 0;
                // Starts from the total temperature, which is the upper bound for the static
                // value.
                aero.T2 = aero.T01;
                while (delta > 1e-06) // solve for changes in T2 until equals routine result
                {
                    prev_T2 = aero.T2;
                    aero.Cp2 = aero.Cp((float)(aero.T2));
                    aero.Gamma2 = aero.Gamma(aero.T2);
                    aero.T2 = aero.V2 * aero.V2 / (aero.Gamma2 * aero.R);
                    aero.T2 = aero.T01 - 0.5f * (aero.Gamma2 - 1) * aero.T2;

                    delta = Math.Abs(aero.T2 - prev_T2) / prev_T2;
                    if (float.IsNaN((float)(delta)))
                        throw new Exception("Divergence in meanline calculation. Calculation unconverged.");
                    counter++;
                    if (counter > iterLimit)
                        throw new Exception("Maximum iterations exceeded in meanline calculation. Calculation unconverged.");
                }

                // Nozzle efficiency relation: P2/P01 = (1 − (1 − T2/T01)/EtaNozzle)^(γ/(γ−1)),
                // built in three steps.
                aero.P2 = (1 - aero.T2 / aero.T01) / aero.EtaNozzle;
                aero.P2 = (float)Math.Pow(1 - aero.P2, aero.Gamma2 / (aero.Gamma2 - 1));
                aero.P2 = aero.P01 * aero.P2;
            }

            // calc inlet properties
            aero.Mach2 = (float)Math.Pow(aero.Gamma2 * aero.R * aero.T2, 0.5);
            // Inlet Mach number: the first assignment holds the speed of sound √(γRT2), and this
            // line divides V2 by it.
            aero.Mach2 = aero.V2 / aero.Mach2;
            aero.Rho2 = aero.P2 / (aero.R * aero.T2);
            // Continuity through the inlet, A2 = m/(ρ2·Vr2). H2 then follows by treating A2 as a
            // cylinder of radius R2.
            geom.A2 = aero.Mass / (aero.Rho2 * aero.Vr2);
            geom.H2 = (float)(geom.A2 / (2 * Math.PI * geom.R2));
            // A negative width comes from a negative Vr2, which follows from the chosen inlet
            // angle and whirl. The message suggests which input to change.
            if (geom.H2 < 0)
                if (aero.RelativeInlet)
                    throw new ApplicationException("Negative tip width: Recommend specifying absolute inlet angle instead of relative");
                else
                    throw new ApplicationException("Negative tip width: Recommend adjust value of inlet angle");

            // Relative whirl. Zero means the flow meets the blade with no relative swirl, which is
            // the condition imposed in ZeroBetaInletCalc.
            aero.Ww2 = aero.Vw2 - aero.U2;
            aero.W2 = (float)Math.Pow(aero.Vr2 * aero.Vr2 + aero.Ww2 * aero.Ww2, 0.5);
            aero.MachRel2 = (float)(aero.W2 / Math.Pow(aero.Gamma2 * aero.R * aero.T2, 0.5));
            // Alpha2 and Beta2 are overwritten with the values implied by the solved velocities.
            // The choke calculation in Calculate and later passes read these values, not the
            // original inputs.
            aero.Alpha2 = (float)(180 / Math.PI * Math.Atan(aero.Vw2 / aero.Vr2));
            aero.Beta2 = (float)(180 / Math.PI * Math.Atan(aero.Ww2 / aero.Vr2));

            // calc exit
            aero.U3shroud = aero.U3rms * geom.R3shroud / geom.R3rms;

            // Shroud exit relative velocity uses the rms axial and whirl velocities with the
            // shroud blade speed, and the rms static temperature for the speed of sound.
            aero.Ww3shroud = aero.Vw3rms - aero.U3shroud;
            aero.W3shroud = (float)Math.Pow(aero.Ww3shroud * aero.Ww3shroud + aero.Vax3rms * aero.Vax3rms, 0.5);
            aero.MachRel3shroud = (float)(aero.W3shroud / Math.Pow(aero.Gamma3 * aero.R * aero.T3rms, 0.5));
            aero.Beta3shroud = (float)(180 / Math.PI * Math.Atan(aero.Ww3shroud / aero.Vax3rms));
            aero.Alpha3 = (float)(180 / Math.PI * Math.Atan(aero.Vw3rms / aero.Vax3rms));

            // The rms relative angle Beta3 is written here. In StandardCalc with RelativeExit set,
            // Beta3 was an input, and this line recomputes it from the solved velocities.
            aero.Ww3rms = aero.Vw3rms - aero.U3rms;
            aero.Beta3 = (float)(180 / Math.PI * Math.Atan(aero.Ww3rms / aero.Vax3rms));

            aero.U3hub = aero.U3rms * geom.R3hub / geom.R3rms;
            aero.Ww3hub = aero.Vw3rms - aero.U3hub;
            aero.Beta3hub = (float)(180 / Math.PI * Math.Atan(aero.Ww3hub / aero.Vax3rms));
            // Hub relative speed is recovered from its whirl component and its angle. At a zero
            // hub angle the sine is zero and the division fails.
            aero.W3hub = (float)(aero.Ww3hub / Math.Sin(aero.Beta3hub * Math.PI / 180));

            // calc total conds in nozzle
            aero.P02 = (float)(aero.P2 * Math.Pow(aero.T01 / aero.T2,
                                               aero.Gamma2 / (aero.Gamma2 - 1)));
            // Shroud exit relative speed over inlet relative speed.
            aero.RelVelRatShroud = aero.W3shroud / aero.W2;
            // Flow coefficient: rms axial exit velocity over tip speed.
            aero.FlowCoeff = aero.Vax3rms / aero.U2;

            // Total-to-static expansion ratio, based on the rms exit static pressure.
            aero.ExpRatioTs = aero.P01 / aero.P3rms;
            aero.MrootToverP = (float)(aero.Mass * Math.Pow(aero.T01, 0.5) / aero.P01);
            // Shaft power from the actual total temperature drop and the mean Cp.
            aero.Power = aero.Mass * aero.CpMean * aero.DeltaT0;
            // Reaction is the static temperature drop across the rotor, T2 − T3rms, over the stage
            // total drop T01 − T03.
            aero.Reaction = (aero.T2 - aero.T3rms) / (aero.T01 - aero.T03);
            // Isentropic drop to the exit static pressure, built in two steps; it feeds the static
            // speed ratio below.
            aero.DeltaTsIsen = (float)(1 - Math.Pow(aero.ExpRatioTs, (1 - aero.GammaMean) / aero.GammaMean));
            aero.DeltaTsIsen = aero.T01 * aero.DeltaTsIsen;
            aero.SpeedRatioStatic = (float)(aero.U2 / Math.Pow(2 * aero.CpMean * aero.DeltaTsIsen, 0.5));
            // Loading coefficient Cp·ΔT0/U2². Both loss routines scale their terms by U2² too, so
            // they are directly comparable.
            aero.Loading = aero.CpMean * aero.DeltaT0 / (aero.U2 * aero.U2);
            // Specific speed: Omega·π/30 converts rev/min to rad/s. It uses the exit volume flow
            // m/ρ3 and the isentropic enthalpy drop Cp·ΔT0isen raised to 0.75.
            aero.Ns = (float)(aero.Omega * Math.PI / 30 * Math.Pow(aero.Mass / aero.Rho3rms, 0.5) / Math.Pow(aero.CpMean * aero.DeltaT0isen, 0.75));

            // calc stage efficiency tt
            aero.EtaStageTT = (float)(1 - Math.Pow(aero.P03 / aero.P01, (aero.GammaMean - 1) / aero.GammaMean));
            // Total-to-total stage efficiency: actual temperature ratio drop over the ideal drop
            // for P03/P01. Because P03 comes from ExpRatio and T03 from Eta, this returns the
            // assumed Eta only as far as Cp and gamma are consistent.
            aero.EtaStageTT = (1 - aero.T03 / aero.T01) / aero.EtaStageTT;

            // calc stage efficiency ts
            aero.EtaStageTS = (float)(1 - Math.Pow(aero.P3rms / aero.P01, (aero.GammaMean - 1) / aero.GammaMean));
            // Same form as the total-to-total value, but ideal against the exit static pressure
            // P3rms.
            aero.EtaStageTS = (1 - aero.T03 / aero.T01) / aero.EtaStageTS;

            // calc impeller eff between inlet and res exit
            aero.EtaImpTT = (float)(1 - Math.Pow(aero.P03 / aero.P02, (aero.GammaMean - 1) / aero.GammaMean));
            // Impeller-only efficiencies use the nozzle-exit total P02 as the reference pressure,
            // while the temperature ratio still starts at T01.
            aero.EtaImpTT = (1 - aero.T03 / aero.T01) / aero.EtaImpTT;

            // calc impeller eff between inlet and  exit
            aero.EtaImpTS = (float)(1 - Math.Pow(aero.P3rms / aero.P02, (aero.GammaMean - 1) / aero.GammaMean));
            aero.EtaImpTS = (1 - aero.T03 / aero.T01) / aero.EtaImpTS;

            // Loss correlations run only when efficiency is predicted, because only then does
            // Calculate read EtaStageTTCalc.
            if (!aero.EtaUserOpt)
            {
                // generate loss coeffs
                if (geom.ClearUserOpt)
                    geom.ClearRatio = geom.ClearUser / geom.H2;
                else
                    geom.ClearRatio = geom.ClearRatioUser;

                // Both routines fill TotalLoss. It then gives impeller efficiency =
                // Loading/(Loading + TotalLoss); for example, loading 0.9 with loss 0.25 gives
                // 0.783. That value is converted to a stage total-to-total figure by the ratio of
                // the two isentropic pressure terms.
                switch (aero.EtaCorrel)
                {
                    case 0:
                        LossesSuhrmann();
                        break;
                    case 1:
                        LossesBaines();
                        break;
                    default:
                        throw new ApplicationException("VistaRTD Error: invalid efficiency correlation");
                }

                // calculate impeller efficiency
                aero.EtaImpTSCalc = aero.Loading / (aero.Loading + aero.TotalLoss);

                // calculate stage efficiency
                aero.EtaStageTTCalc = aero.EtaImpTSCalc *
                    (1 - (float)(Math.Pow(aero.P3rms / aero.P02, (aero.GammaMean - 1.0) / aero.GammaMean))) /
                    (1 - (float)(Math.Pow((aero.P03 / aero.P01), (aero.GammaMean - 1.0) / aero.GammaMean)));
            }

            // Mean of the inlet and exit static temperatures. Calculate compares it with the
            // previous pass to decide convergence.
            aero.Tmean = (aero.T2 + aero.T3rms) / 2;

        } // meanline


        /// <summary>
        /// Loss coefficients, each divided by U2², computed from passage proportions and velocity
        /// ratios. The incidence term is set to zero, so the total is friction, loading, clearance
        /// and exit loss.
        /// </summary>
        internal void LossesBaines()
        {
            // generate geometric parameters
            geom.H2SRadRatio = geom.R3hub / geom.R3shroud;
            // Uses a fixed axial length ratio of 0.7 in this correlation, not geom.ImpellerLength.
            geom.AxOverR2 = 0.7f;
            geom.H2OverR2 = geom.H2 / geom.R2;
            // X1 and X2 are the two passage-perimeter terms that form the hydraulic
            // diameter-to-length ratio on the next lines. Blade count and exit radii enter here,
            // so zero blades make X1 zero and DhydOverLhyd infinite.
            geom.X1 = geom.ImpellerNumber * (geom.H2OverR2) * 2 * 3.1415927f * (1 - (geom.R3rms) / geom.R2 + geom.AxOverR2 - 0.5f * (geom.H2OverR2));
            geom.X2 = (geom.ImpellerNumber * (1 + -geom.H2SRadRatio) + 3.1415927f * (1 + (geom.H2SRadRatio))) * (1 - (geom.R3rms / geom.R2) + (geom.AxOverR2) - 0.5f * (geom.H2OverR2));
            geom.DhydOverLhyd = ((8 * geom.H2OverR2) / geom.X1) + ((4 * geom.ShroudRatio * (1 - (geom.H2SRadRatio * geom.H2SRadRatio))) / geom.X2);

            //skin friction loss
            aero.FricLoss = (0.03f * (aero.W2 * aero.W2 + aero.W3shroud * aero.W3shroud) / (4 * geom.DhydOverLhyd * aero.U2 * aero.U2));

            // loading loss
            aero.LoadLoss = (2 * (float)Math.Pow(aero.Vw2 / aero.U2, 2.0)) / (geom.ImpellerNumber * geom.AxOverR2);

            // incidence loss
            aero.IncLoss = 0;

            // clearance loss
            aero.ClearLoss = 0.4f * geom.ClearRatio * (float)Math.Pow(aero.Vw2 / aero.U2, 2.0);

            // exit loss
            aero.ExitLoss = (0.5f * (float)Math.Pow(aero.V3rms / aero.U2, 2.0));

            // total the losses
            aero.TotalLoss = aero.FricLoss + aero.LoadLoss + aero.ClearLoss + aero.ExitLoss;
        } // Baines-M

        /// <summary>
        /// Loss coefficients scaled by U2². Skin friction comes from an iteratively solved
        /// pipe-friction factor, and the routine adds blockage, incidence, clearance and exit
        /// terms.
        /// </summary>
        internal void LossesSuhrmann()
        {
            // define local working variables
            float AnnY, SurfaceAreaOverExitArea, RelRoughNess, rho2;
            float Wmean, lambda1, DeltalambdaSkinfric;
            float viscosity, kinVisc, reVel;
            float distance;

            // define incremental loop variables
            double loss_change, tempcheck;
            int counter;

            // Despite the name, this holds the exit blade span (shroud radius minus hub radius), a
            // length. It is added to H2 as a characteristic passage dimension.
            float AnnFlowArea = geom.R3shroud - geom.R3hub;

            // calc constants
            AnnY = geom.H2 + AnnFlowArea;
            // Wetted-surface to exit-area ratio approximated as 1.2·R2 over that passage
            // dimension.
            SurfaceAreaOverExitArea = 1.2f * geom.R2 / AnnY;
            // Sutherland's law for air. For T01 = 1000 K: 1000^1.5 = 31623, times 1.458e-6 gives
            // 0.0461, divided by 1110.4 gives about 4.15e-5 Pa·s.
            viscosity = 1.458e-6f * (float)Math.Pow(aero.T01, 1.5) / (aero.T01 + 110.4f);
            // Density from the inlet total conditions by the ideal gas law. It is used only for
            // the kinematic viscosity.
            rho2 = aero.P01 / (aero.T01 * aero.R);
            kinVisc = viscosity / rho2;
            RelRoughNess = geom.RoughNess / AnnY;
            // Reynolds number based on tip speed and inlet width H2.
            reVel = aero.U2 * geom.H2 / kinVisc;

            // calc mean relative velocity
            distance = geom.R2;
            // Average of the inlet relative speed and the mean of the shroud and hub exit relative
            // speeds.
            Wmean = (aero.W2 + (aero.W3shroud + aero.W3hub) / 2) / 2;

            // iterate to find resistance coeff
            loss_change = 1;
            // Initial guess of 0.05 for the friction factor.
            tempcheck = 5E-2;
            counter = 0;
            // Fixed-point solution of the Colebrook equation 1/√λ = −2·log10(ε/3.7 +
            // 2.51/(Re·√λ)). Each pass feeds the new λ back under the square root until the
            // relative change falls below 1e-6.
            while (loss_change > 1e-06)
            {
                lambda1 = (float)tempcheck;
                float temp = -2f * (float)Math.Log10(RelRoughNess / 3.7f + 2.51f / (reVel * (float)Math.Pow(tempcheck, 0.5f)));
                tempcheck = 1 / (temp * temp);
                loss_change = Math.Abs(((double)tempcheck - (double)lambda1) / (double)tempcheck);

                if (float.IsNaN((float)(tempcheck)))
                    throw new Exception("Divergence in skin friction loss calculation. Calculation unconverged.");
                counter++;
                if (counter > iterLimit)
                    throw new Exception("Maximum iterations exceeded in meanline calculation. Calculation unconverged.");
            }

            // Corrects the converged friction factor by a term that grows with Re^0.25 and with
            // the square root of the passage dimension over the tip diameter.
            DeltalambdaSkinfric = (float)tempcheck * (1 + 7.5E-2f * (float)Math.Pow(reVel, 2.5E-1)
                * (float)Math.Pow(AnnY / (2 * geom.R2), 0.5f));

            // calc skin friction loss
            lambda1 = DeltalambdaSkinfric * (float)Math.Pow(reVel * geom.R2 * geom.R2 / (distance * distance), 5E-2);
            // distance is set to R2, so the radius ratio inside the power term is 1 and the factor
            // reduces to Re^0.05.
            aero.FricLoss = lambda1 * SurfaceAreaOverExitArea * Wmean * Wmean / (aero.U2 * aero.U2);

            // residue blockage loss
            aero.LoadLoss = ((float)Math.Pow(aero.V2, 2) * geom.R2 * 2 / (geom.ImpellerNumber * distance) /
                ((float)Math.Pow(aero.U2, 2)));

            // incidence loss
            aero.IncLoss = (float)Math.Pow(aero.Ww2, 2) / 2 / ((float)Math.Pow(aero.U2, 2));

            // clearance loss
            float fa = 1.1f;
            float fe = 0.2f;
            // Clearance loss scales with the clearance ratio and the square root of a term in
            // Vw2³, the exit axial velocity and the exit annulus area. fa and fe enter through
            // fa/exp(R3shroud/R2) − fe, which must stay positive for the root to be real.
            aero.ClearLoss = (float)(0.6f * geom.ClearRatio * Math.Pow(4 * Math.PI *
                (geom.R3shroud * geom.R3shroud - geom.R3hub * geom.R3hub) * aero.Vw2 * aero.Vw2 * aero.Vw2 * aero.Vax3rms /
                (geom.H2 * geom.ImpellerNumber * geom.R2 * (fa / Math.Exp(geom.R3shroud / geom.R2) - fe) * (1 + aero.Rho2 / aero.Rho3rms)), 0.5)) /
                (aero.U2 * aero.U2);

            // exit loss
            aero.ExitLoss = (0.5f * (float)Math.Pow(aero.V3rms / aero.U2, 2));

            // Unlike the other correlation, this total includes a non-zero incidence term
            // Ww2²/(2·U2²).
            aero.TotalLoss = aero.FricLoss + aero.LoadLoss + aero.IncLoss + aero.ClearLoss + aero.ExitLoss;
        } // Suhrmann


        /// <summary>
        /// Linear fit of length ratio against specific speed through two fixed points, scaled
        /// inversely with blade count from a reference of 13. Example: Ns = 0.65 gives 0.35 +
        /// 0.594·0.102 ≈ 0.411, and 11 blades give 0.411·13/11 ≈ 0.486.
        /// </summary>
        internal float AxialLength(float Ns, int Z)
        {
            //
            // calculates the axial length between rotor inlet and exit
            // based on an HS curve fit (IGTI paper Shiaomori, Ishida 2001, Shin)
            //
            PointF pt1 = new PointF(0.547578f, 0.35f);
            PointF pt2 = new PointF(0.763223f, 0.478f);
            // Reference blade count for the fit. Fewer blades give a proportionally longer
            // impeller.
            int Z1 = 13;

            float L = (float)Utils.LinearInterp(pt1, pt2, Ns, false);
            L = L * Z1 / Z;

            return L;
        }

        /// <summary>
        /// Sets the inlet whirl equal to the tip speed, so the relative inlet whirl is zero. The
        /// exit whirl comes from the Euler work equation, and the exit Mach number, pressure and
        /// angle are iterated.
        /// </summary>
        internal void ZeroBetaInletCalc()
        {
            // this is assuming no swirl at the exit and zero beta angle at the impeller inlet
            aero.Vw2 = aero.U2;
            // Euler equation U2·Vw2 − U3·Vw3 = Cp·ΔT0. Example: U2 = 400, Cp·ΔT0 = 150000 and
            // U3rms = 200 give (160000 − 150000)/200 = 50 m/s.
            aero.Vw3rms = (aero.U2 * aero.Vw2 - aero.CpMean * aero.DeltaT0) / aero.U3rms;

            double delta = 1;
            double prev_P3rms;
            int counter = 0;
            // Starts from the exit totals and an assumed Mach number of 0.5; the first pass turns
            // these into a static state.
            aero.P3rms = aero.P03; // initialise calc
            aero.T3rms = aero.T03;
            aero.Mach3rms = 0.5f;
            while (delta > 1e-06)
            {
                prev_P3rms = aero.P3rms;

                aero.Cp3 = aero.Cp((float)(aero.T3rms));
                aero.Gamma3 = aero.Gamma(aero.T3rms);

                // Static temperature from T03/(1 + (γ−1)/2·M²), built in two steps.
                aero.T3rms = 1 + 0.5f * (aero.Gamma3 - 1) * aero.Mach3rms * aero.Mach3rms;
                aero.T3rms = aero.T03 / aero.T3rms;

                // this calculation places T03 on the z-axis, therefore we can assume isentropic flow,
                // i.e., T3/To3=(P3/Po3)^((gamma-1)/gamma)    (adiabatic)
                aero.P3rms = (float)Math.Pow(aero.T3rms / aero.T03, aero.Gamma3 / (aero.Gamma3 - 1));
                aero.P3rms = aero.P03 * aero.P3rms;

                aero.Rho3rms = aero.P3rms / (aero.R * aero.T3rms); // density at rms exit
                // tan α3 = ρ·Vw3·A3/m = Vw3/Vax3, since continuity gives Vax3 = m/(ρ·A3). The
                // angle therefore comes straight from the current density.
                aero.Alpha3 = (float)(180 / Math.PI * Math.Atan(aero.Rho3rms * aero.Vw3rms * geom.A3 / aero.Mass));
                aero.Mach3rms = (float)(Math.Sin(aero.Alpha3 * Math.PI / 180) * Math.Pow(aero.Gamma3 * aero.R * aero.T3rms, 0.5f));
                // Recovers the full speed as Vw3/sin α3 and divides it by the speed of sound,
                // giving the Mach number for the next pass.
                aero.Mach3rms = aero.Vw3rms / aero.Mach3rms;

                // Converges on the rms exit static pressure.
                delta = Math.Abs((aero.P3rms - prev_P3rms) / prev_P3rms);

                if (float.IsNaN((float)(delta)))
                    throw new Exception("Divergence in exit velocity calculation: zero beta inlet routine. Calculation unconverged.");
                counter++;
                if (counter > iterLimit)
                    throw new Exception("Maximum number of iterations exceeded in exit velocity calculation: zero beta inlet routine. Calculation unconverged.");
            }

            // Axial and total exit speeds follow from the converged whirl and angle. A zero
            // Alpha3, which happens when Vw3rms is zero, makes the tangent zero and this division
            // fails.
            aero.Vax3rms = (float)(aero.Vw3rms / Math.Tan(aero.Alpha3 * Math.PI / 180));
            aero.V3rms = (float)Math.Pow((aero.Vax3rms * aero.Vax3rms + aero.Vw3rms * aero.Vw3rms), 0.5);
        }

        /// <summary>
        /// Solves the exit state for a given exit angle: continuity gives the axial velocity, the
        /// angle gives the full speed and the Mach number, and both are iterated on the static
        /// pressure. Euler then sets the inlet whirl needed for the work.
        /// </summary>
        internal void StandardCalc()
        {
            double delta = 1f;
            int counter = 0;
            aero.P3rms = aero.P03;
            aero.T3rms = aero.T03;
            aero.Mach3rms = 0.5f;
            while (delta > 1e-06)
            {
                double prev_P3rms = aero.P3rms;

                aero.Cp3 = aero.Cp((float)(aero.T3rms));
                aero.Gamma3 = aero.Gamma(aero.T3rms);

                aero.T3rms = 1 + 0.5f * (aero.Gamma3 - 1) * aero.Mach3rms * aero.Mach3rms;
                aero.T3rms = aero.T03 / aero.T3rms;

                // this calculation places T03 on the z-axis, therefore we can assume isentropic flow,
                // i.e., T3/To3=(P3/Po3)^((gamma-1)/gamma)    (adiabatic)
                aero.P3rms = aero.P03 * (float)Math.Pow(aero.T3rms / aero.T03, aero.Gamma3 / (aero.Gamma3 - 1));

                aero.Rho3rms = aero.P3rms / (aero.R * aero.T3rms); // density at rms exit
                // Continuity through the exit annulus with the current density.
                aero.Vax3rms = aero.Mass / (aero.Rho3rms * geom.A3);
                if (aero.RelativeExit)
                {
                    // With a relative exit angle, the absolute whirl is U3 + Vax·tan β3, and the
                    // speed is the root of its square plus Vax², built over four lines.
                    aero.V3rms = (float)(aero.U3rms + aero.Vax3rms * Math.Tan(Math.PI * aero.Beta3 / 180));
                    aero.V3rms = aero.V3rms * aero.V3rms;
                    aero.V3rms = aero.V3rms + aero.Vax3rms * aero.Vax3rms;
                    aero.V3rms = (float)(Math.Pow(aero.V3rms, 0.5));
                }
                else
                    aero.V3rms = (float)(aero.Vax3rms / Math.Cos(Math.PI * aero.Alpha3 / 180));

                aero.Mach3rms = (float)(aero.V3rms / Math.Pow(aero.Gamma3 * aero.R * aero.T3rms, 0.5));
                delta = Math.Abs((aero.P3rms - prev_P3rms) / prev_P3rms);

                if (float.IsNaN((float)(delta)))
                    throw new Exception("Divergence in exit velocity calculation: standard routine. Calculation unconverged.");
                counter++;
                if (counter > iterLimit)
                    throw new Exception("Maximum number of iterations exceeded in exit velocity calculation: standard routine. Calculation unconverged.");
            }

            // Whirl from the converged axial velocity and whichever exit angle was given, matching
            // the branch used in the loop.
            if (aero.RelativeExit)
                aero.Vw3rms = aero.U3rms + aero.Vax3rms * (float)(Math.Tan(Math.PI * aero.Beta3 / 180));
            else
                aero.Vw3rms = aero.Vax3rms * (float)(Math.Tan(Math.PI * aero.Alpha3 / 180));

            // Euler equation solved for the inlet whirl. Example: Cp·ΔT0 = 150000, U3rms·Vw3rms =
            // 200·(−50) and U2 = 400 give (150000 − 10000)/400 = 350 m/s.
            aero.Vw2 = (aero.CpMean * aero.DeltaT0 + aero.U3rms * aero.Vw3rms) / aero.U2;
        }

        /// <summary>
        /// Inlet static state from the nozzle area. It starts at T2 = 0.5·T01, which keeps T01 − T2
        /// positive in the first pressure step.
        /// </summary>
        internal void HighSpeedAlphaCalc()
        {
            double prev_p2, delta;
            int counter=0;

            delta = 1f;
            aero.P2 = aero.P01;
            aero.T2 = 0.5f * aero.T01;
            while (delta > 1e-06)
            {
                prev_p2 = aero.P2;

                aero.Cp2 = aero.Cp((float)(aero.T2));
                aero.Gamma2 = aero.Gamma(aero.T2);

                // Combining V = m·R·T/(A·P) with T01 − T2 = V²/(2Cp) gives P2² =
                // R(γ−1)/(2γ)·(m/A)²·T2²/(T01 − T2). This and the next three lines build that
                // value and take its root.
                aero.P2 = 0.5f * aero.R * ((aero.Gamma2 - 1) / aero.Gamma2);
                aero.P2 = aero.P2 * (float)Math.Pow(aero.Mass / geom.NozzleArea, 2);
                aero.P2 = aero.P2 * (aero.T2 * aero.T2) / (aero.T01 - aero.T2);
                aero.P2 = (float)Math.Pow(aero.P2, 0.5);

                // New T2 from the nozzle efficiency: the actual temperature drop is EtaNozzle
                // times the isentropic drop to P2.
                aero.T2 = (float)Math.Pow(aero.P2 / aero.P01, (aero.Gamma2 - 1) / aero.Gamma2);
                aero.T2 = aero.T01 * (1 - aero.EtaNozzle * (1 - aero.T2));

                delta = Math.Abs((aero.P2 - prev_p2) / prev_p2);

                if (float.IsNaN((float)(delta)))
                    throw new Exception("Divergence in inlet velocity calculation: high speed routine. Calculation unconverged.");
                counter++;
                if (counter > iterLimit)
                    throw new Exception("Maximum iterations exceeded in inlet velocity calculation: high speed routine. Calculation unconverged.");
            }

            // Inlet speed from continuity with the converged pressure and temperature.
            aero.V2 = aero.Mass * aero.R * aero.T2 / (geom.NozzleArea * aero.P2);
        }

        /// <summary>
        /// Inlet static state starting near stagnation (T2 = 0.9·T01). Each pass takes P2 from the
        /// nozzle efficiency, V2 from continuity and a new T2 from the energy equation.
        /// </summary>
        internal void LowSpeedAlphaCalc()
        {
            double prev_P2;
            double delta = 1.0;
            int counter = 0;
            aero.P2 = aero.P01;
            // Starting at 0.9·T01 keeps 1 − (1 − T2/T01)/EtaNozzle positive on the first pass for
            // efficiencies above 0.1.
            aero.T2 = 0.9f * aero.T01;
            while (delta > 1e-06)
            {
                prev_P2 = aero.P2;

                aero.Cp2 = aero.Cp((float)(aero.T2));
                aero.Gamma2 = aero.Gamma(aero.T2);

                // If the temperature drop over EtaNozzle exceeds 1, this base goes negative and
                // the fractional power becomes NaN, which the check below reports.
                aero.P2 = 1 - (1 - aero.T2 / aero.T01) / aero.EtaNozzle;

                aero.P2 = (float)Math.Pow(aero.P2, aero.Gamma2 / (aero.Gamma2 - 1));

                aero.P2 = aero.P01 * aero.P2;
                aero.V2 = aero.Mass * aero.R * aero.T2 / (geom.NozzleArea * aero.P2);
                aero.T2 = aero.T01 - 0.5f * (aero.Gamma2 - 1) * (aero.V2 * aero.V2) / (aero.Gamma2 * aero.R);

                delta = Math.Abs((aero.P2 - prev_P2) / prev_P2);

                if (float.IsNaN((float)(delta)))
                    throw new Exception("Divergence in inlet velocity calculation: low speed routine. Calculation unconverged.");
                counter++;
                if (counter > iterLimit)
                    throw new Exception("Maximum iterations exceeded in inlet velocity calculation: low speed routine. Calculation unconverged.");
            }
        }
        
        /// <summary>
        /// Builds the meridional flow path in (axial X, radius Y) coordinates. It sets seven hub
        /// and seven shroud points (indices 0–6), one arc per wall joining the radial inlet to the
        /// axial exit, four-point control polygons for the curved parts and exit extensions, and
        /// two-point inlet segments.
        /// </summary>
        internal void CalcDuctGeom()
        {
            try
            {
                //
                // generate points on turbine flow annulus
                {
                    // Hub inlet runs radially at X = 0 from R2 + H2 down to R2. Hub[5] is the exit
                    // at 2·R2·ImpellerLength, and Hub[6] extends it axially by one blade span.
                    geom.Hub[0].X = 0;
                    geom.Hub[0].Y = geom.R2 + geom.H2;
                    geom.Hub[1].X = 0;
                    geom.Hub[1].Y = geom.R2;
                    geom.Hub[5].X = 2 * geom.R2 * geom.ImpellerLength;
                    geom.Hub[5].Y = geom.R3hub;
                    geom.Hub[6].X = geom.Hub[5].X + (geom.R3shroud - geom.R3hub);
                    geom.Hub[6].Y = geom.R3hub;
               
                    // Corner formed by the inlet line X = 0 and a line rising from Hub[5] at
                    // DraftExit degrees. The hub arc is fitted into this corner.
                    float xint = geom.Hub[1].X;
                    float yint = geom.Hub[5].Y + ((geom.Hub[5].X - geom.Hub[1].X) *
                        (float)Math.Tan(Utils.DegreesToRadians(geom.DraftExit)));
                    geom.HubIntPnt = new PointF(xint, yint);
                    
                    // The arc centre sits halfway between the corner and R2 in radius, on the line
                    // from the corner at half of 90 − DraftExit.
                    float y = geom.HubIntPnt.Y + 0.5f * (geom.Hub[1].Y - geom.HubIntPnt.Y);
                    float x = geom.HubIntPnt.X + (y - geom.HubIntPnt.Y) /
                        (float)Math.Tan(Utils.DegreesToRadians(0.5f * (90 - geom.DraftExit)));
                    // If the centre would fall past the exit X, it is clamped onto X = Hub[5].X
                    // and Y is recomputed along the same bisector.
                    if (x > geom.Hub[5].X) // must always go all the way into r3hub
                    {
                        x = geom.Hub[5].X;
                        y = geom.HubIntPnt.Y + (x - geom.HubIntPnt.X) *
                            (float)Math.Tan(Utils.DegreesToRadians(0.5f * (90 - geom.DraftExit)));
                    }

                    geom.HubArcCentre = new PointF(x, y);

                    // The radius equals the centre's axial distance from the inlet line, so the
                    // arc is tangent to it at Hub[2].
                    geom.HubArcRadius = geom.HubArcCentre.X - geom.Hub[1].X;
                    geom.Hub[2].X = geom.Hub[1].X;
                    geom.Hub[2].Y = geom.HubArcCentre.Y;
                    // Hub[3] and Hub[4] lie on the arc at the bisector angle and at DraftExit,
                    // giving the mid and exit ends of the bend.
                    geom.Hub[3].X = geom.HubArcCentre.X - geom.HubArcRadius *
                        (float)Math.Cos(Utils.DegreesToRadians(0.5f * (90 - geom.DraftExit)));
                    geom.Hub[3].Y = geom.HubArcCentre.Y - geom.HubArcRadius *
                        (float)Math.Sin(Utils.DegreesToRadians(0.5f * (90 - geom.DraftExit)));
                    geom.Hub[4].X = geom.HubArcCentre.X - geom.HubArcRadius *
                        (float)Math.Sin(Utils.DegreesToRadians(geom.DraftExit)); ;
                    geom.Hub[4].Y = geom.HubArcCentre.Y - geom.HubArcRadius *
                        (float)Math.Cos(Utils.DegreesToRadians(geom.DraftExit));

                    // The shroud inlet is offset axially by H2 from the hub, so the inlet passage
                    // is H2 wide. Shr[5] and Shr[6] follow the hub pattern at R3shroud.
                    geom.Shr[0].X = geom.H2;
                    geom.Shr[0].Y = geom.R2 + geom.H2;
                    geom.Shr[1].X = geom.H2;
                    geom.Shr[1].Y = geom.R2;
                    geom.Shr[5].X = 2 * geom.R2 * geom.ImpellerLength;
                    geom.Shr[5].Y = geom.R3shroud;
                    geom.Shr[6].X = geom.Shr[5].X + (geom.R3shroud - geom.R3hub);
                    geom.Shr[6].Y = geom.R3shroud;

                    // Corner formed by the exit line Y = R3shroud and a line leaving Shr[1] at
                    // DraftInlet from the radial.
                    xint = geom.Shr[1].X + ((geom.Shr[1].Y - geom.Shr[5].Y) * (float)
                        Math.Tan(Utils.DegreesToRadians(geom.DraftInlet)));
                    yint = geom.Shr[5].Y;
                    geom.ShrIntPnt = new PointF(xint, yint);

                    // Trial centre X at 45% of the axial distance from the shroud inlet to the
                    // exit.
                    x = geom.Shr[1].X + 0.45f * (geom.Shr[5].X - geom.Shr[1].X);
                    y = geom.ShrIntPnt.Y + (x - geom.ShrIntPnt.X) /
                        (float)Math.Tan(Utils.DegreesToRadians(0.5f * (90 - geom.DraftInlet)));

                    // If the centre would rise above R2, it is clamped to R2 and X is recomputed
                    // along the bisector.
                    if (y > geom.Shr[1].Y) // must always go all the way to the top
                    {
                        y = geom.Shr[1].Y;
                        x = geom.ShrIntPnt.X + (y - geom.ShrIntPnt.Y) *
                            (float)Math.Tan(Utils.DegreesToRadians(0.5f * (90 - geom.DraftInlet)));
                    }
                    geom.ShrArcCentre = new PointF(x, y);
                    // The radius equals the centre's height above the exit line, so the arc meets
                    // it tangentially at Shr[4], directly below the centre.
                    geom.ShrArcRadius = geom.ShrArcCentre.Y - geom.Shr[5].Y;
                    geom.Shr[4].X = geom.ShrArcCentre.X;
                    geom.Shr[4].Y = geom.Shr[5].Y;
                    geom.Shr[3].X = geom.ShrArcCentre.X - geom.ShrArcRadius *
                        (float)Math.Sin(Utils.DegreesToRadians(0.5f * (90 - geom.DraftInlet)));
                    geom.Shr[3].Y = geom.ShrArcCentre.Y - geom.ShrArcRadius *
                        (float)Math.Cos(Utils.DegreesToRadians(0.5f * (90 - geom.DraftInlet)));
                    geom.Shr[2].X = geom.ShrArcCentre.X - geom.ShrArcRadius *
                        (float)Math.Cos(Utils.DegreesToRadians(geom.DraftInlet));
                    geom.Shr[2].Y = geom.ShrArcCentre.Y - geom.ShrArcRadius *
                        (float)Math.Sin(Utils.DegreesToRadians(geom.DraftInlet));

                    // define control polygons for CAD geometry

                    // hub
                    float AngBeta = 90 - geom.DraftExit;
                    // Offset along each end tangent for the control points, 2·sin(θ/2)·r/(1 +
                    // 2·cos(θ/2)) with θ the turning angle. For θ = 90° it is about 0.586·r.
                    float utility3 = (float)(2 * Math.Sin(Utils.DegreesToRadians(0.5 * AngBeta)) *
                        geom.HubArcRadius / (1 + 2 * Math.Cos(Utils.DegreesToRadians(0.5 * AngBeta))));
                    geom.HubCtrl[0] = geom.Hub[1];
                    geom.HubCtrl[1].X = geom.Hub[2].X;
                    geom.HubCtrl[1].Y = geom.Hub[2].Y - utility3;
                    geom.HubCtrl[2].X = geom.Hub[4].X - (float)(utility3 * Math.Sin(Utils.DegreesToRadians(AngBeta)));
                    geom.HubCtrl[2].Y = geom.Hub[4].Y + (float)(utility3 * Math.Cos(Utils.DegreesToRadians(AngBeta)));
                    geom.HubCtrl[3] = geom.Hub[5];
                    AngBeta = 90 - geom.DraftInlet;
                    utility3 = (float)(2 * Math.Sin(Utils.DegreesToRadians(0.5 * AngBeta)) *
                        geom.ShrArcRadius / (1 + 2 * Math.Cos(Utils.DegreesToRadians(0.5 * AngBeta))));

                    geom.ShrCtrl[0] = geom.Shr[1];
                    geom.ShrCtrl[1].X = geom.Shr[2].X + (float)(utility3 * Math.Cos(Utils.DegreesToRadians(AngBeta)));
                    geom.ShrCtrl[1].Y = geom.Shr[2].Y - (float)(utility3 * Math.Sin(Utils.DegreesToRadians(AngBeta)));
                    geom.ShrCtrl[2].X = geom.Shr[4].X - utility3;
                    geom.ShrCtrl[2].Y = geom.Shr[4].Y;
                    geom.
                        ShrCtrl[3] = geom.Shr[5];

                    // The hub exit extension dips to 95% of R3hub. Its second control point stays
                    // on the DraftExit line and its third is midway, in X, to the end point.
                    geom.HubOutCtrl[0] = geom.Hub[5];
                    geom.HubOutCtrl[3].X = geom.Hub[6].X;
                    geom.HubOutCtrl[3].Y = geom.HubOutCtrl[0].Y * 0.95f;
                    geom.HubOutCtrl[1].Y = geom.HubOutCtrl[3].Y;
                    geom.HubOutCtrl[1].X = geom.HubOutCtrl[0].X + (float)((geom.HubOutCtrl[0].Y - geom.HubOutCtrl[1].Y) /
                        Math.Tan(Utils.DegreesToRadians(geom.DraftExit)));
                    geom.HubOutCtrl[2].X = 0.5f * (geom.HubOutCtrl[1].X + geom.HubOutCtrl[3].X);
                    geom.HubOutCtrl[2].Y = geom.HubOutCtrl[3].Y;

                    geom.ShrOutCtrl[0] = geom.Shr[5];
                    geom.ShrOutCtrl[3].X = geom.Shr[6].X;
                    // The shroud exit extension rises to 105% of R3shroud, with inner control
                    // points at the thirds in X.
                    geom.ShrOutCtrl[3].Y = geom.ShrOutCtrl[0].Y * 1.05f;
                    geom.ShrOutCtrl[1].X = geom.ShrOutCtrl[0].X * 2 / 3 + geom.ShrOutCtrl[3].X * 1.0f / 3;
                    geom.ShrOutCtrl[1].Y = geom.ShrOutCtrl[0].Y;
                    geom.ShrOutCtrl[2].X = geom.ShrOutCtrl[0].X * 1.0f / 3 + geom.ShrOutCtrl[3].X * 2 / 3;
                    geom.ShrOutCtrl[2].Y = geom.ShrOutCtrl[3].Y;

                    // Inlet segments are straight, so the first two wall points are enough.
                    geom.HubInCtrl[0] = geom.Hub[0];
                    geom.HubInCtrl[1] = geom.Hub[1];
                    geom.ShrInCtrl[0] = geom.Shr[0];
                    geom.ShrInCtrl[1] = geom.Shr[1];
                }
            }
            catch (Exception e)
            {
                // Wraps any failure, including an array index outside the wall arrays, with the
                // original kept as the inner exception.
                throw new Exception("Error calculating annulus geometry", e);
            }

        } // CalcDuctGeom
       
        /// <summary>
        /// Fills only the hub curve (index 0) and the shroud curve (index nSpan − 1); the spans
        /// between are left as they were. Exit angles are scaled from Beta3 as tan θ =
        /// (r/R3rms)·tan β3. For example, a hub at 0.557 of the rms radius with β3 = −60° gives
        /// about −44°.
        /// </summary>
        internal void CalcBladeGeomRadial(int nSpan)
        {
            try
            {
                //
                // CalcBladegeom for a RADIAL-intersecting spanwise distribution
                //
                float beta3 = aero.Beta3;
                float thetaHub = (float)(Utils.RadiansToDegrees(Math.Atan((geom.R3hub / geom.R3rms) * Math.Tan(Utils.DegreesToRadians(beta3)))));
                float thetaShrd = (float)(Utils.RadiansToDegrees(Math.Atan((geom.R3shroud / geom.R3rms) * Math.Tan(Utils.DegreesToRadians(beta3)))));
                float thetaRms = 0;

                // Hub CLs spanwise shape
                {
                    // meridional record

                    PointF[] pt = new PointF[5];
                    int i;
                    for (i = 0; i < 5; i++)
                        pt[i] = geom.Hub[i + 1];

                    // The meridional curve passes through hub points 1–5, from the bottom of the
                    // inlet to the exit.
                    geom.SpanMerCurve[0] = new mdef(pt);

                    // angular record
                    PointF[] mrp = new PointF[5];
                    for (i = 0; i < 5; i++)
                        mrp[i] = new PointF(0, 0);
                    // Adds 10% of the angle difference at the quarter point and subtracts it at
                    // the three-quarter point, bowing the hub curve. With thetaRms = 0 and
                    // thetaHub = −44 the quarter points become −6.6 and −37.4 instead of −11 and
                    // −33.
                    float utility5 =  .10f * (thetaRms - thetaHub);
                    mrp[0].X = 0;
                    mrp[0].Y = thetaRms;
                    mrp[1].X = 0.25f;
                    mrp[1].Y = thetaRms * 0.75f + thetaHub * 0.25f + utility5;
                    mrp[2].X = 0.50f;
                    mrp[2].Y = thetaRms * 0.50f + thetaHub * 0.50f;
                    mrp[3].X = 0.75f;
                    mrp[3].Y = thetaRms * 0.25f + thetaHub * 0.75f - utility5;
                    mrp[4].X = 1f;
                    mrp[4].Y = thetaHub;

                    geom.SpanAngCurve[0] = new adef(mrp, geom.SpanMerCurve[0].MaxMprime, 0);
                    
                }

                // Shrd CLs spanwise shape
                {
                    // meridional record

                    PointF[] pt = new PointF[5];
                    int i;
                    for (i = 0; i < 5; i++)
                        pt[i] = geom.Shr[i + 1];

                    // nSpan must be at least 2. With nSpan = 1 this index is 0 and the shroud
                    // curve overwrites the hub curve.
                    geom.SpanMerCurve[nSpan - 1] = new mdef(pt);

                    // angular record
                    PointF[] mrp = new PointF[5];
                    for (i = 0; i < 5; i++)
                        mrp[i] = new PointF(0, 0);

                    mrp[0].X = 0;
                    mrp[0].Y = thetaRms;
                    mrp[1].X = 0.25f;
                    // The shroud angles vary linearly from thetaRms to thetaShrd, with no bow
                    // term.
                    mrp[1].Y = thetaRms * 0.75f + thetaShrd * 0.25f;
                    mrp[2].X = 0.50f;
                    mrp[2].Y = thetaRms * 0.50f + thetaShrd * 0.50f;
                    mrp[3].X = 0.75f;
                    mrp[3].Y = thetaRms * 0.25f + thetaShrd * 0.75f;
                    mrp[4].X = 1f;
                    mrp[4].Y = thetaShrd;

                    geom.SpanAngCurve[nSpan - 1] = new adef(mrp, geom.SpanMerCurve[nSpan - 1].MaxMprime, 0);

                } // shrd calcs
            }
            catch (Exception e)
            {
                throw new Exception("Error calculating blade geometry", e); ;
            }
        } // CalcBladeGeomRadial

        /// <summary>
        /// Equal-angle distribution. It builds the shroud and hub curves, bends the hub curve until
        /// its trailing-edge angle matches the shroud's within 0.1, then fills every intermediate
        /// span by linear interpolation between the two.
        /// </summary>
        internal void CalcBladeGeom(int nSpan)
        {
            try // to calculate blade geometry
            {
                //
                // CalcBladegeom for an EQUAL-ANGLE spanwise distribution
                //
                float BetaHub = 0;
                // As written, BetaShrd holds the hub exit angle and BetaMean the shroud exit
                // angle. The shroud curve therefore ends at Beta3shroud, the hub curve at
                // Beta3hub, and both start at zero.
                float BetaShrd = aero.Beta3hub;
                float BetaMean = aero.Beta3shroud;
                float utility11 = 0.0f;
                float utility13 = 0.0f;
                int i;

                // Shrd CLs spanwise shape
                // meridional record
                PointF[] ptShrd = new PointF[5];
                for (i = 0; i < 5; i++)
                    ptShrd[i] = geom.Shr[i + 1];

                geom.SpanMerCurve[nSpan - 1] = new mdef(ptShrd);

                // angular record
                PointF[] mrpShrd = new PointF[5];
                for (i = 0; i < 5; i++)
                    mrpShrd[i] = new PointF(0, 0);

                mrpShrd[0].X = 0;
                mrpShrd[0].Y = BetaHub;
                mrpShrd[1].X = 0.25f;
                // utility11 stays 0 in this method, so the shroud angle distribution is linear.
                mrpShrd[1].Y = (BetaHub * 0.75f + BetaMean * 0.25f) * (1 - utility11);
                mrpShrd[2].X = 0.50f;
                mrpShrd[2].Y = (BetaHub * 0.50f + BetaMean * 0.50f) * (1 - 1.5f * utility11);
                mrpShrd[3].X = 0.75f;
                mrpShrd[3].Y = (BetaHub * 0.25f + BetaMean * 0.75f) * (1 - utility11);
                mrpShrd[4].X = 1f;
                mrpShrd[4].Y = BetaMean;

                geom.SpanAngCurve[nSpan - 1] = new adef(mrpShrd, geom.SpanMerCurve[nSpan - 1].MaxMprime, 0);

                // Hub CLs spanwise shape
                // meridional record
                PointF[] ptHub = new PointF[5];
                for (i = 0; i < 5; i++)
                    ptHub[i] = geom.Hub[i + 1];

                geom.SpanMerCurve[0] = new mdef(ptHub);

                // angular record
                PointF[] mrpHub = new PointF[5];
                for (i = 0; i < 5; i++)
                    mrpHub[i] = new PointF(0, 0);

                mrpHub[0].X = 0;
                mrpHub[0].Y = BetaHub;
                mrpHub[1].X = 0.25f;
                mrpHub[1].Y = (BetaHub * 0.75f + BetaShrd * 0.25f) * (1 - utility13);
                mrpHub[2].X = 0.50f;
                mrpHub[2].Y = (BetaHub * 0.50f + BetaShrd * 0.50f) * (1 - 1.5f * utility13);
                mrpHub[3].X = 0.75f;
                mrpHub[3].Y = (BetaHub * 0.25f + BetaShrd * 0.75f) * (1 - utility13);
                mrpHub[4].X = 1f;
                mrpHub[4].Y = BetaShrd;

                geom.SpanAngCurve[0] = new adef(mrpHub, geom.SpanMerCurve[0].MaxMprime, 0);

                // calculate lean needed
                // and progressively adjust it down
				int counter;
                // Lean is the difference in trailing-edge angle between the hub and shroud curves.
                // The loop raises utility13 in steps of 0.2, which scales down the hub
                // quarter-point angles, until the lean is within 0.1.
                float LeanNeeded = geom.SpanAngCurve[0].TEtheta - geom.SpanAngCurve[nSpan - 1].TEtheta;
                float LeanChange = LeanNeeded;
                float Step = 0.2f;
                counter = 0;
                while (Math.Abs(LeanNeeded) > 0.1)
                {
                    LeanChange = LeanNeeded;
                    utility13 += Step;

                    mrpHub[1].Y = (BetaHub * 0.75f + BetaShrd * 0.25f) * (1 - utility13);
                    mrpHub[2].Y = (BetaHub * 0.50f + BetaShrd * 0.50f) * (1 - 1.5f * utility13);
                    mrpHub[3].Y = (BetaHub * 0.25f + BetaShrd * 0.75f) * (1 - utility13);
                    geom.SpanAngCurve[0] = new adef(mrpHub, geom.SpanMerCurve[0].MaxMprime, 0);

                    LeanNeeded = geom.SpanAngCurve[0].TEtheta - geom.SpanAngCurve[nSpan - 1].TEtheta;

                    counter++;
                    // At the cap, the last hub curve is kept and LeanWarning is set instead of
                    // throwing.
                    if (counter > iterLimit)
                    {
                        this.leanWarning = true;
                        break;
                    }

                    // If a step made the lean larger, the step is reversed and halved, 0.2 then
                    // −0.1 then 0.05, so the search homes in.
                    if (System.Math.Abs(LeanNeeded) > System.Math.Abs(LeanChange))
                        Step = -0.5f * Step;  // if lean change is making it worse, back-step
                }

                // generate the inbetween ones too
                
                PointF[] pt2 = new PointF[5];
                // Intermediate meridional curves blend hub and shroud points by the fraction
                // id/(nSpan − 1). With nSpan = 5, span 1 is 75% hub and 25% shroud.
                for (int id = 1; id < nSpan - 1; id++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        pt2[j] = new PointF
                            ((1f - id / (nSpan - 1f)) * ptHub[j].X + id / (nSpan - 1f) * ptShrd[j].X,
                             (1f - id / (nSpan - 1f)) * ptHub[j].Y + id / (nSpan - 1f) * ptShrd[j].Y);
                    }
                    geom.SpanMerCurve[id] = new mdef(pt2);
                }

                PointF[] pt3 = new PointF[5];
                // The angle curves blend the lean-adjusted hub points with the shroud points by
                // the same fractions.
                for (int id = 1; id < nSpan - 1; id++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        pt3[j] = new PointF
                            ((1f - id / (nSpan - 1f)) * mrpHub[j].X + id / (nSpan - 1f) * mrpShrd[j].X,
                             (1f - id / (nSpan - 1f)) * mrpHub[j].Y + id / (nSpan - 1f) * mrpShrd[j].Y);
                    }
                    geom.SpanAngCurve[id] = new adef(pt3, geom.SpanMerCurve[id].MaxMprime, 0);
                }
            }
            catch (Exception e)
            {
                // Wraps failures from the curve constructors or the array indexing with the cause
                // attached.
                throw new Exception("Error calculating blade geometry", e); ;
            }

        } // CalcBladeGeom


        /// <summary>
        /// Writes one "X   Y   0.0" line per point, with numbers formatted in the current culture.
        /// FileMode.Create truncates any existing file.
        /// </summary>
        internal void WritePoints(string filename, PointF[] points)
        {
            using (FileStream fstream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                StreamWriter stream = new StreamWriter(fstream);
                stream.BaseStream.Seek(0, System.IO.SeekOrigin.Begin); // overwrite existing file

                for (int i = 0; i < points.Length; i++)
                    stream.WriteLine(points[i].X.ToString() + "   " + points[i].Y.ToString() + "   0.0");

                // The StreamWriter is never disposed, so this flush is what gets the buffered text
                // into the file before the stream closes.
                stream.Flush();
                fstream.Close();
            }
        }

        /// <summary>
        /// Exposes the same objects passed to the constructor, which now hold all the calculated
        /// values.
        /// </summary>
        internal aerodynamics Aero { get { return this.aero; } }
        internal geometry Geom { get { return this.geom; } }
        /// <summary>
        /// True once a lean search in CalcBladeGeom has reached the iteration cap on this instance.
        /// </summary>
        internal bool LeanWarning { get { return this.leanWarning; } }

    } // Turbine
}
