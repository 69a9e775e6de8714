/*
 * Holds the point-value inputs, options and results of one aerodynamic calculation, and supplies
 * the gas properties that calculation needs. The constructor copies every input and option once
 * and picks r. Most inputs are then read-only, while the flow angles, the inlet flag, Eta and
 * every result field have setters so calling code can fill them in step by step. Cp(double t)
 * picks one of three sources: a temperature polynomial with no fuel, the same polynomial with a
 * fuel share from afr, or a constant user value. Gamma builds its ratio from that Cp and r, so
 * both depend on options fixed at construction.
 */
using System;

namespace Melmedex.TurboSystem.RTDCore
{
    //aerodynamic input and output (point values without profile)
    internal class aerodynamics
    {
        //Inputs
        private float t01;
        private float p01;
        private float mass;
        private float expRatio;
        private float omega;
        private float speedRatio;
        private float etaUser;
        /// <summary>
        /// Used only when afrOpt is set and airOpt is not, where Cp(double) turns it into the fuel
        /// share 1/afr.
        /// </summary>
        private float afr;
        /// <summary>
        /// Returned by Cp(double) when neither airOpt nor afrOpt is set; temperature is then
        /// ignored, so Gamma is constant for every t.
        /// </summary>
        private float cpUser;
        /// <summary>
        /// Reaches r only when fixedOpt is true; otherwise it is stored and nothing in this class
        /// reads it again.
        /// </summary>
        private float rUser;

        /// <summary>
        /// The inlet flag and angles start as the constructor's user values but have setters, so
        /// later steps can overwrite them and the user values are not kept anywhere else.
        /// </summary>
        private bool relativeInlet;
        private float alpha2;
        private float beta2;

        /// <summary>
        /// Unlike relativeInlet, this flag has no setter and keeps its constructor value for the
        /// object's lifetime.
        /// </summary>
        private bool relativeExit;
        private float alpha3;
        private float beta3;

        //Options
        private bool zeroBetaInlet;
        /// <summary>
        /// Checked before afrOpt in Cp(double), so when both are true the afr-based fuel share is
        /// ignored and the no-fuel curve is used.
        /// </summary>
        private bool calcInletAlpha;
        private bool airOpt;
        private bool afrOpt;
        /// <summary>
        /// Decides only how r is chosen in the constructor; Cp(double) never reads it, so a fixed r
        /// can still be paired with a temperature-dependent Cp.
        /// </summary>
        private bool fixedOpt;
        private bool highSpeed;
        private bool etaUserOpt;

        /// <summary>
        /// Not set by the constructor, so it reads 0 until assigned through Eta.
        /// </summary>
        private float eta;
        private int etaCorrel;
        private float etaNozzle;

        //Outputs
        private float gamma2;
        private float gamma3;
        private float gammaMean;
        private float cp2;
        private float cp3;
        private float cpMean;
        /// <summary>
        /// Subtracted from Cp in Gamma; set once in the constructor and exposed without a setter.
        /// </summary>
        private float r;
        private float deltaT0isen;
        private float deltaT0;
        private float tmean;
        private float c0;
        private float u2;
        private float p03;
        private float t03;

        //Off Design Outputs
        private float u3rms;
        private float mach3rms;
        private float t3rms;
        private float p3rms;
        private float rho3rms;
        private float vax3rms;
        private float v3rms;
        private float vw3rms;
        private float vw2;
        private float vr2;
        private float v2;
        private float t2;
        private float mach2;
        private float p2;
        private float rho2;
        private float ww2;
        private float w2;
        private float machRel2;
        private float u3shroud;
        private float ww3shroud;
        private float w3shroud;
        private float machRel3shroud;
        private float beta3shroud;
        private float ww3rms;
        private float u3hub;
        private float ww3hub;
        private float beta3hub;
        private float w3hub;
        private float chokeFactor;
        private float nozChkFlow;
        private float nozChkRatio;
        private float ovrChkFlow;
        private float ovrChkRatio;
        private float relVelRatShroud;

        private float flowCoeff;
        private float expRatioTs;
        private float mrootToverP;
        private float power;
        private float reaction;
        private float deltaTsIsen;
        private float speedRatioStatic;
        private float loading;
        private float ns;
        private float p02;
        private float etaStageTT;
        private float etaStageTS;
        private float etaImpTT;
        private float etaImpTS;
        private float etaImpTSCalc;
        private float etaStageTTCalc;

        private float fricLoss;
        private float loadLoss;
        private float clearLoss;
        private float incLoss;
        private float exitLoss;
        private float totalLoss;

        /// <summary>
        /// Copies all inputs and options; the only derived step is choosing r. The angle arguments
        /// land in the same fields that the Alpha2/Beta2/Alpha3/Beta3 setters later write.
        /// </summary>
        internal aerodynamics(float t01, float p01, float mass, float expRatio, float omega, float speedRatio, float etaUser, float afr, float cpUser, float rUser, bool relativeInlet, float alpha2User, float beta2User, bool relativeExit, float alpha3User, float beta3User, bool zeroBetaInlet, bool calcInletAlpha, bool airOpt, bool afrOpt, bool fixedOpt, bool highSpeed, bool etaUserOpt, int etaCorrel, float etaNozzle)
        {
            this.t01 = t01;
            this.p01 = p01;
            this.mass = mass;
            this.expRatio = expRatio;
            this.omega = omega;
            this.speedRatio = speedRatio;
            this.etaUser = etaUser;
            this.afr = afr;
            this.cpUser = cpUser;
            this.rUser = rUser;
            // With fixedOpt true r takes rUser; otherwise r is the constant 287.1 whatever rUser
            // holds, so fixedOpt false with rUser 300 still gives r = 287.1.
            if (fixedOpt)
                this.r = rUser;
            else
                this.r = 287.1f;
            this.relativeInlet = relativeInlet;
            this.alpha2 = alpha2User;
            this.beta2 = beta2User;
            this.relativeExit = relativeExit;
            this.alpha3 = alpha3User;
            this.beta3 = beta3User;
            this.zeroBetaInlet = zeroBetaInlet;
            this.calcInletAlpha = calcInletAlpha;
            this.airOpt = airOpt;
            this.afrOpt = afrOpt;
            this.fixedOpt = fixedOpt;
            this.highSpeed = highSpeed;
            this.etaUserOpt = etaUserOpt;
            this.etaCorrel = etaCorrel;
            this.etaNozzle = etaNozzle;

        }

        /// <summary>
        /// Evaluates two temperature polynomials and blends them by fuel share: A alone gives the
        /// result when q is 0, B is weighted by q/(1+q), and the sum is scaled by 4186.8. Example:
        /// q = 0.02 gives a B weight of 0.02/1.02 ≈ 0.0196.
        /// </summary>
        private double Cp(double t, double q) //q = mass fraction of fuel fo air. 
        {
            // Scales t so the coefficients act on thousandths: t = 800 is evaluated as 0.8. t is a
            // value parameter, so the caller's variable is unchanged.
            t /= 1000.0;
            double A = 0.23701
                      + 0.056632 * t
                      - 0.442378 * Math.Pow(t, 2.0)
                       + 1.452936 * Math.Pow(t, 3.0)
                       - 2.12428 * Math.Pow(t, 4.0)
                       + 1.695116 * Math.Pow(t, 5.0)
                       - 0.7726008 * Math.Pow(t, 6.0)
                       + 0.18978 * Math.Pow(t, 7.0)
                       - 0.019555 * Math.Pow(t, 8.0);

            // B is one degree lower than A and contributes nothing when q is 0, which is the
            // airOpt path.
            double B = -0.1717
                      + 2.0893 * t
                      - 3.78885 * Math.Pow(t, 2.0)
                       + 4.12107 * Math.Pow(t, 3.0)
                       - 2.4443 * Math.Pow(t, 4.0)
                       + 0.73607 * Math.Pow(t, 5.0)
                       - 0.08625 * Math.Pow(t, 6.0)
                       - 0.000938 * Math.Pow(t, 7.0);

            //Cp in Joule/kg-K
            return (4186.8 * (A + B * (q / (1.0 + q))));
        }

        /// <summary>
        /// Narrows the double from the two-argument overload to float; cpUser is returned
        /// unchanged.
        /// </summary>
        public float Cp(double t)
        {
            // Priority order: airOpt uses zero fuel, else afrOpt uses fuel share 1/afr, else the
            // constant cpUser. Example: afr = 50 gives q = 0.02.
            if (airOpt)
                return (float)Cp(t, 0.0);
            else if (afrOpt)
                return (float)Cp(t, 1.0 / afr);
            else
                return cpUser;
        }
        /// <summary>
        /// Returns Cp/(Cp - r) at temperature t, calling Cp(t) twice with the same argument.
        /// Example: Cp = 1000 and r = 250 give 1000/750 ≈ 1.333. The result is finite only while
        /// Cp(t) differs from r, and exceeds 1 when Cp is larger than a positive r.
        /// </summary>
        public float Gamma(double t)
        {
            return (float)(Cp(t)) / (Cp(t) - r);
        }

        internal float T01
        {
            get { return t01; }
        }

        internal float P01
        {
            get { return p01; }
        }

        internal float Mass
        {
            get { return mass; }
        }

        internal float ExpRatio
        {
            get { return expRatio; }
        }

        internal float Omega
        {
            get { return omega; }
        }

        internal float SpeedRatio
        {
            get { return speedRatio; }
        }

        internal float EtaUser
        {
            get { return etaUser; }
        }

        /// <summary>
        /// Unlike RelativeExit, this flag can be switched after construction.
        /// </summary>
        internal bool RelativeInlet
        {
            get { return relativeInlet; }
            set { relativeInlet = value; }
        }

        /// <summary>
        /// Starts as alpha2User; setting it overwrites that value and no copy is kept.
        /// </summary>
        internal float Alpha2
        {
            get { return alpha2; }
            set { alpha2 = value; }
        }

        internal float Beta2
        {
            get { return beta2; }
            set { beta2 = value; }
        }

        internal bool RelativeExit
        {
            get { return relativeExit; }
        }

        internal float Alpha3
        {
            get { return alpha3; }
            set { alpha3 = value; }
        }

        internal float Beta3
        {
            get { return beta3; }
            set { beta3 = value; }
        }

        internal bool ZeroBetaInlet
        {
            get { return zeroBetaInlet; }
        }

        internal bool CalcInletAlpha
        {
            get { return calcInletAlpha; }
        }

        internal bool HighSpeed
        {
            get { return highSpeed; }
        }

        internal bool EtaUserOpt
        {
            get { return etaUserOpt; }
        }

        /// <summary>
        /// Reads 0 until set, since the constructor never assigns it.
        /// </summary>
        internal float Eta
        {
            get { return eta; }
            set { eta = value; }
        }

        internal int EtaCorrel
        {
            get { return etaCorrel; }
        }

        internal float EtaNozzle
        {
            get { return etaNozzle; }
        }

        /// <summary>
        /// From here on the result properties are plain get/set pairs with no checks. They hold 0
        /// until assigned, and no method in this class computes them.
        /// </summary>
        internal float Gamma2
        {
            get { return gamma2; }
            set { gamma2 = value; }
        }

        internal float Gamma3
        {
            get { return gamma3; }
            set { gamma3 = value; }
        }

        internal float GammaMean
        {
            get { return gammaMean; }
            set { gammaMean = value; }
        }

        internal float Cp2
        {
            get { return cp2; }
            set { cp2 = value; }
        }

        internal float Cp3
        {
            get { return cp3; }
            set { cp3 = value; }
        }

        internal float CpMean
        {
            get { return cpMean; }
            set { cpMean = value; }
        }

        /// <summary>
        /// Read-only; fixed by the fixedOpt choice in the constructor.
        /// </summary>
        internal float R
        {
            get { return r; }
        }

        internal float DeltaT0isen
        {
            get { return deltaT0isen; }
            set { deltaT0isen = value; }
        }

        internal float DeltaT0
        {
            get { return deltaT0; }
            set { deltaT0 = value; }
        }

        internal float Tmean
        {
            get { return tmean; }
            set { tmean = value; }
        }

        internal float C0
        {
            get { return c0; }
            set { c0 = value; }
        }

        internal float U2
        {
            get { return u2; }
            set { u2 = value; }
        }

        internal float P03
        {
            get { return p03; }
            set { p03 = value; }
        }

        internal float T03
        {
            get { return t03; }
            set { t03 = value; }
        }

        internal float U3rms
        {
            get { return u3rms; }
            set { u3rms = value; }
        }

        internal float Mach3rms
        {
            get { return mach3rms; }
            set { mach3rms = value; }
        }

        internal float T3rms
        {
            get { return t3rms; }
            set { t3rms = value; }
        }

        internal float P3rms
        {
            get { return p3rms; }
            set { p3rms = value; }
        }

        internal float Rho3rms
        {
            get { return rho3rms; }
            set { rho3rms = value; }
        }

        internal float Vax3rms
        {
            get { return vax3rms; }
            set { vax3rms = value; }
        }

        internal float V3rms
        {
            get { return v3rms; }
            set { v3rms = value; }
        }

        internal float Vw3rms
        {
            get { return vw3rms; }
            set { vw3rms = value; }
        }

        internal float Vw2
        {
            get { return vw2; }
            set { vw2 = value; }
        }

        internal float Vr2
        {
            get { return vr2; }
            set { vr2 = value; }
        }

        internal float V2
        {
            get { return v2; }
            set { v2 = value; }
        }

        internal float T2
        {
            get { return t2; }
            set { t2 = value; }
        }

        internal float Mach2
        {
            get { return mach2; }
            set { mach2 = value; }
        }

        internal float P2
        {
            get { return p2; }
            set { p2 = value; }
        }

        internal float Rho2
        {
            get { return rho2; }
            set { rho2 = value; }
        }

        internal float Ww2
        {
            get { return ww2; }
            set { ww2 = value; }
        }

        internal float W2
        {
            get { return w2; }
            set { w2 = value; }
        }

        internal float MachRel2
        {
            get { return machRel2; }
            set { machRel2 = value; }
        }

        internal float U3shroud
        {
            get { return u3shroud; }
            set { u3shroud = value; }
        }

        internal float Ww3shroud
        {
            get { return ww3shroud; }
            set { ww3shroud = value; }
        }

        internal float W3shroud
        {
            get { return w3shroud; }
            set { w3shroud = value; }
        }

        internal float MachRel3shroud
        {
            get { return machRel3shroud; }
            set { machRel3shroud = value; }
        }

        internal float Beta3shroud
        {
            get { return beta3shroud; }
            set { beta3shroud = value; }
        }

        internal float Ww3rms
        {
            get { return ww3rms; }
            set { ww3rms = value; }
        }

        internal float U3hub
        {
            get { return u3hub; }
            set { u3hub = value; }
        }

        internal float Ww3hub
        {
            get { return ww3hub; }
            set { ww3hub = value; }
        }

        internal float W3hub
        {
            get { return w3hub; }
            set { w3hub = value; }
        }

        internal float Beta3hub
        {
            get { return beta3hub; }
            set { beta3hub = value; }
        }

        internal float ChokeFactor
        {
            get { return chokeFactor; }
            set { chokeFactor = value; }
        }

        internal float NozChkFlow
        {
            get { return nozChkFlow; }
            set { nozChkFlow = value; }
        }

        internal float NozChkRatio
        {
            get { return nozChkRatio; }
            set { nozChkRatio = value; }
        }

        internal float OvrChkFlow
        {
            get { return ovrChkFlow; }
            set { ovrChkFlow = value; }
        }

        internal float OvrChkRatio
        {
            get { return ovrChkRatio; }
            set { ovrChkRatio = value; }
        }

        internal float RelVelRatShroud
        {
            get { return relVelRatShroud; }
            set { relVelRatShroud = value; }
        }

        internal float FlowCoeff
        {
            get { return flowCoeff; }
            set { flowCoeff = value; }
        }

        internal float ExpRatioTs
        {
            get { return expRatioTs; }
            set { expRatioTs = value; }
        }

        internal float MrootToverP
        {
            get { return mrootToverP; }
            set { mrootToverP = value; }
        }

        internal float Power
        {
            get { return power; }
            set { power = value; }
        }

        internal float Reaction
        {
            get { return reaction; }
            set { reaction = value; }
        }

        internal float DeltaTsIsen
        {
            get { return deltaTsIsen; }
            set { deltaTsIsen = value; }
        }

        internal float SpeedRatioStatic
        {
            get { return speedRatioStatic; }
            set { speedRatioStatic = value; }
        }

        internal float Loading
        {
            get { return loading; }
            set { loading = value; }
        }

        internal float Ns
        {
            get { return ns; }
            set { ns = value; }
        }

        internal float P02
        {
            get { return p02; }
            set { p02 = value; }
        }

        internal float EtaStageTT
        {
            get { return etaStageTT; }
            set { etaStageTT = value; }
        }

        internal float EtaStageTS
        {
            get { return etaStageTS; }
            set { etaStageTS = value; }
        }

        internal float EtaImpTT
        {
            get { return etaImpTT; }
            set { etaImpTT = value; }
        }

        internal float EtaImpTS
        {
            get { return etaImpTS; }
            set { etaImpTS = value; }
        }

        internal float EtaImpTSCalc
        {
            get { return etaImpTSCalc; }
            set { etaImpTSCalc = value; }
        }

        internal float EtaStageTTCalc
        {
            get { return etaStageTTCalc; }
            set { etaStageTTCalc = value; }
        }

        internal float FricLoss
        {
            get { return fricLoss; }
            set { fricLoss = value; }
        }

        internal float LoadLoss
        {
            get { return loadLoss; }
            set { loadLoss = value; }
        }

        internal float IncLoss
        {
            get { return incLoss; }
            set { incLoss = value; }
        }

        internal float ClearLoss
        {
            get { return clearLoss; }
            set { clearLoss = value; }
        }

        internal float ExitLoss
        {
            get { return exitLoss; }
            set { exitLoss = value; }
        }

        internal float TotalLoss
        {
            get { return totalLoss; }
            set { totalLoss = value; }
        }

    }
}
