using System.Linq;

namespace Melmedex.TurboSystem.CCDCore
{
    #region class to store aerodynamic properties

    /// <summary>
    /// Most of the properties of this class would be determined from compressorCalcs class
    /// flow related properties like pressureRatio, massFlow, omega amondst  others are used as input
    /// from the compressorCalcs file.
    /// other properties are accessed from the compressorCalcs.
    /// </summary>
    class aerodynamics
    {
        #region Fields

        float blockage;
        float pressureRatio;
        float massFlow;
        float omega;
        float stagTemp;
        float stagPressure;
        int preswirl;
        float vwRatioUser;
        float merVelGrad;
        float relVelRatio;
        float incShrUser;
        bool etaCorrelOpt;
        int etaCorrel;
        bool reCorrectOpt;
        bool tipCorrectOpt;
        float etaIsenUser;
        bool etaPolyOpt;
        float etaPolyUser;
        bool etaIsenImpUserOpt;
        float etaIsenImpUser;
        bool pifUserOpt;
        float pifUser;
        bool chokeUserOpt;
        float chokeUser;
        float alpha3;
        float diffloss;
        float shrloss;

        float vol03;
        float rho03;
        float h03;
        float s3;
        float gamma3;
        float cp3;
        float c3;
        float vm3rms;
        float v3rms;
        float h3rms;
        float t3rms;
        float p3rms;
        float vol3rms;
        float rho3rms;
        float c3rms;
        float m3rms;
        float vw3rms;
        float u3rms;
        float w3rms;
        float beta3rms;
        float h03relrms;
        float t03relrms;
        float p03relrms;
        float vol03relrms;
        float m3relrms;

        float vm3hub;
        float vw3hub;
        float v3hub;
        float h3hub;
        float t3hub;
        float p3hub;
        float vol3hub;
        float c3hub;
        float u3hub;
        float w3hub;
        float beta3hub;
        float h03relhub;
        float t03relhub;
        float p03relhub;
        float vol03relhub;
        float m3relhub;

        float vm3shr;
        float vw3shr;
        float v3shr;
        float h3shr;
        float t3shr;
        float p3shr;
        float vol3shr;
        float c3shr;
        float u3shr;
        float w3shr;
        float beta3shr;
        float h03relshr;
        float t03relshr;
        float p03relshr;
        float vol03relshr;
        float m3relshr;

        float incHub;
        float incRms;
        float incShr;

        float fchk;
        float anMchk;
        float anChkRatio;
        float massFlowFn;
        float mchk;
        float chkRatio;

        float vw3ratio;
        float gamma5;
        float deltaT0;
        float t05rms;
        float vol05rms;
        float cp5;
        float h05;
        float h05isen;
        float deltaH0;
        float deltaHisen;
        float s5;
        float w5rms;
        float beta5rms;
        float u5;
        float szrFlowCoeff;
        float pif;
        float ww5rms;
        float vw5rms;
        float vm5rms;
        float alpha5rms;
        float v5rms;
        float etaIsen;
        float etaIsenImp;
        float t05isen;
        float vol05isen;
        float pressureRatioImp;
        float p05rms;
        float h5rms;
        float t5rms;
        float p5rms;
        float vol5rms;
        float c5rms;
        float m5rms;
        float etaPolyImp;
        float etaPoly;

        float p07;
        float t07isen;
        float vol07isen;
        float h07isen;
        float t07;
        float vol07;
        float h07;

        float loading;
        float power;
        float q3;
        float ns;
        float machU5;
        float reb5;
        float red5;

        float relVelRatioMod;
        float gammaMean;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs The requisite properties for doing pre whirl calculations, 
        /// Compressor Per whirl Calculation in CCD
        /// </summary>
        internal aerodynamics(float pressureRatio, float massFlow, float omega, float stagTemp, float stagPressure, int preswirl,
                              float vwRatioUser, float merVelGrad, float relVelRatio, float incShrUser, bool etaCorrelOpt,
                              int etaCorrel, bool reCorrectOpt, bool tipCorrectOpt, float etaIsenUser, bool etaPolyOpt,
                              float etaPolyUser, bool etaIsenImpUserOpt, float etaIsenImpUser, bool pifUserOpt, float pifUser,
                              bool chokeUserOpt, float chokeUser, float alpha3, float diffloss, float shrloss)
        {
            this.blockage = 0.97363f;
            this.pressureRatio = pressureRatio;
            this.massFlow = massFlow;
            this.omega = omega;
            this.stagTemp = stagTemp;
            this.stagPressure = stagPressure;
            this.preswirl = preswirl;
            this.vwRatioUser = vwRatioUser;
            this.merVelGrad = merVelGrad;
            this.relVelRatio = relVelRatio;
            this.incShrUser = incShrUser;
            this.etaCorrelOpt = etaCorrelOpt;
            this.etaCorrel = etaCorrel;
            this.reCorrectOpt = reCorrectOpt;
            this.tipCorrectOpt = tipCorrectOpt;
            this.etaIsenUser = etaIsenUser;
            this.etaPolyOpt = etaPolyOpt;
            this.etaPolyUser = etaPolyUser;
            this.etaIsenImpUserOpt = etaIsenImpUserOpt;
            this.etaIsenImpUser = etaIsenImpUser;
            this.pifUserOpt = pifUserOpt;
            this.pifUser = pifUser;
            this.chokeUserOpt = chokeUserOpt;
            this.chokeUser = chokeUser;
            this.alpha3 = alpha3;
            this.diffloss = diffloss;
            this.shrloss = shrloss;
        }

        #endregion

        #region public functions

        #region properties

        #region Aerodynamic Parameters

        internal float Blockage
        {
            get { return blockage; }
        }

        internal float PressureRatio
        {
            get { return pressureRatio; }
        }

        internal float MassFlow
        {
            get { return massFlow; }
        }

        internal float Omega
        {
            get { return omega; }
        }

        internal float StagTemp
        {
            get { return stagTemp;}
        }

        internal float StagPressure
        {
            get { return stagPressure; }
        }

        internal float Alpha3
        {
            get { return alpha3; }
        }

        internal int Preswirl
        {
            get { return preswirl; }
        }

        internal float VwRatioUser
        {
            get { return vwRatioUser; }
        }

        internal float IncShrUser
        {
            get { return incShrUser; }
            set { this.incShrUser=value; }
        }

        internal bool ChokeUserOpt
        {
            get { return chokeUserOpt; }
            set { chokeUserOpt=value;}
        }

        internal float ChokeUser
        {
            get { return chokeUser ;}
        }

        internal bool EtaCorrelOpt
        {
            get { return etaCorrelOpt; }
        }

        internal int EtaCorrel
        {
            get { return etaCorrel; }
        }

        internal bool ReCorrectOpt
        {
            get { return reCorrectOpt; }
        }

        internal bool TipCorrectOpt
        {
            get { return tipCorrectOpt; }
        }

        internal float Diffloss
        {
            get { return diffloss; }
        }

        internal float Shrloss
        {
            get { return shrloss; }
        }

        internal float EtaIsenUser
        {
            get { return  etaIsenUser; }
            set { this.etaIsenUser =  value ; }
        }

        internal bool EtaPolyOpt
        {
           get { return etaPolyOpt; }
           set { this.etaPolyOpt = value; }
        }

        internal float EtaPolyUser
        {
           get { return this.etaPolyUser; }
           set { this.etaPolyUser = value; }
        }

        internal bool EtaIsenImpUserOpt
        {
            get { return etaIsenImpUserOpt; }
        }

        internal float EtaIsenImpUser
        {
            get { return etaIsenImpUser; }
        }

        internal bool PIFUserOpt
        {
            get { return pifUserOpt; }
        }

        internal float PIFUser
        {
            get { return pifUser; }
        }

       internal float MerVelGrad
        {
           get { return merVelGrad; }
        }

       internal float RelVelRatio
       {
           get { return relVelRatio;  }
       }

        /// <summary>
        /// specific volume at inlet
        /// </summary>
        internal float Vol03
        {
            get { return vol03; }
            set { this.vol03 = value; }
        }

        /// <summary>
        /// density at inlet
        /// </summary>
        internal float Rho03
        {
            get { return rho03; }
            set { this.rho03 = value; }
        }

        /// <summary>
        /// enthalpy at inlet
        /// </summary>
        internal float H03
        {
            get { return h03; }
            set { this.h03 = value; }
        }

        /// <summary>
        /// entropy at inlet
        /// </summary>
        internal float S3
        {
            get { return s3; }
            set { this.s3 = value; }
        }

        /// <summary>
        /// gamma at inlet
        /// </summary>
        internal float Gamma3
        {
            get { return gamma3; }
            set { this.gamma3 = value; }
        }

        /// <summary>
        /// specific heat at inlet
        /// </summary>
        internal float Cp3
        {
            get { return cp3; }
            set { this.cp3 = value; }
        }

        /// <summary>
        /// sonic velocity at inlet
        /// </summary>
        internal float C3
        {
            get { return c3; }
            set { this.c3 = value; }
        }

        /// <summary>
        /// Meridional velocity at inlet
        /// </summary>
        internal float Vm3rms
        {
            get { return vm3rms; }
            set { this.vm3rms = value; }
        }

        /// <summary>
        /// absolute velocity at inlet
        /// </summary>
        internal float V3rms
        {
            get { return v3rms; }
            set { this.v3rms = value; }
        }

        /// <summary>
        /// enthalpy at inlet
        /// </summary>
        internal float H3rms
        {
            get { return h3rms; }
            set { this.h3rms = value; }
        }

        /// <summary>
        /// temperature at inlet
        /// </summary>
        internal float T3rms
        {
            get { return t3rms; }
            set { this.t3rms = value; }
        }

        /// <summary>
        /// pressure at inlet
        /// </summary>
        internal float P3rms
        {
            get { return p3rms; }
            set { this.p3rms = value; }
        }

        /// <summary>
        /// specific volume at inlet
        /// </summary>
        internal float Vol3rms
        {
            get { return vol3rms; }
            set { this.vol3rms = value; }
        }

        /// <summary>
        /// density at inlet
        /// </summary>
        internal float Rho3rms
        {
            get { return rho3rms; }
            set { this.rho3rms = value; }
        }

        /// <summary>
        /// sonic velocity at inlet
        /// </summary>
        internal float C3rms
        {
            get { return c3rms; }
            set { this.c3rms = value; }
        }

        /// <summary>
        /// mach Number at inlet
        /// </summary>
        internal float M3rms
        {
            get { return m3rms; }
            set { this.m3rms = value; }
        }

        /// <summary>
        /// swirl velocity at inlet
        /// </summary>
        internal float Vw3rms
        {
            get { return vw3rms; }
            set { this.vw3rms = value; }
        }

        /// <summary>
        /// peripheral velocity at inlet
        /// </summary>
        internal float U3rms
        {
            get { return u3rms; }
            set { this.u3rms = value; }
        }

        /// <summary>
        /// relative velocity at inlet
        /// </summary>
        internal float W3rms
        {
            get { return w3rms; }
            set { this.w3rms = value; }
        }

        /// <summary>
        /// angle (relative flow angle to the axis of rotation ) at inlet
        /// </summary>
        internal float Beta3rms
        {
            get { return beta3rms; }
            set { this.beta3rms = value; }
        }

        /// <summary>
        /// relative Enthalpy at inlet
        /// </summary>
        internal float H03relrms
        {
            get { return h03relrms; }
            set { this.h03relrms = value; }
        }

        /// <summary>
        /// relative temperature at inlet
        /// </summary>
        internal float T03relrms
        {
            get { return t03relrms; }
            set { this.t03relrms = value; }
        }

        /// <summary>
        /// relative pressure at inlet
        /// </summary>
        internal float P03relrms
        {
            get { return p03relrms; }
            set { this.p03relrms = value; }
        }

        /// <summary>
        /// relative specific volume at inlet
        /// </summary>
        internal float Vol03relrms
        {
            get { return vol03relrms; }
            set { this.vol03relrms = value; }
        }

        /// <summary>
        /// relative mach Number at inlet
        /// </summary>
        internal float M3relrms
        {
            get { return m3relrms; }
            set { this.m3relrms = value; }
        }

        /// <summary>
        /// meridional velocity at inlet at hub
        /// </summary>
        internal float Vm3hub
        {
            get { return vm3hub; }
            set { this.vm3hub = value; }
        }

        /// <summary>
        /// swirl velocity  at inlet at hub
        /// </summary>
        internal float Vw3hub
        {
            get { return vw3hub; }
            set { this.vw3hub = value; }
        }

        /// <summary>
        /// absolute velocity  at inlet at hub
        /// </summary>
        internal float V3hub
        {
            get { return v3hub; }
            set { this.v3hub = value; }
        }

        /// <summary>
        /// enthalpy  at inlet at hub
        /// </summary>
        internal float H3hub
        {
            get { return h3hub; }
            set { this.h3hub = value; }
        }

        /// <summary>
        /// temperature  at inlet at hub
        /// </summary>
        internal float T3hub
        {
            get { return t3hub; }
            set { this.t3hub = value; }
        }

        /// <summary>
        /// pressure  at inlet at hub
        /// </summary>
        internal float P3hub
        {
            get { return p3hub; }
            set { this.p3hub = value; }
        }

        /// <summary>
        /// specific volume  at inlet at hub
        /// </summary>
        internal float Vol3hub
        {
            get { return vol3hub; }
            set { this.vol3hub = value; }
        }

        /// <summary>
        /// sonic velocity  at inlet at hub
        /// </summary>
        internal float C3hub
        {
            get { return c3hub; }
            set { this.c3hub = value; }
        }

        /// <summary>
        /// peripheral velocity  at inlet at hub
        /// </summary>
        internal float U3hub
        {
            get { return u3hub; }
            set { this.u3hub = value; }
        }

        /// <summary>
        /// relative velocity  at inlet at hub
        /// </summary>
        internal float W3hub
        {
            get { return w3hub; }
            set { this.w3hub = value; }
        }

        /// <summary>
        /// relative flow angle to the axial direction  at inlet at hub
        /// </summary>
        internal float Beta3hub
        {
            get { return beta3hub; }
            set { this.beta3hub = value; }
        }

        /// <summary>
        /// relative enthalpy  at inlet at hub
        /// </summary>
        internal float H03relhub
        {
            get { return h03relhub; }
            set { this.h03relhub = value; }
        }

        /// <summary>
        /// relative temperature  at inlet at hub
        /// </summary>
        internal float T03relhub
        {
            get { return t03relhub; }
            set { this.t03relhub = value; }
        }

        /// <summary>
        /// relative pressure  at inlet at hub
        /// </summary>
        internal float P03relhub
        {
            get { return p03relhub; }
            set { this.p03relhub = value; }
        }

        /// <summary>
        /// relative specific volume  at inlet at hub
        /// </summary>
        internal float Vol03relhub
        {
            get { return vol03relhub; }
            set { this.vol03relhub = value; }
        }

        /// <summary>
        /// relative mach number  at inlet at hub
        /// </summary>
        internal float M3relhub
        {
            get { return m3relhub; }
            set { this.m3relhub = value; }
        }

        /// <summary>
        /// meridional velocity  at inlet at shroud
        /// </summary>
        internal float Vm3shr
        {
            get { return vm3shr; }
            set { this.vm3shr = value; }
        }

        /// <summary>
        /// swirl velocity  at inlet at shroud
        /// </summary>
        internal float Vw3shr
        {
            get { return vw3shr; }
            set { this.vw3shr = value; }
        }

        /// <summary>
        /// absolute velocity  at inlet at shroud
        /// </summary>
        internal float V3shr
        {
            get { return v3shr; }
            set { this.v3shr = value; }
        } 

        /// <summary>
        /// enthalpy  at inlet at shroud
        /// </summary>
        internal float H3shr
        {
            get { return h3shr; }
            set { this.h3shr = value; }
        }

        /// <summary>
        /// temperature  at inlet at shroud
        /// </summary>
        internal float T3shr
        {
            get { return t3shr; }
            set { this.t3shr = value; }
        }

        /// <summary>
        /// pressure  at inlet at shroud
        /// </summary>
        internal float P3shr
        {
            get { return p3shr; }
            set { this.p3shr = value; }
        }

        /// <summary>
        /// specific volume  at inlet at shroud
        /// </summary>
        internal float Vol3shr
        {
            get { return vol3shr; }
            set { this.vol3shr = value; }
        }

        /// <summary>
        /// sonic velocity  at inlet at shroud
        /// </summary>
        internal float C3shr
        {
            get { return c3shr; }
            set { this.c3shr = value; }
        }

        /// <summary>
        /// peripheral velocity  at inlet at shroud
        /// </summary>
        internal float U3shr
        {
            get { return u3shr; }
            set { this.u3shr = value; }
        }

        /// <summary>
        /// relative velocity  at inlet at shroud
        /// </summary>
        internal float W3shr
        {
            get { return w3shr; }
            set { this.w3shr = value; }
        }

        /// <summary>
        /// flow angle to the axis of direction  at inlet at shroud
        /// </summary>
        internal float Beta3shr
        {
            get { return beta3shr; }
            set { this.beta3shr = value; }
        }

        /// <summary>
        /// relative enthalpy  at inlet at shroud
        /// </summary>
        internal float H03relshr
        {
            get { return h03relshr; }
            set { this.h03relshr = value; }
        }

        /// <summary>
        /// relative temperature  at inlet at shroud
        /// </summary>
        internal float T03relshr
        {
            get { return t03relshr; }
            set { this.t03relshr = value; }
        }

        /// <summary>
        /// relative pressure  at inlet at shroud
        /// </summary>
        internal float P03relshr
        {
            get { return p03relshr; }
            set { this.p03relshr = value; }
        }

        /// <summary>
        /// relative specific volume  at inlet at shroud
        /// </summary>
        internal float Vol03relshr
        {
            get { return vol03relshr; }
            set { this.vol03relshr = value; }
        }

        /// <summary>
        /// relative mach number  at inlet at shroud
        /// </summary>
        internal float M3relshr
        {
            get { return m3relshr; }
            set { this.m3relshr = value; }
        }

        /// <summary>
        /// incidence angle at hub
        /// </summary>
        internal float IncHub
        {
            get { return incHub; }
            set { this.incHub = value; }
        }

        /// <summary>
        /// incidence angle at Rms
        /// </summary>
        internal float IncRms
        {
            get { return incRms; }
            set { this.incRms = value; }
        }

        /// <summary>
        /// incidence angle at Shroud
        /// </summary>
        internal float IncShr
        {
            get { return incShr; }
            set { this.incShr = value; }
        }

        internal float Fchk
        {
            get { return fchk; }
            set { this.fchk = value; }
        }

        internal float AnMchk
        {
            get { return anMchk; }
            set { this.anMchk = value; }
        }

        internal float AnChkRatio
        {
            get { return anChkRatio; }
            set { this.anChkRatio = value; }
        }

        internal float MassFlowFn
        {
            get { return massFlowFn; }
            set { this.massFlowFn = value; }
        }

        internal float Mchk
        {
            get { return mchk; }
            set { this.mchk = value; }
        }

        internal float ChkRatio
        {
            get { return chkRatio; }
            set { this.chkRatio = value; }
        }

        /// <summary>
        /// swirl velocity ratio at inlet
        /// </summary>
        internal float Vw3Ratio
        {
            get { return vw3ratio; }
            set { this.vw3ratio = value; }
        }

        /// <summary>
        /// gamma value at exit
        /// </summary>
        internal float Gamma5
        {
            get { return gamma5; }
            set { this.gamma5 = value; }
        }

        /// <summary>
        /// change in Total temperature 
        /// </summary>
        internal float DeltaT0
        {
            get { return deltaT0; }
            set { this.deltaT0 = value; }
        }

        /// <summary>
        /// total temperature at exit
        /// </summary>
        internal float T05rms
        {
            get { return t05rms; }
            set { this.t05rms = value; }
        }

        /// <summary>
        /// specific volume at exit 
        /// </summary>
        internal float Vol05rms
        {
            get { return vol05rms; }
            set { this.vol05rms = value; }
        }

        /// <summary>
        /// specific heat at exit
        /// </summary>
        internal float Cp5
        {
            get { return cp5; }
            set { this.cp5 = value; }
        }

        /// <summary>
        /// enthalpy at exit
        /// </summary>
        internal float H05
        {
            get { return h05; }
            set { this.h05 = value; }
        }

        /// <summary>
        /// Isentropic enthalpy at exit
        /// </summary>
        internal float H05isen
        {
            get { return h05isen; }
            set { this.h05isen = value; }
        }

        /// <summary>
        /// change fin enthalpy 
        /// </summary>
        internal float DeltaH0
        {
            get { return deltaH0; }
            set { this.deltaH0 = value; }
        }

        /// <summary>
        /// Isentropic change fin enthalpy
        /// </summary>
        internal float DeltaHisen
        {
            get { return deltaHisen; }
            set { this.deltaHisen = value; }
        }

        /// <summary>
        /// entropy at exit
        /// </summary>
        internal float S5
        {
            get { return s5; }
            set { this.s5 = value; }
        }

        /// <summary>
        /// rms relative velocity at exit
        /// </summary>
        internal float W5rms
        {
            get { return w5rms; }
            set { this.w5rms = value; }
        }

        /// <summary>
        /// rms relative velocity angle at exit
        /// </summary>
        internal float Beta5rms
        {
            get { return beta5rms; }
            set { this.beta5rms = value; }
        }

        /// <summary>
        /// rms peripheral velocity at exit
        /// </summary>
        internal float U5
        {
            get { return u5; }
            set { this.u5 = value; }
        }

        /// <summary>
        /// sharransky flow coefficient
        /// </summary>
        internal float SzrFlowCoeff
        {
            get { return szrFlowCoeff; }
            set { this.szrFlowCoeff = value; }
        }

        /// <summary>
        /// pressure rise coefficient
        /// </summary>
        internal float PIF
        {
            get { return pif; }
            set { this.pif = value; }
        }

        /// <summary>
        /// swirl released relative velocity
        /// </summary>
        internal float Ww5rms
        {
            get { return ww5rms; }
            set { this.ww5rms = value; }
        }

        /// <summary>
        /// swirl velocity at exit
        /// </summary>
        internal float Vw5rms
        {
            get { return vw5rms; }
            set { this.vw5rms = value; }
        }

        /// <summary>
        /// meridional velocity at exit
        /// </summary>
        internal float Vm5rms
        {
            get { return vm5rms; }
            set { this.vm5rms = value; }
        }

        /// <summary>
        /// angle between absolute velocity and axial direction at exit
        /// </summary>
        internal float Alpha5rms
        {
            get { return alpha5rms; }
            set { this.alpha5rms = value; }
        }

        /// <summary>
        /// absolute velocity at exit
        /// </summary>
        internal float V5rms
        {
            get { return v5rms; }
            set { this.v5rms = value; }
        }

        /// <summary>
        /// Isentropic efficiency
        /// </summary>
        internal float EtaIsen
        {
            get { return etaIsen; }
            set { this.etaIsen = value; }
        }

        /// <summary>
        /// Isentropic Impeller efficiency
        /// </summary>
        internal float EtaIsenImp
        {
            get { return etaIsenImp; }
            set { this.etaIsenImp = value; }
        }

        /// <summary>
        /// isentropic total temperature at exit
        /// </summary>
        internal float T05isen
        {
            get { return t05isen; }
            set { this.t05isen = value; }
        }

        /// <summary>
        /// isentropic total volume(specific volume) at exit
        /// </summary>
        internal float Vol05isen
        {
            get { return vol05isen; }
            set { this.vol05isen = value; }
        }

        /// <summary>
        /// Isentropic pressure ratio
        /// </summary>
        internal float PressureRatioImp
        {
            get { return pressureRatioImp; }
            set { this.pressureRatioImp = value; }
        }

        /// <summary>
        /// total pressure at exit
        /// </summary>
        internal float P05rms
        {
            get { return p05rms; }
            set { this.p05rms = value; }
        }

        /// <summary>
        /// enthalpy at exit
        /// </summary>
        internal float H5rms
        {
            get { return h5rms; }
            set { this.h5rms = value; }
        }

        /// <summary>
        /// temperature at exit
        /// </summary>
        internal float T5rms
        {
            get { return t5rms; }
            set { this.t5rms = value; }
        }

        /// <summary>
        /// pressure at exit
        /// </summary>
        internal float P5rms
        {
            get { return p5rms; }
            set { this.p5rms = value; }
        }

        /// <summary>
        /// specific volume at exit
        /// </summary>
        internal float Vol5rms
        {
            get { return vol5rms; }
            set { this.vol5rms = value; }
        }

        /// <summary>
        /// speed of sound at exit
        /// </summary>
        internal float C5rms
        {
            get { return c5rms; }
            set { this.c5rms = value; }
        }

        /// <summary>
        /// mach number at exit
        /// </summary>
        internal float M5rms
        {
            get { return m5rms; }
            set { this.m5rms = value; }
        }

        /// <summary>
        /// polytropic efficiency of the impeller
        /// </summary>
        internal float EtaPolyImp
        {
            get { return etaPolyImp; }
            set { this.etaPolyImp = value; }
        }

        /// <summary>
        /// polytropic efficiency
        /// </summary>
        internal float EtaPoly
        {
            get { return etaPoly; }
            set { this.etaPoly = value; }
        }

        /// <summary>
        /// Pressure at 0.7 exit
        /// </summary>
        internal float P07
        {
            get { return p07; }
            set { this.p07 = value; }
        }

        /// <summary>
        /// Isentropic Temperature at 0.7 exit 
        /// </summary>
        internal float T07isen
        {
            get { return t07isen; }
            set { this.t07isen = value; }
        }

        /// <summary>
        /// Isentropic Volume at 0.7 exit
        /// </summary>
        internal float Vol07isen
        {
            get { return vol07isen; }
            set { this.vol07isen = value; }
        }

        /// <summary>
        /// Isentropic enthalpy at 0.7 exit 
        /// </summary>
        internal float H07isen
        {
            get { return h07isen; }
            set { this.h07isen = value; }
        }

        /// <summary>
        /// captial T07 at exit
        /// </summary>
        internal float T07
        {
            get { return t07; }
            set { this.t07 = value; }
        }

        /// <summary>
        /// specific volume at 0.7 exit 
        /// </summary>
        internal float Vol07
        {
            get { return vol07; }
            set { this.vol07 = value; }
        }

        /// <summary>
        /// enthalpy at 0.7 exit
        /// </summary>
        internal float H07
        {
            get { return h07; }
            set { this.h07 = value; }
        }

        /// <summary>
        /// motor output / Total energy transfer
        /// </summary>
        internal float Loading
        {
            get { return loading; }
            set { this.loading = value; }
        }

        internal float Power
        {
            get { return power; }
            set { this.power = value; }
        }

        internal float Q3
        {
            get { return q3; }
            set { this.q3 = value; }
        }

        internal float Ns
        {
            get { return ns; }
            set { this.ns = value; }
        }

        /// <summary>
        /// Machcia number at rms based on peripheral velocity
        /// </summary>
        internal float MachU5
        {
            get { return machU5; }
            set { this.machU5 = value; }
        }

        /// <summary>
        /// Reynolds number at exit based on characteristic dimension
        /// </summary>
        internal float Reb5
        {
            get { return reb5; }
            set { this.reb5 = value; }
        }

        /// <summary>
        /// Reynolds number at exit based on wheel diameter
        /// </summary>
        internal float Red5
        {
            get { return red5; }
            set { this.red5 = value; }
        }

        internal float RelVelRatioMod
        {
            get { return relVelRatioMod; }
            set { this.relVelRatioMod = value; }
        }


        internal float GammaMean
        {
            get { return gammaMean; }
            set { this.gammaMean = value; }
        }

        #endregion

        #endregion

        #endregion
    }
    #endregion
}
