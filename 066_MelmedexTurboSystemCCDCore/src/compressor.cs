using System;
using System.Drawing;

using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Core.Locale;

namespace Melmedex.TurboSystem.CCDCore
{
    /// <summary>
    /// The main compressor calculation class.
    /// </summary>
	/// <remarks>
	/// <para>The purpose of this class is to provide routines for performing a meanline calculation. These include isentropic efficiency correlations, gas property model calculations and geometry calculations.</para>
	///	<para>The class consists of several member subroutines, but the only routine that one might typically need to call is <see cref="Calculate"/>, which performs the meanline calculation in one step, after which all the meanline parameters can be accessed as properties of the class.</para>
	/// </remarks>
	class Compressor
	{
        /// <summary>
        /// Maximum allowable number of iterations in compressor calculations
        /// </summary>
        const int iterLimit = 100; 
 
        /// <summary>
		/// Object used to hold all the input data.
		/// </summary>
		aerodynamics aero;
		/// <summary>
		/// Object containing all the gas properties data.
		/// </summary>
		gasProps props;
        /// <summary>
		/// Object used to hold all the input and calculated geometry parameters.
		/// </summary>
		geometry geom;
			
        /// <summary>
		/// Flag indicating an incidence warning was generated.
         /// </summary>
		bool leanWarning = false;
        /// <summary>
        /// Flag indicating the head-flow coefficient warning was generated.
        /// Currently only Casey's correlation triggers this flag.
		/// </summary>
        bool phiWarning = false;
        /// <summary>
        /// Flag indicating the specific speed warning was generated.
        /// Currently only Rodgers' correlation triggers this flag.
		/// </summary>
		bool nsWarning = false;

        /// <summary>
        /// Leading edge station.
        /// Total conditions at the inlet are set and static conditions are found from mass flow and velocity gradient.
        /// </summary>
        station station4;
 		#region Public properties

		/// <summary>
		/// Aerodynamic data object.
		/// </summary>
		/// <value>The data object.</value>
		internal aerodynamics Aero {
			get {return aero;}
		}

        /// <summary>
        /// Gas properties data object.
        /// </summary>
        internal gasProps Props
        {
            get { return props; }
        }
        /// <summary>
        /// Geometry data object.
        /// </summary>
        /// <value>The data object.</value>
        internal geometry Geom
        {
			get {return geom;}
		}

		/// <summary>
		/// Flag indicating whether an incidence warning was generated.
		/// </summary>
		/// <value><c>true</c> if the calculation generated an incidence warning; <c>false</c> otherwise.</value>
		internal bool LeanWarning {
			get {return leanWarning;}
		}
        /// <summary>
        /// Flag indicating whether a head-flow coefficient warning was generated.
        /// Currently only Casey's correlation triggers this flag.
		/// </summary>
		/// <value><c>true</c> if the calculation generated a head-flow coefficient warning; <c>false</c> otherwise.</value>
        internal bool PhiWarning
        {
			get {return phiWarning;}
		}
		/// <summary>
		/// Flag indicating whether a specific speed warning was generated.
        /// Currently only Rodgers' correlation triggers this flag.
		/// </summary>
		internal bool NsWarning {
			get {return nsWarning;}
		}
		/// <summary>
		/// Returns the station object at the impeller leading edge.
		/// </summary>
		internal station LeadingEdge {
			get {return station4;}
		}
		#endregion

        #region Member functions 

        #region Constructors

        /// <summary>
		/// Constructor for Compressor class.
		/// </summary>
		internal Compressor(aerodynamics aero,gasProps props,geometry geom)
		{
			this.aero = aero;
			this.props = props;
			this.geom = geom;
		}
		#endregion

        #region Isentropic efficiency correlations and tip clearance correction
        /// <summary>
        /// Performs calculation using Casey-Robinson efficiency correlation.
        /// </summary>
        internal void Casey_Robinson()
        {

            // Peak efficiency, optimum flow coefficient and optimum tip Mach number are fixed
            // constants of this correlation, not user inputs.
            float phiOpt, etaPeak, swirlOpt, etaOptPolyUser, diff;
            int iter;
            etaPeak = 0.86f;
            phiOpt=0.08f;
            swirlOpt = 0.8f;

            // The correlation result is a polytropic efficiency, so the meanline must take
            // EtaPolyUser as its input rather than an isentropic value.
            aero.EtaPolyOpt = true; //optimise polytropic efficiency
            // Starting guess only; the loop replaces it after the first pass, but a guess far from
            // the answer costs extra meanline runs.
            aero.EtaPolyUser = 0.78f; // guess for polytropic efficiency
            diff=1.0f;
            iter=0;

            // Fixed-point iteration: each meanline run gives a new flow coefficient and tip Mach
            // number, which give a new efficiency, which changes the exit diameter and so the flow
            // coefficient again. It stops on a relative change of 1e-6.
            while (diff>1e-06)
			{
                // Kept so the relative change can be measured after this pass.
                etaOptPolyUser = aero.EtaPolyUser; //store old polytropic efficiency value


                // run meanline code to get new value of polytropic efficiency
                switch (props.GasModel)
				{
                    // Any GasModel value other than 1 falls back to the ideal gas model.
                    case 0:
                        Meanline_Ideal();
                        break;
                    case 1:
                        Meanline_Real();
                        break;
                    default:
                        Meanline_Ideal();
                        break;
                }
                // calculate new impeller polytropic efficiency
                if (aero.SzrFlowCoeff <= phiOpt)
                {
                    // Example: SzrFlowCoeff = 0.06 gives a deficit of 0.02, so 27*0.0004 = 0.0108
                    // and 5000*1.6e-7 = 0.0008, and EtaPolyUser = 0.86*(1 - 0.0116), about 0.850.
                    aero.EtaPolyUser = etaPeak * (1.0f - 27.0f * (float)System.Math.Pow((double)(phiOpt - aero.SzrFlowCoeff), 2) - 5.0e3f * (float)System.Math.Pow((double)(phiOpt - aero.SzrFlowCoeff), 4));
                }
                else
                {
                    // Example: SzrFlowCoeff = 0.10 gives 10*0.0004 = 0.004, so EtaPolyUser =
                    // 0.86*0.996, about 0.857.
                    aero.EtaPolyUser = etaPeak * (1.0f - 10.0f * (float)System.Math.Pow((double)(aero.SzrFlowCoeff - phiOpt), 2));
                }
                // The tip Mach number penalty applies only above swirlOpt; below it no Mach
                // correction is made.
                if (aero.MachU5 > swirlOpt)
                {
                    // The penalty grows with the product of flow coefficient and Mach excess. For
                    // example, 0.1*(1.2 - 0.8) = 0.04 gives 0.05*0.04 + 3*0.0016 = 0.0068.
                    aero.EtaPolyUser = aero.EtaPolyUser - (0.05f * aero.SzrFlowCoeff * (aero.MachU5 - swirlOpt) + 3f * (float)System.Math.Pow((double)(aero.SzrFlowCoeff * (aero.MachU5 - swirlOpt)), 2));
                }
                //correct polytropic efficiency for diffusion loss, shroud recirculation loss
                aero.EtaPolyUser = aero.EtaPolyUser - aero.Diffloss - aero.Shrloss;
                // The Reynolds and clearance corrections need Reb5, B5, D5, Loading and ClearRatio
                // from the meanline run just made, so they must follow it and cannot be hoisted
                // above the switch.
                if (aero.ReCorrectOpt)
                {
                    ReCorrection();
                }
                if (aero.TipCorrectOpt)
                {
                    ClearanceCorrection();
                }

                // Relative change. A zero EtaPolyUser would divide by zero and leave the loop
                // running until the iteration limit.
                diff=(float)System.Math.Abs((aero.EtaPolyUser-etaOptPolyUser)/aero.EtaPolyUser); //check for convergence
                
                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in efficiency correlation procedure. Calculation unconverged.");
                }
            }
            // Checked once after convergence, so the flag reflects only the final flow
            // coefficient. It is never reset to false here.
            if (aero.SzrFlowCoeff > 0.22)
            {
                phiWarning = true; //generate warning message
            }
        }
        /// <summary>
        /// Performs calculation using Casey-Marty efficiency correlation.
        /// </summary>
        internal void Casey_Marty()
        {
    
            // Same scheme as Casey_Robinson: the meanline consumes a polytropic efficiency and
            // returns the flow coefficient that sets the next one.
            aero.EtaPolyOpt = true; //optimise polytropic efficiency
            aero.EtaPolyUser = 0.78f; // guess for polytropic efficiency
			float diff = 1.0f;
			float etaOptPolyUser;
			int iter = 0;

			// Converges on a relative change of 1e-6 in polytropic efficiency between passes.
			while (diff>1e-06)
			{
                etaOptPolyUser = aero.EtaPolyUser; //store old polytropic efficiency value

                // run meanline code to get new value of polytropic efficiency
                switch (props.GasModel)
				{
                    case 0:
                        Meanline_Ideal();
                        break;
                    case 1:
                        Meanline_Real();
                        break;
                    default:
                        Meanline_Ideal();
                        break;
                }
                // calculate new impeller polytropic efficiency
                if (aero.SzrFlowCoeff <= 0.19)
                {
                    // Fifth-order polynomial in flow coefficient, evaluated in float. Every
                    // coefficient is part of the fit, and changing one shifts the whole curve.
                    aero.EtaPolyUser = 0.3968f + 20.389f * aero.SzrFlowCoeff - 351.52f * (float)System.Math.Pow((double)aero.SzrFlowCoeff, 2) + 2935.6f * (float)System.Math.Pow((double)aero.SzrFlowCoeff, 3) - 12013f * (float)System.Math.Pow((double)aero.SzrFlowCoeff, 4) + 18944f * (float)System.Math.Pow((double)aero.SzrFlowCoeff, 5);

                    //correct polytropic efficiency for diffusion loss, shroud recirculation loss
                    aero.EtaPolyUser = aero.EtaPolyUser - aero.Diffloss - aero.Shrloss;
                    if (aero.ReCorrectOpt)
                    {
                        ReCorrection();
                    }
                    if (aero.TipCorrectOpt)
                    {
                        ClearanceCorrection();
                    }
                
                    // The convergence test and the iteration count sit inside the in-range branch,
                    // because the other branch always throws.
                    diff=(float)System.Math.Abs((aero.EtaPolyUser-etaOptPolyUser)/aero.EtaPolyUser); //check for convergence
                    iter++;
                    if (iter > iterLimit)
                    {
                        throw new Exception("Maximum iterations exceeded in efficiency correlation procedure.\nCalculation unconverged.");
                    }
                }
                else
                {
                    throw new Exception("Flow coefficient > 0.19, this exceeds range of Casey-Marty correlation.\nCalculation unconverged.");
                }
            }
        }
        /// <summary>
        /// Performs calculation using Rodgers isentropic efficiency correlation.
        /// </summary>
        internal void Rodgers()
        {
            // This correlation yields isentropic efficiency, so the meanline is driven by
            // EtaIsenUser instead of the polytropic value.
            aero.EtaPolyOpt = false; //optimise isentropic efficiency
            aero.EtaIsenUser = 0.78f; // guess for isentropic efficiency
			float diff = 1.0f;
			float etaOptIsenUser;
			int iter = 0;

			while (diff>1e-06)
			{
                etaOptIsenUser = aero.EtaIsenUser; //store old isentropic efficiency value

                // run meanline code to get new value of isentropic efficiency
                switch (props.GasModel)
				{
                    case 0:
                        Meanline_Ideal();
                        // The ideal model uses the single gas gamma. The real model averages inlet
                        // and exit gamma, which the meanline run has just filled in.
                        aero.GammaMean = props.Gamma;
                        break;
                    case 1:
                        Meanline_Real();
                        // Gamma3 and Gamma5 are written by Meanline_Real, so this average must
                        // come after that call.
                        aero.GammaMean = (aero.Gamma3 + aero.Gamma5) / 2.0f;
                        break;
                    default:
                        Meanline_Ideal();
                        aero.GammaMean = props.Gamma;
                        break;
                }
                // calculate new impeller  ideal efficiency
                aero.EtaIsenUser = 0.280974f + 1.69158f * aero.Ns + 0.019351f * aero.PressureRatio - 0.0140700f * aero.Ns * aero.PressureRatio - 1.527873f * (float)System.Math.Pow((double)aero.Ns, 2) - 0.002262f * (float)System.Math.Pow((double)aero.PressureRatio, 2) - 0.009584f * (float)System.Math.Pow((double)aero.Ns, 2) * aero.PressureRatio + 0.000446f * aero.Ns * (float)System.Math.Pow((double)aero.PressureRatio, 2) + 0.395966f * (float)System.Math.Pow((double)aero.Ns, 3) + 0.000086f * (float)System.Math.Pow((double)aero.PressureRatio, 3) + 0.000518f * (float)System.Math.Pow((double)aero.Ns, 2) * (float)System.Math.Pow((double)aero.PressureRatio, 2);

                //correct isentropic efficiency for diffusion loss, shroud recirculation loss
                aero.EtaIsenUser = aero.EtaIsenUser - aero.Diffloss - aero.Shrloss;
 
                // implement Nassar, Sabini mod
                aero.EtaPolyUser = (float)System.Math.Pow((double)aero.PressureRatio, (double)((aero.GammaMean - 1.0f) / aero.GammaMean)) + aero.EtaIsenUser - 1.0f;
				// A log ratio of the pressure ratio to the efficiency terms. If the numerator of
				// the previous step falls to EtaIsenUser or below, the logarithm gives NaN or
				// infinity.
				aero.EtaPolyUser = (float)System.Math.Log((double)aero.PressureRatio) / (float)(System.Math.Log((double)aero.EtaPolyUser) - System.Math.Log((double)aero.EtaIsenUser));
				// Scaling by (g-1)/g completes the polytropic efficiency before corrections.
				aero.EtaPolyUser = aero.EtaPolyUser * (aero.GammaMean - 1.0f) / aero.GammaMean;
                if (aero.ReCorrectOpt)
                {
                    ReCorrection();
                }
                if (aero.TipCorrectOpt)
                {
                    ClearanceCorrection();
                }

                // Converts the corrected polytropic efficiency back to isentropic form:
                // (PR^((g-1)/g) - 1) / (PR^((g-1)/(g*etaP)) - 1). For example, PR = 4, g = 1.4 and
                // etaP = 0.85 give 0.486/0.770, about 0.63.
                aero.EtaIsenUser = (float)System.Math.Pow((double)aero.PressureRatio, (double)((aero.GammaMean - 1.0f) / aero.GammaMean)) - 1.0f;
				aero.EtaIsenUser = aero.EtaIsenUser / ((float)System.Math.Pow((double)aero.PressureRatio, (double)((aero.GammaMean - 1.0f) / (aero.GammaMean * aero.EtaPolyUser))) - 1.0f);
				
				// Convergence is measured on the isentropic value, because that is what drives the
				// next meanline run.
				diff=(float)System.Math.Abs((aero.EtaIsenUser-etaOptIsenUser)/aero.EtaIsenUser); //check for convergence
                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in efficiency correlation procedure. Calculation unconverged.");
                }
            }
            // Raised only after convergence, and only when the final specific speed exceeds 1.5.
            if (aero.Ns > 1.5)
            {
                nsWarning = true;
            }
        }
        /// <summary>
        /// Performs the Reynolds number correction to polytropic efficiency.
        /// </summary>
        internal void ReCorrection()
        {
            float deltaEta;
            float reSub;
            float reCorrRefSub;
            float reCorrSubSpec;

            // Reference roughness used to evaluate the reference friction factor.
            reCorrSubSpec = 3.2E-6f;
            // The reference length scale is 0.45*B5/D5, a ratio and not a dimension. It is passed
            // as the b5 argument of ReCorrFn.
            reCorrRefSub = 0.45f * geom.B5 / geom.D5;
            
            //from Eqn 4.3
            
            reSub = 8.0E+6f*geom.B5 / geom.D5; 
            

            // Reference friction factor computed from the reference roughness, length and Reynolds
            // number.
            reCorrRefSub = ReCorrFn(reCorrSubSpec, reCorrRefSub, reSub);

            // The actual friction factor uses the machine's roughness and the exit Reynolds
            // number. Reb5 must already be set by the meanline run.
            reCorrSubSpec = geom.Roughness;
            reSub = aero.Reb5;

            // reCorrSubSpec is reused and now holds the actual friction factor, not the roughness.
            reCorrSubSpec = ReCorrFn(reCorrSubSpec, geom.B5, reSub);
        
            // Narrow impellers (B5/D5 at or below 0.06) get a sensitivity that falls with width.
            // Wider ones use a constant factor of 5.
            if (geom.B5 / geom.D5 <= 0.06f )
            {            
                //from Eqn 4.2
                deltaEta = -15.5f / (1.0f + 35.0f * (geom.B5 / geom.D5)) * (reCorrSubSpec - reCorrRefSub) / aero.Loading;
            }
            else
            {
                // Dividing by Loading means a zero loading gives infinity. Loading comes from the
                // previous meanline run.
                deltaEta = -5.0f * (reCorrSubSpec - reCorrRefSub) / aero.Loading;
            }
            // The correction is additive on polytropic efficiency.
            aero.EtaPolyUser = aero.EtaPolyUser + deltaEta;
        }
        /// <summary>
        /// Equation 4.1 as used in the Reynolds correction to efficiency
        /// </summary>
        /// <param name="Ra">Roughness, </param>
        /// <param name="b5"> Depth/width at passage exit, </param>
        /// <param name="Re">Reynolds number.</param>
        internal float ReCorrFn(float Ra, float b5, float Re)
        {
            float denom;
            
            // Colebrook-style explicit friction-factor form. The base-10 logarithm needs a
            // positive argument, so Re and b5 must be nonzero.
            denom = -1.8f * (float)System.Math.Log10(6.9f / Re + (float)System.Math.Pow(Ra / (3.75f * b5), 1.11f));
            // Returns 1/(denominator squared), a friction factor, so the sign of the logarithm
            // term does not matter.
            denom = 1.0f / (denom*denom);
            return denom;
        }
        /// <summary>
		/// Modification of polytropic efficiency to account for increased losses caused by increased clearance 
		/// </summary>
		internal void ClearanceCorrection()
		{                
            // Linear clearance penalty. For example, ClearRatio = 0.05 removes 0.025 - 0.01 =
            // 0.015. Below a ratio of 0.02 the term is negative and efficiency rises.
            aero.EtaPolyUser = aero.EtaPolyUser - (0.5f * geom.ClearRatio - 0.01f);
		}
		#endregion

        #region Base calculation
        
        /// <summary>
        /// Performs complete calculation.  Checks for special types of calculations required including efficiency correlation and user-specified geometry constraints.
        /// </summary>
        internal void Calculate()
        {
            // Captured before CalculateBasic, because the shroud-angle iteration later overwrites
            // geom.BetaBlade3ShrUser and needs the original target.
            float betaBladeEye;
            betaBladeEye = geom.BetaBlade3ShrUser;
    
            // Always runs once, so that station4 exists before either refinement reads it.
            CalculateBasic(); //basic calculation

            // Option 1 derives the casing diameter from a blade angle. The blade angle at the
            // actual leading edge differs, so the input angle is nudged until the two agree.
            if (geom.D3ShrOpt == 1)	//if inducer casing inlet diameter based on leading edge shroud angle
            {
                CalculateFromBetaBladeLEShr(betaBladeEye);
            }
            // The choke target runs last, because it may itself re-run the blade-angle iteration
            // for every trial incidence.
            if (aero.ChokeUserOpt) //if inducer casing shroud inlet incidence based on sonic choke flow limit
            {
                CalculateFromChokeRatio(aero.ChokeUser, betaBladeEye);
			}
		}	

        /// <summary>
        /// Calculate the incidence on the inducer casing to satisfy a given leading edge blade metal angle.
        /// </summary>
        /// <param name="betaBladeLEshrUser">The target blade angle, degrees</param>
        internal void CalculateFromBetaBladeLEShr(float betaBladeLEshrUser)
        {
            int iter = 0;
            // Error between the wanted shroud blade angle and the one found at the actual leading
            // edge station.
            float dBetaBladeEye = betaBladeLEshrUser - station4.Shr.BetaBlade;
            // Tolerance of 0.01 degrees.
            while (System.Math.Abs(dBetaBladeEye) > 0.010)
			{				
                // Simple shift correction: the input angle moves by the full error each pass, on
                // the assumption that the output tracks the input one-for-one.
                geom.BetaBlade3ShrUser = geom.BetaBlade3ShrUser + dBetaBladeEye;
                // A full recalculation is needed because the input angle changes the casing
                // diameter, the duct geometry and the leading edge position.
                CalculateBasic();
                dBetaBladeEye = betaBladeLEshrUser - station4.Shr.BetaBlade;
				iter++;
                if (iter > iterLimit)
                {
                    throw new System.ApplicationException(Message.Format("VistaCCD: Maximum iterations exceeded during calculation. Try using a user-specified inducer shroud inlet diameter instead."));
                }
            }
        }
        /// <summary>
        /// Calculate the incidence on the inducer casing to match the user-specified choke ratio.
        /// </summary>
        /// <param name="chokeRatioUser">The target choke ratio.</param>
        /// <param name="betaBladeLEshrUser">The leading-edge blade angle, degrees</param>
        internal void CalculateFromChokeRatio(float chokeRatioUser, float betaBladeLEshrUser)
        {
            // Cleared first, so CalculateBasic takes the secant-updated IncShrUser directly
            // instead of re-solving incidence from ChokeUser. The flag is not restored afterwards.
            aero.ChokeUserOpt = false;

            int iter = 0;
            // The first trial incidence is offset by 0.1 degree from the current value, to give a
            // second point for the secant on the next pass.
            aero.IncShrUser = station4.Shr.Deviation + 0.1f; // trick to check whether min point on curve is to the left or to the right of this first point
            float i1 = station4.Shr.Deviation;
            float chk1 = aero.ChkRatio;
            float dChkRatio = System.Math.Abs(aero.ChkRatio - chokeRatioUser);
            // Tolerance of 0.001 on the choke ratio.
            while (dChkRatio > 0.001)
			{
                CalculateBasic();
                // With option 1 the blade angle must be re-matched after each incidence change,
                // otherwise the casing diameter from CalculateBasic is inconsistent.
                if (geom.D3ShrOpt == 1) // if inducer casing inlet diameter based on leading edge angle, then need to iterate on inlet diameter to recalculate shr
                {
                    CalculateFromBetaBladeLEShr(betaBladeLEshrUser);
                }
                dChkRatio = System.Math.Abs(aero.ChkRatio - chokeRatioUser);
                // Secant step: a straight line through the last two (choke ratio, incidence)
                // points, solved for the target choke ratio. Two equal choke ratios give a
                // vertical line and no usable step.
                aero.IncShrUser = (float)Utils.LinearInterp(new PointF(chk1, i1), new PointF(aero.ChkRatio, station4.Shr.Deviation), chokeRatioUser, false);
                // The current point becomes the older point for the next secant step.
                i1 = station4.Shr.Deviation;
                chk1 = aero.ChkRatio;
                iter++;
                if (iter > iterLimit)
                {
                    throw new System.ApplicationException(Message.Format("VistaCCD: Maximum iterations exceeded during calculation. Try using a user-specified incidence at the shroud instead."));
                }
            }
        }
        /// <summary>
        /// Calls the required isentropic efficiency correlation or gas property model, 
        /// sets inlet total conditions on the leading edge stations, 
        /// calculates leading edge station static properties using mass flow and velocity gradient, 
        /// and geometry variables are calculated.
        /// </summary>
        internal void CalculateBasic()
        {
            // A correlation, when chosen, wraps the meanline itself and iterates it. Otherwise the
            // meanline runs once with the user efficiency.
            if (aero.EtaCorrelOpt)
            {
                switch (aero.EtaCorrel)
                {
                    case 0: // Casey-Robinson
                        Casey_Robinson();
                        break;
                    case 1: // Casey-Marty
                        Casey_Marty();
                        break;
                    case 2: // Rodgers
                        Rodgers();
                        break;
                    default:
                        throw new System.Exception(Message.Format("VistaCCD: Invalid efficiency correlation"));
                }
            }
            else
            {
                // Same ideal fallback for unknown gas models as in the correlations.
                switch (props.GasModel)
                {
                    case 0:
                        Meanline_Ideal();
                        break;
                    case 1:
                        Meanline_Real();
                        break;
                    default:
                        Meanline_Ideal();
                        break;
                }
            }
            // A negative exit width comes out of the continuity equation when the exit velocity or
            // pressure is inconsistent. The duct geometry below cannot be built from it.
            if (geom.B5 < 0)
            {
                throw new System.ApplicationException(Message.Format("Negative tip width calculated. Try using a larger mass flow rate and/or rotational speed."));
            }
            
           
            
            // Order matters: the duct geometry places the leading edge points, CalcLE builds
            // station4 from them, and CalcBladeGeom reads station4.
            CalcDuctGeom();

            CalcLE();

            CalcBladeGeom(geom.NSpan);
        }
        /// <summary>
        /// Calculates inlet station properties and flow parameters based on leading edge shape and user-specified gradients of Vm and W
        /// </summary>			
        /// <remarks>
        /// Sets the total conditions on the leading edge stations.
        /// Calculates static properties on each leading edge station based on input velocity gradient and totoal mass flow.
        /// Compares shroud leading edge flow angle and throat area calculated using modified inducer casing profile, to those calculated by meanline.
        /// Compares 3D sonic mass flow and relative choke ratio to meanline values.
        /// </remarks>
        internal void CalcLE()
        {
            // The meridional velocity gradient is interpolated from the user value at ShrLEloc = 0
            // toward 1.3 at ShrLEloc = 0.4. The final flag presumably extrapolates or clamps
            // beyond that, which is not shown here.
            float merVelGrad = (float)Utils.LinearInterp(new PointF(0.0f, aero.MerVelGrad), new PointF(0.4f, 1.3f), geom.ShrLEloc, true);
            // set total conditions on LE stations
            station4 = new station(aero.StagPressure, aero.StagTemp, props, geom.HubLE, geom.ShrLE, aero.Blockage, merVelGrad);

            // The RMS point is solved from mass flux, with swirl scaled by diameter ratio
            // (free-vortex style: Vw*D is kept constant).
            station4.RMS.CalculateFromFlux(aero.Vw3rms * geom.D3rms / station4.RMS.D,aero.Omega, aero.MassFlow / station4.Area);
            // The shroud meridional velocity is tied to the RMS value through the gradient, so the
            // RMS solve must come first.
            station4.Shr.CalculateFromVm(aero.Vw3shr * geom.D3Shr / station4.Shr.D, aero.Omega, (station4.MerVelGrad * station4.RMS.Vm));
            // The hub meridional velocity is extrapolated linearly in span fraction from the RMS
            // and shroud points.
            float vm1 = (float)Utils.LinearInterp(new PointF(station4.RMS.SpanFrac, station4.RMS.Vm), new PointF(station4.Shr.SpanFrac, station4.Shr.Vm), station4.Hub.SpanFrac, false);
            station4.Hub.CalculateFromVm(aero.Vw3hub * geom.D3Hub / station4.Hub.D, aero.Omega, vm1);
            // The shroud blade angle is the flow angle minus incidence; the other spans follow the
            // stacking rule from it.
            station4.Shr.BetaBlade = station4.Shr.Beta - aero.IncShr;
            station4.RMS.BetaBlade = BetaBlade(station4.RMS.D, station4.RMS.SpanFrac, station4.Shr.D, station4.Shr.BetaBlade);
            // The hub is at span fraction 0 by definition.
            station4.Hub.BetaBlade = BetaBlade(station4.Hub.D, 0.0f, station4.Shr.D, station4.Shr.BetaBlade);
            geom.ThroatArea = ModifiedThroatArea(station4.Hub.D, station4.Shr.D, station4.Shr.BetaBlade);
            // Absolute choke uses the annulus area at absolute total conditions. The relative
            // choke uses the throat area at RMS relative totals.
            aero.AnMchk = (float)Utils.Choke(props, station4.T0, station4.P0, station4.Area);
            // A choke ratio above 1 means the design flow exceeds the computed choke flow.
            aero.AnChkRatio = aero.MassFlow / aero.AnMchk;
            aero.Mchk = (float)Utils.Choke(props, station4.RMS.T0rel, station4.RMS.P0rel, geom.ThroatArea);
            aero.ChkRatio = aero.MassFlow / aero.Mchk;
            // The relative velocity ratio is recomputed with the 3D leading edge shroud velocity
            // instead of the meanline W3shr.
            aero.RelVelRatioMod = aero.W5rms / station4.Shr.W; 
        }	

 
        #endregion
        #region Meanline calculation 

        #region Ideal gas meanline calculation
        /// <summary>
		/// Main meanline routine, performs all necessary compressor meanline calculations, including gas properties and geometry, using an ideal gas model
        /// </summary>
		internal void Meanline_Ideal()
		{
			float aBeta5old;
			float ala5rms1, aD5_rat1;
			int iter;

            // Only values 0, 1 and 2 set D3Shr. Any other value leaves the previous D3Shr and the
            // inlet state untouched.
            switch (geom.D3ShrOpt)  //find shroud inlet casing diameter
            {
                case 0:  //reuse existing stuff
                    geom.D3Shr = geom.D3ShrUser;
                    D3ShrSpecified_Ideal();
                    break;
                case 1: //according to inlet metal angle
                    BetaBlade3ShrSpecified_Ideal();
                    break;
                case 2:
                    CalcD3ShrOptimum_Ideal();
                    // The optimum routine sets only D3Shr, so the full inlet solution still runs
                    // afterwards with that diameter.
                    D3ShrSpecified_Ideal();
                    break;
            }
            /* calculate hub inlet flow parameters, now using 3D approach */
            aero.Vm3hub = aero.Vm3rms / (geom.D3Shr - geom.D3rms) * (aero.MerVelGrad * (geom.D3Hub - geom.D3rms) + (geom.D3Shr - geom.D3Hub));
            aero.Vw3hub = CalcVw3Hub(aero.Vm3hub, aero.Vw3rms, geom.D3rms, geom.D3Shr);

            aero.V3hub = (float)System.Math.Pow((double)(aero.Vm3hub * aero.Vm3hub + aero.Vw3hub * aero.Vw3hub), 0.5);
            // Static state from total enthalpy minus kinetic energy, with constant Cp (ideal gas).
            aero.H3hub = aero.H03 - 0.5f * aero.V3hub * aero.V3hub;
            aero.T3hub = aero.H3hub / aero.Cp3;
            // Isentropic relation from inlet totals: T/T0 raised to g/(g-1).
            aero.P3hub = aero.StagPressure * (float)System.Math.Pow((double)(aero.T3hub / aero.StagTemp), (double)(props.Gamma / (props.Gamma - 1.0f)));
            aero.C3hub = (float)System.Math.Pow((double)(props.Gamma * props.R * aero.T3hub), 0.5);
            // Blade speed from Omega in revolutions per minute: U = pi*D*N/60. For example, D =
            // 0.1 m at 60000 rpm gives about 314 m/s.
            aero.U3hub = (float)System.Math.PI * geom.D3Hub * aero.Omega / 60.0f;
            aero.W3hub = aero.Vm3hub * aero.Vm3hub + (aero.U3hub - aero.Vw3hub) * (aero.U3hub - aero.Vw3hub);
            aero.W3hub = (float)System.Math.Pow((double)aero.W3hub, 0.5);
            // The relative angle is measured from the meridional direction. The argument is (U -
            // Vw)/Vm, so Vm must be nonzero.
            aero.Beta3hub = (180 / (float)System.Math.PI) * (float)System.Math.Atan(((double)aero.U3hub - aero.Vw3hub) / aero.Vm3hub);
            // Relative total enthalpy is static enthalpy plus relative kinetic energy.
            aero.H03relhub = aero.H3hub + 0.5f * aero.W3hub * aero.W3hub;
            aero.T03relhub = aero.H03relhub / aero.Cp3;
            // Relative total pressure follows isentropically from static conditions.
            aero.P03relhub = aero.P3hub * (float)System.Math.Pow((double)(aero.T03relhub / aero.T3hub), (double)(props.Gamma / (props.Gamma - 1.0f)));
            aero.M3relhub = aero.W3hub / aero.C3hub;


            /* calculate leading edge flow parameters from D3Shr and input forc-vortex velocity profile*/
            // just scale meridional velocities against rms meridional velocity using constants specified in aerodata class
            aero.Vm3shr = aero.MerVelGrad * aero.Vm3rms; // scale meridional velocity using user-specified MerVelRms value

            aero.Vw3shr = CalcVw3Shr(aero.Vm3shr, aero.Vw3rms, geom.D3rms, geom.D3Shr);

            aero.V3shr = (float)System.Math.Pow((double)(aero.Vm3shr * aero.Vm3shr + aero.Vw3shr * aero.Vw3shr), 0.5);
            aero.H3shr = aero.H03 - 0.5f * aero.V3shr * aero.V3shr;
            aero.T3shr = aero.H3shr / aero.Cp3;
            aero.P3shr = aero.StagPressure * (float)System.Math.Pow((double)(aero.T3shr / aero.StagTemp), (double)(props.Gamma / (props.Gamma - 1.0f)));
            aero.C3shr = (float)System.Math.Pow((double)(props.Gamma * props.R * aero.T3shr), 0.5);
            aero.U3shr = (float)System.Math.PI * geom.D3Shr * aero.Omega / 60.0f;
            aero.W3shr = aero.Vm3shr * aero.Vm3shr + (aero.U3shr - aero.Vw3shr) * (aero.U3shr - aero.Vw3shr);
            aero.W3shr = (float)System.Math.Pow((double)aero.W3shr, 0.5);
            aero.Beta3shr = (180 / (float)System.Math.PI) * (float)System.Math.Atan(((double)aero.U3shr - aero.Vw3shr) / aero.Vm3shr);
            aero.H03relshr = aero.H3shr + 0.5f * aero.W3shr * aero.W3shr;
            aero.T03relshr = aero.H03relshr / aero.Cp3;
            aero.P03relshr = aero.P3shr * (float)System.Math.Pow((double)(aero.T03relshr / aero.T3shr), (double)(props.Gamma / (props.Gamma - 1.0f)));
            aero.M3relshr = aero.W3shr / aero.C3shr; // relative Mach number
            // The shroud blade angle is derived from flow angle and incidence; the hub and RMS
            // blade angles depend on it below.
            geom.BetaBlade3shr = aero.Beta3shr - aero.IncShr;

            /* calculate blade inlet metal angle from Euler's stacking rule */
            switch (geom.Stacking)
            {
                case 0:
                    // Example: D3Hub/D3Shr = 0.4 and a shroud angle of 60 degrees give tan =
                    // 0.4*1.732 = 0.693, so the hub angle is about 34.7 degrees.
                    geom.BetaBlade3hub = geom.D3Hub / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
                    geom.BetaBlade3hub = (180 / (float)System.Math.PI) * (float)System.Math.Atan(geom.BetaBlade3hub);
                    geom.BetaBlade3rms = geom.D3rms / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
                    geom.BetaBlade3rms = (180 / (float)System.Math.PI) * (float)System.Math.Atan(geom.BetaBlade3rms);
                    break;
                case 1:
                    geom.BetaBlade3hub = geom.BetaBlade3HubUser;
                    // Shroud minus hub tangent, then interpolated to the RMS diameter. D3Shr must
                    // differ from D3Hub.
                    geom.BetaBlade3rms = (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180) - (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3hub / 180);
                    geom.BetaBlade3rms = (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180) - geom.BetaBlade3rms * (geom.D3Shr - geom.D3rms) / (geom.D3Shr - geom.D3Hub);
                    geom.BetaBlade3rms = (180 / (float)System.Math.PI) * (float)System.Math.Atan(geom.BetaBlade3rms);
                    break;
                case 2:
                    geom.BetaBlade3hub = geom.BetaBlade3HubUser;
                    // The sine form keeps the result within Asin's domain only while the
                    // interpolated sine stays within -1 to 1.
                    geom.BetaBlade3rms = (float)System.Math.Sin((float)System.Math.PI * geom.BetaBlade3shr / 180) - (float)System.Math.Sin((float)System.Math.PI * geom.BetaBlade3hub / 180);
                    geom.BetaBlade3rms = (float)System.Math.Sin((float)System.Math.PI * geom.BetaBlade3shr / 180) - geom.BetaBlade3rms * (geom.D3Shr - geom.D3rms) / (geom.D3Shr - geom.D3Hub);
                    geom.BetaBlade3rms = (180 / (float)System.Math.PI) * (float)System.Math.Asin(geom.BetaBlade3rms);
                    break;
                default:
                    geom.BetaBlade3hub = geom.D3Hub / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
                    geom.BetaBlade3hub = (180 / (float)System.Math.PI) * (float)System.Math.Atan(geom.BetaBlade3hub);
                    geom.BetaBlade3rms = geom.D3rms / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
                    geom.BetaBlade3rms = (180 / (float)System.Math.PI) * (float)System.Math.Atan(geom.BetaBlade3rms);
                    break;
            }
            
            /* other stuff */
            // couldn't calculate this ratio earlier because of divergence near the centre (where Vw3rms->0.0)
            if ((float)System.Math.Abs(aero.Vw3rms) < 1E-6) //trap divide by zero
            {
                aero.Vw3Ratio = 0.0f;
            }
            else
            {
                aero.Vw3Ratio = aero.Vw3shr / aero.Vw3rms;
            }
            // Incidence at each span is flow angle minus blade angle, using the stacking-rule
            // blade angles just computed.
            aero.IncRms = aero.Beta3rms - geom.BetaBlade3rms;
            aero.IncHub = aero.Beta3hub - geom.BetaBlade3hub;

            /* calculate pitch and throat areas at rms and hub */
            geom.S3shr = (float)System.Math.PI * geom.D3Shr / geom.NMain;
            geom.S3rms = (float)System.Math.PI * geom.D3rms / geom.NMain;
            geom.S3hub = (float)System.Math.PI * geom.D3Hub / geom.NMain;
            // Thickness is interpolated linearly in diameter between the hub and shroud values.
            geom.ThkRms = geom.ThkHub * (geom.D3Shr - geom.D3rms) / (geom.D3Shr - geom.D3Hub) + geom.ThkShr * (geom.D3rms - geom.D3Hub) / (geom.D3Shr - geom.D3Hub);
            // Throat width is pitch times cos(blade angle) minus thickness. A result of zero or
            // below means blocked passages.
            geom.Throat3shr = geom.S3shr * (float)System.Math.Cos((float)System.Math.PI * geom.BetaBlade3shr / 180) - geom.ThkShr;
            geom.Throat3rms = geom.S3rms * (float)System.Math.Cos((float)System.Math.PI * geom.BetaBlade3rms / 180) - geom.ThkRms;
            geom.Throat3hub = geom.S3hub * (float)System.Math.Cos((float)System.Math.PI * geom.BetaBlade3hub / 180) - geom.ThkHub;
            // Area integrated over span using the stacking rule, replacing the three single-point
            // throat estimates for choke purposes.
            geom.ThroatArea = ThroatArea();

            // Choked flow function (2/(g+1))^((g+1)/(2(g-1))). For g = 1.4 this is (0.8333)^3,
            // about 0.579.
            aero.Fchk = (float)System.Math.Pow((double)(2.0f / ((float)(1.0f + props.Gamma))), (double)(0.5f * ((float)(props.Gamma + 1.0f) / (props.Gamma - 1.0f))));
            // Multiplied by sqrt(g/R). For air with g = 1.4 and R = 287 this is 0.0698, so Fchk is
            // about 0.0404.
            aero.Fchk = (float)System.Math.Pow((double)(props.Gamma / props.R), 0.5) * aero.Fchk;
            // Absolute choke through the inlet annulus: m = Fchk*A*P0/sqrt(T0).
            aero.AnMchk = aero.Fchk * geom.A3 * aero.StagPressure / (float)System.Math.Pow((double)aero.StagTemp, 0.5);
            aero.AnChkRatio = aero.MassFlow / aero.AnMchk;
            aero.MassFlowFn = aero.MassFlow * (float)System.Math.Pow((double)aero.T03relrms, 0.5) / (geom.ThroatArea * aero.P03relrms);

            // Relative choke through the bladed throat uses RMS relative totals, because the
            // throat sees the relative flow.
            aero.Mchk = aero.Fchk * geom.ThroatArea * aero.P03relrms / (float)System.Math.Pow((double)aero.T03relrms, 0.5);
            aero.ChkRatio = aero.MassFlow / aero.Mchk;

            /* outlet calculations */

            /* if isen eff opt is FALSE, then isen eff is known and stage loading
             * and outlet absolute flow angle can be calculated directly from
             * given isen eff.  Thus no iteration is required to obtain a solution.
             */
            // user-specified isen eff
            if (aero.EtaPolyOpt)
            {
                // Isentropic efficiency from polytropic efficiency at the target pressure ratio,
                // for an ideal gas with constant gamma.
                aero.EtaIsen = (float)System.Math.Pow(aero.PressureRatio, (props.Gamma - 1.0f) / props.Gamma) - 1.0f;
                aero.EtaIsen = aero.EtaIsen / ((float)System.Math.Pow((double)aero.PressureRatio, (double)((props.Gamma - 1.0f) / (props.Gamma * aero.EtaPolyUser))) - 1.0f);
            }
            else
            {
                aero.EtaIsen = aero.EtaIsenUser;
            }

            // Total temperature rise from isentropic efficiency: T0*(PR^((g-1)/g) - 1)/eta. For
            // example, T0 = 288 K, PR = 4 and eta = 0.8 give 288*0.486/0.8, about 175 K.
            aero.DeltaT0 = aero.StagTemp / aero.EtaIsen * ((float)System.Math.Pow((double)aero.PressureRatio, (props.Gamma - 1.0f) / props.Gamma) - 1.0f);
            aero.T05rms = aero.StagTemp + aero.DeltaT0;
            aero.Cp5 = (float)props.Gamma * (float)props.R / (props.Gamma - 1.0f);
            aero.H05 = aero.Cp5 * aero.T05rms;
            aero.DeltaH0 = aero.H05 - aero.H03;
            // The isentropic enthalpy rise is used only in the specific speed below.
            aero.DeltaHisen = aero.EtaIsen * aero.DeltaH0;

            /* the purpose of this is to estimate loading.  Loading can also
             * be estimated from isen eff.  These two values are generally different, which
             * gives rise to the difference in outlet swirl between the PIFUserOpt TRUE and
             * FALSE options.  Also PIF depents on loading, so the option is to have
             * the estimate of loading that is made using velocity triangles automatically
             * eg Section 4.4 "Dixon: Fluid Mechanics of turbomachinery".
             * The following variables and equations define this "machine loading", based
             * upon the ratio of exit to inlet relative blade velocity
             */
            aero.W5rms = aero.RelVelRatio * aero.W3shr; // exit relative velocity;
            // A starting value only. PIF is rebuilt from the flow coefficient, or from the user
            // value, inside the loop.
            aero.PIF = 1.04f; // initially
            // The first guess of the exit relative angle is 5 degrees above the blade angle; the
            // slip relation then replaces it.
            aero.Beta5rms = geom.BetaBlade5 + 5f;

            // set up number of impeller passes
            float aPassalong = geom.NMain + geom.NSplit;

            iter = 0;
            float diff1 = 1.0f;
            // Outer loop: U5 depends on Beta5 and PIF, PIF depends on the flow coefficient through
            // U5 and D5, and Beta5 depends on U5 through the slip term. It converges on a relative
            // change of 1e-6 in Beta5.
            while (diff1 > 1e-06)
            {
                aBeta5old = aero.Beta5rms;
                /* now calculate u5, Vw5, etc */
                aero.U5 = aero.W5rms * (float)System.Math.Sin((float)System.Math.PI / 180 * aero.Beta5rms) * aero.W5rms * (float)System.Math.Sin((float)System.Math.PI / 180 * aero.Beta5rms);
                // The discriminant adds 4*(inlet swirl work + DeltaH0/PIF).
                aero.U5 = aero.U5 + (float)4.0f * (aero.U3rms * aero.Vw3rms + aero.DeltaH0 / aero.PIF);
                // Positive root: U5 = (Ww5 + sqrt(Ww5^2 + 4C))/2.
                aero.U5 = 0.5f * (aero.W5rms * (float)System.Math.Sin((float)System.Math.PI / 180 * aero.Beta5rms) + (float)System.Math.Pow((double)aero.U5, 0.5));
                // Tip diameter from blade speed with Omega in rpm: D = 60*U/(pi*N).
                geom.D5 = 60.0f / ((float)System.Math.PI) * aero.U5 / aero.Omega;
                // Flow coefficient m/(rho0*U5*D5^2). A smaller impeller raises it, and the Casey
                // correlations are driven by it.
                aero.SzrFlowCoeff = aero.MassFlow / (aero.Rho03 * aero.U5 * geom.D5 * geom.D5); // Szarazdy flow coefficient to Eckardt's definition
                if (aero.PIFUserOpt)
                {
                    aero.PIF = aero.PIFUser;
                }
                else
                {
                    // Power input factor from flow coefficient. For example, 0.09 gives 1 + 0.03 =
                    // 1.03, and 0.03 gives 1.09. A zero flow coefficient gives infinity.
                    aero.PIF = 1.0f + 0.0027f / aero.SzrFlowCoeff;
                }

                /* this block iterates on beta5 for the no slip or sliding factor condition using
                 * EquationS 7.35 and 7.36 derived in "Fluid Machinery" by Gopalakrishnan and Abdullah pp 219-220.
                 * This is necessary since beta5 is required to evaluate PIF from Stanitz
                 * and PIF is required to evaluate beta5!!
                 */
                ala5rms1 = (float)System.Math.Tan(geom.BetaBlade5 * (float)System.Math.PI / 180);
                aD5_rat1 = aero.U5 * (float)System.Math.Sqrt(System.Math.Cos(geom.BetaBlade5 * (float)System.Math.PI / 180)) / (aero.W5rms * (float)System.Math.Pow((double)aPassalong, 0.7));

                // Root of the quadratic for cos(Beta5). If aD5_rat1 squared exceeds 1 + tan^2, the
                // square root is NaN and the divergence check below throws.
                aero.Beta5rms = (-ala5rms1 * aD5_rat1 + (float)System.Math.Sqrt((float)(1.0f + ala5rms1 * ala5rms1 - aD5_rat1 * aD5_rat1))) / (1.0f + ala5rms1 * ala5rms1);
                aero.Beta5rms = (float)System.Math.Acos(aero.Beta5rms) * 180.0f / (float)System.Math.PI;

                // A relative change check; a zero Beta5 would divide by zero.
                diff1 = (float)System.Math.Abs((aero.Beta5rms - aBeta5old) / aero.Beta5rms);
                if (float.IsNaN(diff1))
                {
                    throw new Exception("Divergence in meanline calculation. Calculation unconverged.");
                }

                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in meanline calculation. Calculation unconverged.");
                }
            }

            // Exit swirl is blade speed minus relative tangential velocity, from the converged
            // Beta5.
            aero.Ww5rms = aero.W5rms * (float)System.Math.Sin((float)System.Math.PI / 180.0f * aero.Beta5rms);
            aero.Vw5rms = aero.U5 - aero.Ww5rms;
            aero.Vm5rms = aero.W5rms * (float)System.Math.Cos((float)System.Math.PI / 180.0f * aero.Beta5rms);
            aero.Alpha5rms = (180 / (float)System.Math.PI) * (float)System.Math.Atan(aero.Vw5rms / aero.Vm5rms);
            // V5 from swirl and the absolute angle. With zero swirl this is 0/0 and gives NaN.
            aero.V5rms = aero.Vw5rms / (float)System.Math.Sin((float)System.Math.PI / 180.0f * aero.Alpha5rms);

            if (aero.EtaIsenImpUserOpt)
            {
                aero.EtaIsenImp = aero.EtaIsenImpUser;
            }
            else
            {
                //estimate imperfection parameter from analytical relationship, based on Fett's data plot.
                aero.EtaIsenImp = aero.EtaIsen + 0.07f;
            }

            // The impeller isentropic temperature uses the same total temperature rise but the
            // higher impeller efficiency, so the impeller pressure ratio exceeds the stage ratio.
            aero.T05isen = aero.StagTemp + aero.EtaIsenImp * aero.DeltaT0;
            aero.PressureRatioImp = (float)System.Math.Pow((double)(aero.T05isen / aero.StagTemp), (double)(props.Gamma / (props.Gamma - 1)));
            aero.P05rms = aero.PressureRatioImp * aero.StagPressure;
            // Static temperature from the exit absolute velocity with constant Cp5.
            aero.T5rms = aero.T05rms - aero.V5rms * aero.V5rms / (2.0f * aero.Cp5);
            aero.P5rms = aero.P05rms * (float)System.Math.Pow((double)(aero.T5rms / aero.T05rms), (double)(props.Gamma / (props.Gamma - 1.0f)));
            aero.M5rms = aero.V5rms / (float)System.Math.Pow((double)(props.Gamma * props.R * aero.T5rms), 0.5);
            // Exit width from continuity: m*R*T/(P*Vm*pi*D5). Ideal-gas density is P/(R*T).
            geom.B5 = aero.MassFlow * (float)props.R * aero.T5rms / (float)((double)aero.P5rms * aero.Vm5rms * (double)System.Math.PI * geom.D5);
            aero.S5 = Entropy_Ideal(props.R, props.Gamma, aero.T5rms, aero.P5rms);
            
            //tip clearance - must be after B5 calculation
            if (geom.ClearUserOpt)
            {
                geom.ClearRatio = geom.ClearUser / geom.B5; //calculated ratio
            }
            else
            {
                geom.ClearRatio = geom.ClearRatioUser;
            }
            // Polytropic efficiency from the pressure ratio and total temperature ratio:
            // ((g-1)/g)*ln(PR)/ln(T05/T0).
            aero.EtaPolyImp = (props.Gamma-1.0f)/props.Gamma* (float)System.Math.Log((double)aero.PressureRatioImp) / (float)System.Math.Log((double)(aero.T05rms / aero.StagTemp));
            aero.EtaPoly = (props.Gamma-1.0f)/props.Gamma* (float)System.Math.Log((double)aero.PressureRatio) / (float)System.Math.Log((double)(aero.T05rms / aero.StagTemp));

            // Loading is the total enthalpy rise over U5 squared. ReCorrection divides by it on
            // the next pass.
            aero.Loading = aero.DeltaH0 / (aero.U5 * aero.U5); // stage loading
            aero.Power = aero.MassFlow * aero.DeltaH0; // stage power
            // Volume flow is based on inlet total density.
            aero.Q3 = aero.MassFlow / aero.Rho03; // volumetric flow rate at shroud inlet

            // compressor specific speed
            aero.Ns = 0.10471976f * aero.Omega * (float)System.Math.Pow((double)aero.Q3, 0.5) / (float)System.Math.Pow((double)aero.DeltaHisen, 0.75);
            // Tip Mach number uses the inlet total speed of sound, not local exit conditions.
            aero.MachU5 = aero.U5 / (float)System.Math.Pow((double)(props.Gamma * props.R * aero.StagTemp), 0.5); //Mach number based on rotor exit velocity
            // Viscosity is evaluated at inlet totals, and kinematic viscosity uses inlet total
            // density.
            switch (props.ViscosityOption)
            {
                case GasPropsTypes.ViscosityType.Sutherland:		// Sutherland's law
                    // Sutherland form: C1*T^1.5/(T + S).
                    props.Mu = props.SutherlandC1 * (float)System.Math.Pow((double)(aero.StagTemp), 1.5f) / (aero.StagTemp + props.SutherlandS); //Dynamic viscosity
                    props.Nu = props.Mu / aero.Rho03; //Knematic viscosity
                    break;
                case GasPropsTypes.ViscosityType.Dynamic:		// specified dynamic viscosity
                    props.Mu = props.MuUser;
                    props.Nu = props.Mu / aero.Rho03;
                    break;
                case GasPropsTypes.ViscosityType.Kinematic:		// specified kinematic viscosity
                    props.Nu = props.NuUser;
                    props.Mu = props.Nu * (float)aero.Rho03;
                    break;
                default:
                    // This is the only unknown option that throws; unknown gas models fall back to
                    // ideal instead.
                    throw new ApplicationException("VistaCCD: Unknown viscosity calculation option specified");
            }

            // Reynolds number on exit width, read by ReCorrection on the next correlation pass.
            aero.Reb5 = aero.U5 * (float)geom.B5 / props.Nu; //Re based on blade height at impeller exit
            aero.Red5 = aero.U5 * (float)geom.D5 / props.Nu; //Re based on impeller exit diameter
            // Rodgers reads GammaMean. For an ideal gas it is the constant gamma.
            aero.GammaMean = props.Gamma; // ideal gas, so unimportant
            
            return;
        }

        /// <summary>
        /// Performs part of the main meanline calculation using an ideal gas model.
        /// </summary>
        /// <remarks>
        /// This subroutine iterates to find the static density at the rms inlet corresponding to the mass flow rate
        /// for the specified shroud inlet diameter, and then finds the shroud incidence from the user-specified
        /// incidence or choking factor.
        /// </remarks>
        internal void D3ShrSpecified_Ideal()
        {
            // Cp from gamma and R: g*R/(g-1). For air this is 1004.5 J/kg/K.
            aero.Cp3 = (float)props.Gamma * (float)props.R / (props.Gamma - 1.0f);
            aero.H03 = aero.Cp3 * aero.StagTemp;
            aero.Rho03 = aero.StagPressure / ((float)props.R * aero.StagTemp);

            // Annulus area with the blockage factor applied. Blockage below 1 shrinks the
            // effective area.
            geom.A3 = aero.Blockage * (float)System.Math.PI * (geom.D3Shr * geom.D3Shr - geom.D3Hub * geom.D3Hub) / 4.0f;
            // The first guess uses total density; the loop refines it with static density.
            aero.Vm3rms = aero.MassFlow / (aero.Rho03 * geom.A3);
            float aVm3rms1;
            float diff = 1.0f;
            int iter = 0;
            // Continuity fixed point: velocity sets static density and density sets velocity. It
            // converges on a relative change of 1e-6. Near choke it may not settle, and the
            // iteration limit stops it.
            while (diff > 1e-06)
            {
                aVm3rms1 = aero.Vm3rms;
                // Absolute velocity from meridional velocity and inlet swirl angle Alpha3.
                aero.V3rms = aero.Vm3rms / (float)System.Math.Cos((float)System.Math.PI / 180 * aero.Alpha3);
                aero.H3rms = aero.H03 - 0.5f * aero.V3rms * aero.V3rms;
                aero.T3rms = aero.H3rms / aero.Cp3;
                aero.P3rms = aero.StagPressure * (float)System.Math.Pow((double)(aero.T3rms / aero.StagTemp), (double)(props.Gamma / (props.Gamma - 1.0f)));
                aero.Rho3rms = aero.P3rms / ((float)props.R * aero.T3rms);
                aero.Vm3rms = aero.MassFlow / (aero.Rho3rms * geom.A3);
                diff = (float)System.Math.Abs((aero.Vm3rms - aVm3rms1) / aVm3rms1);
                if (float.IsNaN(diff))
                {
                    throw new Exception("Divergence in shroud inlet angle calculation. Calculation unconverged.");
                }
                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in shroud inlet angle calculation. Calculation unconverged.");
                }
            }

            // RMS diameter splits the annulus into two equal areas: sqrt((Dh^2 + Ds^2)/2). For
            // example, 0.04 and 0.10 m give sqrt(0.0058), about 0.0762 m.
            geom.D3rms = (geom.D3Hub * geom.D3Hub + geom.D3Shr * geom.D3Shr) / 2.0f;
            geom.D3rms = (float)System.Math.Sqrt(geom.D3rms);

            aero.C3rms = (float)System.Math.Pow((double)(props.Gamma * props.R * aero.T3rms), 0.5);
            aero.M3rms = aero.V3rms / aero.C3rms;
            // Swirl from the meridional velocity and the absolute inlet angle.
            aero.Vw3rms = aero.Vm3rms * (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Alpha3);
            aero.S3 = Entropy_Ideal(props.R, props.Gamma, aero.T3rms, aero.P3rms);

            /* now perform velocity triangle calculations */
            aero.U3rms = (float)Math.PI * geom.D3rms * aero.Omega / 60.0f;
            aero.W3rms = aero.Vm3rms * aero.Vm3rms + (aero.U3rms - aero.Vw3rms) * (aero.U3rms - aero.Vw3rms);
            aero.W3rms = (float)System.Math.Pow((double)aero.W3rms, 0.5);
            aero.Beta3rms = (180 / (float)Math.PI) * (float)System.Math.Atan(((double)aero.U3rms - aero.Vw3rms) / aero.Vm3rms);
            aero.H03relrms = aero.H3rms + 0.5f * aero.W3rms * aero.W3rms;
            aero.T03relrms = aero.H03relrms / aero.Cp3;
            aero.P03relrms = aero.P3rms * (float)System.Math.Pow((double)(aero.T03relrms / aero.T3rms), (double)(props.Gamma / (props.Gamma - 1.0f)));

            aero.M3relrms = aero.W3rms / aero.C3rms;
            // The choke option finds the incidence that makes the throat flow equal ChokeUser
            // times the choke mass flow, instead of taking a user incidence.
            if (aero.ChokeUserOpt)
            {
 
                aero.U3shr = (float)Math.PI * geom.D3Shr * aero.Omega / 60.0f;
                aero.Vm3shr = aero.MerVelGrad * aero.Vm3rms;
                aero.Vw3shr = CalcVw3Shr(aero.Vm3shr, aero.Vw3rms, geom.D3rms, geom.D3Shr);
                aero.Beta3shr = (180 / (float)Math.PI) * (float)System.Math.Atan(((double)aero.U3shr - aero.Vw3shr) / aero.Vm3shr);
                aero.Fchk = (float)System.Math.Pow((double)(2.0f / ((float)(1.0f + props.Gamma))), (double)(0.5f * ((float)(props.Gamma + 1.0f) / (props.Gamma - 1.0f))));
                aero.Fchk = (float)System.Math.Pow((double)(props.Gamma / props.R), 0.5) * aero.Fchk;
                // Required throat area aAn = m*sqrt(T0rel)/(Fchk*P0rel*ChokeUser). A larger
                // ChokeUser means a smaller required area.
                float aAn = aero.MassFlow * (float)System.Math.Pow((double)aero.T03relrms, 0.5) / (aero.Fchk * aero.P03relrms * aero.ChokeUser);

                float aIncShr_Old;

                diff = 1.0f;
                // Incidence starts at zero for each call, and no earlier value is reused.
                aero.IncShr = 0.0f;
                iter = 0;
                // Tolerance of 0.001 degrees on incidence.
                while (diff > 0.001)
                {
                    aIncShr_Old = aero.IncShr;
                    geom.BetaBlade3shr = aero.Beta3shr - aero.IncShr;
                    geom.ThroatArea = ThroatArea();
                    // Corrects cos(blade angle) in proportion to the relative area error. Acos
                    // gives NaN once the product leaves -1 to 1, and the check below catches that.
                    aero.IncShr = aero.Beta3shr - (180 / (float)System.Math.PI) * (float)System.Math.Acos((float)System.Math.Cos((float)System.Math.PI * geom.BetaBlade3shr / 180) * (1.0 + (aAn - (double)geom.ThroatArea) / aAn));
                    diff = (float)System.Math.Abs((aIncShr_Old - aero.IncShr));
                    if (float.IsNaN(diff))
                    {
                        throw new Exception("Divergence in shroud incidence calculation. Calculation unconverged.");
                    }
                    iter++;
                    if (iter > iterLimit)
                    {
                        throw new Exception("Maximum iterations exceeded in shroud incidence calculation. Calculation unconverged.");
                    }
                }
            }
            else
            {
                aero.IncShr = aero.IncShrUser;
            }

        }
        /// <summary>
        /// Performs part of the main meanline calculation using an ideal gas model.
        /// </summary>
        /// <remarks>
        /// This subroutine iterates to find shroud inlet area from the user-specified shroud incidence angle, or 
        /// alternatively the user-specified choking factor.
        /// The routine then iterates to find the static density at the shroud corresponding to the mass flow rate.
        /// </remarks>
        internal void BetaBlade3ShrSpecified_Ideal()
        {
            float aIncShrUser_old;
            // Same inlet total state as the diameter-specified routine.
            aero.Cp3 = (float)props.Gamma * (float)props.R / (props.Gamma - 1.0f);
            aero.H03 = aero.Cp3 * aero.StagTemp;
            aero.Rho03 = aero.StagPressure / ((float)props.R * aero.StagTemp);
            // With option 1 the blade angle is fixed by the user, and incidence then sets the flow
            // angle.
            geom.BetaBlade3shr = geom.BetaBlade3ShrUser;
            if (aero.ChokeUserOpt)
            {
                // Under the choke option incidence is solved here, so it starts from zero.
                aero.IncShr = 0.0f;
            }
            else
            {
                aero.IncShr = aero.IncShrUser; // initial guess is incidence from user
            }
            float diff = 1.0f;
            int iter = 0;

            // Outer loop on incidence, tolerance 0.001 degrees. The inner loop finds the diameter
            // for each trial incidence.
            while (diff > 0.001)
            {
                aIncShrUser_old = aero.IncShr;
                aero.Beta3shr = geom.BetaBlade3shr + aero.IncShr;
                // Each incidence pass restarts the diameter guess at twice the hub diameter.
                geom.D3Shr = 2.0f * geom.D3Hub;
                float aD3Shr_Old;
                float diff2 = 1.0f;
                int iter2 = 0;

                // Inner loop on casing diameter: the velocity from the shroud flow angle fixes the
                // area, and the area fixes the diameter. It converges on a relative change of
                // 1e-6.
                while (diff2 > 1e-06)
                {
                    aD3Shr_Old = geom.D3Shr;
                    geom.D3rms = (geom.D3Hub * geom.D3Hub + geom.D3Shr * geom.D3Shr) / 2.0f;
                    geom.D3rms = (float)System.Math.Pow((double)geom.D3rms, 0.5);

                    // Each preswirl option gives the RMS meridional velocity from the shroud
                    // velocity triangle: U3shr = Vw3shr + Vm3shr*tan(Beta3shr), with Vw3shr from
                    // that option's swirl law.
                    switch (aero.Preswirl)
                    {
                        case 0:
                            // Default form: swirl taken from Vm at the shroud angle Alpha3, giving
                            // Vm = pi*D*N/(60*G*(tan(alpha) + tan(beta))).
                            aero.Vm3rms = (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Alpha3) + (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Beta3shr);
                            aero.Vm3rms = 60.0f * aero.MerVelGrad * aero.Vm3rms;
                            aero.Vm3rms = geom.D3Shr * aero.Omega * (float)Math.PI / aero.Vm3rms;
                            break;
                        case 1:
                            // Free-vortex swirl: the shroud swirl is the RMS swirl times
                            // D3rms/D3Shr.
                            aero.Vm3rms = geom.D3rms / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Alpha3) + aero.MerVelGrad * (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Beta3shr);
                            aero.Vm3rms = geom.D3Shr * aero.Omega * (float)Math.PI / (60.0f * aero.Vm3rms);
                            break;
                        case 2:
                            // Forced-vortex swirl: the shroud swirl is the RMS swirl times
                            // D3Shr/D3rms.
                            aero.Vm3rms = geom.D3Shr / geom.D3rms * (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Alpha3) + aero.MerVelGrad * (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Beta3shr);
                            aero.Vm3rms = geom.D3Shr * aero.Omega * (float)Math.PI / (60.0f * aero.Vm3rms);
                            break;
                        case 3:
                            // User swirl ratio between shroud and RMS.
                            aero.Vm3rms = aero.VwRatioUser * (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Alpha3) + aero.MerVelGrad * (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Beta3shr);
                            aero.Vm3rms = geom.D3Shr * aero.Omega * (float)Math.PI / (60.0f * aero.Vm3rms);
                            break;
                        default:
                            aero.Vm3rms = (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Alpha3) + (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Beta3shr);
                            aero.Vm3rms = 60.0f * aero.MerVelGrad * aero.Vm3rms;
                            aero.Vm3rms = geom.D3Shr * aero.Omega * (float)Math.PI / aero.Vm3rms;
                            break;
                    }
                    aero.V3rms = aero.Vm3rms / (float)System.Math.Cos((float)System.Math.PI / 180 * aero.Alpha3);
                    aero.H3rms = aero.H03 - 0.5f * aero.V3rms * aero.V3rms;
                    aero.T3rms = aero.H3rms / aero.Cp3;
                    aero.P3rms = aero.StagPressure * (float)System.Math.Pow((double)(aero.T3rms / aero.StagTemp), (double)(props.Gamma / (props.Gamma - 1.0f)));
                    aero.Rho3rms = aero.P3rms / ((float)props.R * aero.T3rms);
                    // Area from continuity with the static density just found.
                    geom.A3 = aero.MassFlow / (aero.Rho3rms * aero.Vm3rms);
                    // The annulus with blockage is inverted for the shroud diameter: Ds =
                    // sqrt(4A/(B*pi) + Dh^2).
                    geom.D3Shr = 4.0f * geom.A3 / ((float)aero.Blockage * (float)System.Math.PI);
                    geom.D3Shr = (float)System.Math.Pow((double)(geom.D3Shr + geom.D3Hub * geom.D3Hub), 0.5);
                    diff2 = (float)System.Math.Abs((geom.D3Shr - aD3Shr_Old) / aD3Shr_Old);
                    if (float.IsNaN(diff2))
                    {
                        throw new Exception("Divergence in shroud inlet diameter calculation. Calculation unconverged.");
                    }
                    iter2++;
                    if (iter2 > iterLimit)
                    {
                        throw new Exception("Maximum iterations exceeded in shroud inlet diameter calculation. Calculation unconverged.");
                    }
                }

                aero.C3rms = (float)System.Math.Pow((double)(props.Gamma * props.R * aero.T3rms), 0.5);
                aero.M3rms = aero.V3rms / aero.C3rms;
                aero.Vw3rms = aero.Vm3rms * (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Alpha3);

                aero.S3 = Entropy_Ideal(props.R, props.Gamma, aero.T3rms, aero.P3rms);
                /* now perform velocity triangle calculations */
                aero.U3rms = (float)System.Math.PI * geom.D3rms * aero.Omega / 60.0f;
                aero.W3rms = aero.Vm3rms * aero.Vm3rms + (aero.U3rms - aero.Vw3rms) * (aero.U3rms - aero.Vw3rms);
                aero.W3rms = (float)System.Math.Pow((double)aero.W3rms, 0.5);
                aero.Beta3rms = (180 / (float)Math.PI) * (float)System.Math.Atan(((double)aero.U3rms - aero.Vw3rms) / aero.Vm3rms);
                aero.H03relrms = aero.H3rms + 0.5f * aero.W3rms * aero.W3rms;
                aero.T03relrms = aero.H03relrms / aero.Cp3;

                aero.P03relrms = aero.P3rms * (float)System.Math.Pow((double)(aero.T03relrms / aero.T3rms), (double)(props.Gamma / (props.Gamma - 1.0f)));

                aero.M3relrms = aero.W3rms / aero.C3rms;

                if (aero.ChokeUserOpt)
                {
 
                    aero.Fchk = (float)System.Math.Pow((double)(2.0f / ((float)(1.0f + props.Gamma))), (double)(0.5f * ((float)(props.Gamma + 1.0f) / (props.Gamma - 1.0f))));
                    aero.Fchk = (float)System.Math.Pow((double)(props.Gamma / props.R), 0.5) * aero.Fchk;
                    // Same required-area expression as in the diameter-specified routine, using
                    // the relative totals from this pass.
                    float aAn = aero.MassFlow * (float)System.Math.Pow((double)aero.T03relrms, 0.5) / (aero.Fchk * aero.P03relrms * aero.ChokeUser);
                    geom.ThroatArea = ThroatArea();
                    // A single update per outer pass; the outer loop provides the repetition.
                    aero.IncShr = aero.Beta3shr - (180 / (float)System.Math.PI) * (float)System.Math.Acos((float)System.Math.Cos((float)System.Math.PI * geom.BetaBlade3shr / 180) * (1.0 + (aAn - geom.ThroatArea) / aAn));
                }
                // Convergence on the absolute incidence change in degrees. Without the choke
                // option incidence is constant, so one pass ends the loop.
                diff = (float)System.Math.Abs((aIncShrUser_old - aero.IncShr));
                if (float.IsNaN(diff))
                {
                    throw new Exception("Divergence in shroud incidence calculation. Calculation unconverged.");
                }
                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in shroud incidence calculation. Calculation unconverged.");
                }
            }
        }
        /// <summary>
        /// Calculates the shroud inlet diameter at which the shroud inlet relative Mach number is minimised.
        /// </summary>
        /// <remarks>
        /// Cheap calculations are performed using an ideal gas model only, since iterating over a full meanline
        /// calculation would be very intensive.  Iteration is performed externally where it is required.
        /// The Newton method is used.
        /// </remarks>
        internal void CalcD3ShrOptimum_Ideal()
        {
            float d3Shr_o;

            // The choke flow function sets a lower bound on the diameter.
            aero.Fchk = (float)System.Math.Pow((double)(2.0f / ((float)(1.0f + props.Gamma))), (double)(0.5f * ((float)(props.Gamma + 1.0f) / (props.Gamma - 1.0f))));
            aero.Fchk = (float)System.Math.Sqrt(props.Gamma / props.R) * aero.Fchk;
            float aterm = (float)aero.Blockage * (float)System.Math.PI * aero.Fchk * aero.StagPressure;
            aterm = 4.0f * aero.MassFlow * (float)System.Math.Sqrt(aero.StagTemp) / aterm;
            // Smallest diameter whose annulus passes the flow at total-condition choke, enlarged
            // by dividing by 0.98. Newton is never allowed below it.
            aterm = (float)System.Math.Sqrt(geom.D3Hub * geom.D3Hub + aterm) / 0.98f;

            d3Shr_o = aterm;
            float d3Shr_,
                d3Shr_new,
                d3ShrMstar,
                d3ShrM1,
                d3ShrM2,
                diff;
 
            int iter = 0;
            d3Shr_new = d3Shr_o;
            diff = 1.0f;

            // Newton search for a minimum of shroud relative Mach number: step = -M'/M''.
            // Convergence is on a relative change of 1e-4.
            while (diff > 0.0001)
            {
                d3Shr_ = d3Shr_new;
                // The finite-difference step is 0.1% of the current diameter.
                d3ShrMstar = 0.001f * d3Shr_new;
                d3ShrM1 = CalcM3RelShr_Ideal(d3Shr_new);
                // Central first derivative over plus or minus one step.
                d3ShrM2 = (CalcM3RelShr_Ideal(d3Shr_new + d3ShrMstar) - CalcM3RelShr_Ideal(d3Shr_new - d3ShrMstar)) / (2.0f * d3ShrMstar); // first derivative
                // Second derivative over plus or minus two steps, so the denominator is (2h)^2 =
                // 4h^2. A zero second derivative gives infinity and then NaN.
                float M3RelShr_2nd_deriv = (CalcM3RelShr_Ideal(d3Shr_new + (2.0f * d3ShrMstar)) - 2.0f * d3ShrM1 + CalcM3RelShr_Ideal(d3Shr_new - (2.0f * d3ShrMstar))) / (4.0f * d3ShrMstar * d3ShrMstar); // second derivative
                d3Shr_new = d3Shr_new - d3ShrM2 / M3RelShr_2nd_deriv;
                // Clamped at the choke-limited diameter. If the true minimum lies below it, the
                // result is the bound itself.
                if (d3Shr_new < d3Shr_o)
                {
                    d3Shr_new = d3Shr_o;
                }
                diff = (float)System.Math.Abs((d3Shr_new - d3Shr_) / d3Shr_);
                if (float.IsNaN(diff))
                {
                    throw new Exception("Divergence in shroud diameter optimisation procedure. Calculation unconverged.");
                }

                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in shroud diameter optimisation procedure. Calculation unconverged.");
                }
            }
            geom.D3Shr = d3Shr_new;
        }

        /// <summary>
        /// Quick estimation of relative mach number given shroud tip diameter.
        /// </summary>
        /// <remarks>
        /// This routine simply an abbreviated version of D3ShrSpecified_Ideal()
        /// </remarks>
        /// <returns>Returns relative shroud mach number.</returns>
        internal float CalcM3RelShr_Ideal(float d3shr)
        {
            // These writes to aero are side effects of a probe call. Each Newton evaluation resets
            // the inlet totals the same way.
            aero.Cp3 = (float)props.Gamma * (float)props.R / (props.Gamma - 1.0f);
            aero.H03 = aero.Cp3 * aero.StagTemp;
            aero.Rho03 = aero.StagPressure / ((float)props.R * aero.StagTemp);

            float ad3ShrDenom = aero.Blockage * (float)System.Math.PI * (d3shr * d3shr - geom.D3Hub * geom.D3Hub) / 4.0f;
            float aA3;
            float aH3rms = 0.0f;
            float aT3rms = 0.0f;
            float aP3rms = 0.0f;
            // Initialised to nonzero values so that the compiler sees them assigned before the
            // loop.
            float aRho3rms = 1.0f;
            float aVm3rms;

            aVm3rms = aero.MassFlow / (aero.Rho03 * ad3ShrDenom);

            float aVm3rms1;
            float diff = 1.0f;
            int iter = 0;
            while (diff > 1e-06)
            {
                aVm3rms1 = aVm3rms;
                // The variable named aA3 holds absolute velocity here, not area.
                aA3 = aVm3rms / (float)System.Math.Cos((float)System.Math.PI / 180 * aero.Alpha3);
                aH3rms = aero.H03 - 0.5f * aA3 * aA3;
                aT3rms = aH3rms / aero.Cp3;
                aP3rms = aero.StagPressure * (float)System.Math.Pow((double)(aT3rms / aero.StagTemp), (double)(props.Gamma / (props.Gamma - 1.0f)));
                aRho3rms = aP3rms / ((float)props.R * aT3rms);
                aVm3rms = aero.MassFlow / (aRho3rms * ad3ShrDenom);
                diff = (float)System.Math.Abs((aVm3rms - aVm3rms1) / aVm3rms1);
                if (float.IsNaN(diff))
                {
                    throw new Exception("Divergence in shroud inlet relative Mach number calculation. Calculation unconverged.");
                }
                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in shroud inlet relative Mach number calculation. Calculation unconverged.");
                }
            }
            // Local RMS diameter for this trial diameter; geom.D3rms is not changed.
            float ad3rms = (float)System.Math.Pow((double)((geom.D3Hub * geom.D3Hub + d3shr * d3shr) / 2.0f), 0.5);
            float aVw3rms = aVm3rms * (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Alpha3);

            float au3shrmod = (float)System.Math.PI * d3shr * aero.Omega / 60.0f;
            float avm3shr = aVm3rms * aero.MerVelGrad;
            // The shroud swirl law reads geom.D3Hub but takes the trial diameters as arguments.
            float avw3shr = CalcVw3Shr(avm3shr, aVw3rms, ad3rms, d3shr);
            float aw3shr = (float)System.Math.Pow((double)(avm3shr * avm3shr + (au3shrmod - avw3shr) * (au3shrmod - avw3shr)), 0.5);
            float av3shr = (float)System.Math.Pow((double)(avm3shr * avm3shr + avw3shr * avw3shr), 0.5);

            float ah3shr = aero.H03 - 0.5f * av3shr * av3shr;
            float at3shr = ah3shr / aero.Cp3;
            float ac3shr = (float)System.Math.Pow((double)(props.Gamma * props.R * at3shr), (double)0.5);

            // Returns W/a at the shroud with static temperature from constant Cp.
            float aM3relshr = aw3shr / ac3shr;

            return aM3relshr;
        }

        /// <summary>
        /// Estimate choke mass flow through the given area for an ideal gas.
        /// </summary>
        /// <remarks>
        /// Newton iteration on static temperature to find the maximum mass flow.
        /// </remarks>
        /// <returns>Returns choke mass flow rate.</returns>
        internal float Choke_Ideal(float T0, float P0, float Area)
        {
            float ret;			// return value

            float t;
            float dT;
            float df;
            float df2;
            ret = 0.0f;

            // Starting static temperature of 95% of total, below which the flow accelerates toward
            // choke.
            t = 0.95f * T0;

            float t_Last;
            float diff = 1.0f;

            int iter = 0;

            // Newton on dm/dT = 0 finds the temperature of maximum mass flow, which is choke.
            // Convergence is a relative change of 1e-5.
            while (diff > 1e-5)
            {
                t_Last = t;
                dT = 0.001f * t;
                ret = MassFlow_Ideal(T0, P0, Area, t);
                df = (MassFlow_Ideal(T0, P0, Area, t + dT) - MassFlow_Ideal(T0, P0, Area, t - dT)) / (2.0f * dT);
                df2 = (MassFlow_Ideal(T0, P0, Area, t + 2 * dT) - 2 * ret + MassFlow_Ideal(T0, P0, Area, t - 2 * dT)) / (4.0f * dT * dT);
                // A second derivative near zero gives a huge step; the NaN check catches only the
                // worst case.
                t = t - df / df2;
                diff = (float)Math.Abs((t - t_Last) / t_Last);

                if (float.IsNaN(diff))
                {
                    throw new Exception("Divergence in choke flow calculation. Calculation unconverged.");
                }

                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in choke flow calculation. Calculation unconverged.");
                }
            }
            // Returns the mass flow at the last temperature evaluated, not at the final updated
            // one.
            return ret;
        }
        /// <summary>
        /// Building block function for Choke_Ideal
        /// </summary>
        /// <returns>Mass flow through the area at the given static temperature.</returns>
        internal float MassFlow_Ideal(float T0, float P0, float Area, float T)
        {
            float r = props.R;
            float gamma = props.Gamma;
            float cp = gamma * r / (gamma - 1.0f);
            // Isentropic static pressure at trial temperature T.
            float p = P0 * (float)Math.Pow((double)(T / T0), (double)(gamma / (gamma - 1.0f)));
            float vol = r * T / p;
            float h0 = cp * T0;
            float h = cp * T;
            // Velocity from the enthalpy drop. T above T0 gives a negative argument and NaN.
            float velocity = (float)Math.Sqrt((double)(2.0f * (h0 - h)));
            // Mass flow is velocity times area over specific volume.
            float ret = velocity * Area / vol;
            return ret;
        }
        /// <summary>
        /// Specific entropy of an ideal gas relative to a reference state of 273.15 K and 101325 Pa.
        /// </summary>
        /// <returns>Specific entropy.</returns>
        internal float Entropy_Ideal(double R, double Gamma, double T, double P)
        {
            double pRef = 101325.0;   // reference pressure
            double tRef = 273.15;     // reference temperature
            double sRef = 0.0;        // entropy at reference state
            double cp = Gamma * R / (Gamma - 1.0);
            // Ideal-gas entropy cp*ln(T/Tref) - R*ln(P/pRef), zero at the reference state.
            double s = sRef + cp * Math.Log(T / tRef) - R * Math.Log(P / pRef);
            return (float)s;
        }

        #endregion
        #region Real gas meanline calculation

        /// <summary>
        /// Main meanline routine, performs all necessary compressor meanline calculations, including gas properties and geometry, using a real gas model
        /// </summary>
        internal void Meanline_Real()
        {
            float aBeta5old;
            float aD5_rat1;

            // Same option dispatch as the ideal path; values outside 0 to 2 leave D3Shr unchanged.
            switch (geom.D3ShrOpt)  //find shroud inlet casing diameter
            {
                case 0:  //reuse existing stuff
                    geom.D3Shr = geom.D3ShrUser;
                    D3ShrSpecified_Real();
                    break;
                case 1: //according to inlet metal angle
                    BetaBlade3ShrSpecified_Real();
                    break;
                case 2:
                    CalcD3ShrOptimum_Real();
                    D3ShrSpecified_Real();
                    break;
            }
            /* calculate hub inlet flow parameters, now using 3D approach */
            aero.Vm3hub = aero.Vm3rms / (geom.D3Shr - geom.D3rms) * (aero.MerVelGrad * (geom.D3Hub - geom.D3rms) + (geom.D3Shr - geom.D3Hub));
            aero.Vw3hub = CalcVw3Hub(aero.Vm3hub, aero.Vw3rms, geom.D3rms, geom.D3Shr);

            aero.V3hub = (float)System.Math.Sqrt(aero.Vm3hub * aero.Vm3hub + aero.Vw3hub * aero.Vw3hub);
            aero.H3hub = aero.H03 - (float)0.5f * aero.V3hub * aero.V3hub;
            // The first temperature guess uses Cp3 from the inlet solve. The loop then corrects it
            // with the real-gas enthalpy.
            aero.T3hub = aero.H3hub / aero.Cp3;
            // find static conditions by iteration on specific enthalpy
            float aH3hub1 = aero.H3hub;
            float diff1 = 1.0f;
            int iter1 = 0;
            // Temperature is scaled by the enthalpy error ratio until it changes by less than 0.1
            // K. This is an absolute tolerance in kelvin, unlike the relative tolerances
            // elsewhere.
            while (diff1 > 1E-1f)
            {
                // Static pressure along the isentrope from inlet totals to the trial temperature.
                aero.P3hub = RealGasUtils.Pressure(props, aero.StagPressure, aero.StagTemp, aero.T3hub);
                aero.Vol3hub = RealGasUtils.SpecVol(props, aero.T3hub, aero.P3hub);
                aero.H3hub = RealGasUtils.Enthalpy(props, aero.T3hub, aero.P3hub, aero.Vol3hub);
                float at3hub1 = aero.T3hub;
                // Proportional update T *= 1 + (Htarget - H)/Htarget, which assumes enthalpy
                // roughly proportional to temperature. A target enthalpy near zero makes it
                // unstable.
                aero.T3hub = aero.T3hub * (1f + (aH3hub1 - aero.H3hub) / aH3hub1);
                diff1 = (float)System.Math.Abs(aero.T3hub - at3hub1);
                if (float.IsNaN(diff1))
                {
                    throw new Exception("Divergence in meanline calculation. Calculation unconverged.");
                }
                iter1++;
                if (iter1 > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in meanline calculation. Calculation unconverged.");
                }
            }
            // perform non-iterative solutions
            aero.C3hub = (float)RealGasUtils.Sonic(props, aero.T3hub, aero.P3hub);
            aero.U3hub = (float)System.Math.PI * geom.D3Hub * aero.Omega / 60;
            aero.W3hub = aero.Vm3hub * aero.Vm3hub + (aero.U3hub - aero.Vw3hub) * (aero.U3hub - aero.Vw3hub);
            aero.W3hub = (float)System.Math.Sqrt(aero.W3hub);
            aero.Beta3hub = (180 / (float)System.Math.PI) * (float)System.Math.Atan((aero.U3hub - aero.Vw3hub) / aero.Vm3hub);
            aero.H03relhub = aero.H3hub + 0.5f * aero.W3hub * aero.W3hub;
            aero.T03relhub = aero.H03relhub / aero.Cp3;
            // find static conditions by iteration on specific enthalpy
            float aH03relhub1 = aero.H03relhub;
            float diff2 = 1.0f;
            int iter2 = 0;
            // Same scheme, with the static point as the base of the isentrope to relative totals.
            while (diff2 > 1E-1f)
            {
                aero.P03relhub = RealGasUtils.Pressure(props, aero.P3hub, aero.T3hub, aero.T03relhub);
                aero.Vol03relhub = RealGasUtils.SpecVol(props, aero.T03relhub, aero.P03relhub);
                aero.H03relhub = RealGasUtils.Enthalpy(props, aero.T03relhub, aero.P03relhub, aero.Vol03relhub);
                float at03relhub1 = aero.T03relhub;
                aero.T03relhub = aero.T03relhub * (1f + (aH03relhub1 - aero.H03relhub) / aH03relhub1);
                diff2 = (float)System.Math.Abs(aero.T03relhub - at03relhub1);
                if (float.IsNaN(diff2))
                {
                    throw new Exception("Divergence in meanline calculation. Calculation unconverged.");
                }
                iter2++;
                if (iter2 > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in meanline calculation. Calculation unconverged.");
                }
            }
            aero.M3relhub = aero.W3hub / aero.C3hub;
            aero.Vm3shr = aero.MerVelGrad * aero.Vm3rms;
            aero.Vw3shr = CalcVw3Shr(aero.Vm3shr, aero.Vw3rms, geom.D3rms, geom.D3Shr);
            aero.V3shr = (float)System.Math.Sqrt(aero.Vm3shr * aero.Vm3shr + aero.Vw3shr * aero.Vw3shr);
            aero.H3shr = aero.H03 - (float)0.5f * aero.V3shr * aero.V3shr;
            aero.T3shr = aero.H3shr / aero.Cp3;

            // find static conditions by iteration on specific enthalpy
            float aH3shr1 = aero.H3shr;
            float diff3 = 1.0f;
            int iter3 = 0;
            while (diff3 > 1E-1f)
            {
                aero.P3shr = RealGasUtils.Pressure(props, aero.StagPressure, aero.StagTemp, aero.T3shr);
                aero.Vol3shr = RealGasUtils.SpecVol(props, aero.T3shr, aero.P3shr);
                aero.H3shr = RealGasUtils.Enthalpy(props, aero.T3shr, aero.P3shr, aero.Vol3shr);
                float at3shr1 = aero.T3shr;
                aero.T3shr = aero.T3shr * (1f + (aH3shr1 - aero.H3shr) / aH3shr1);
                diff3 = (float)System.Math.Abs(aero.T3shr - at3shr1);
                if (float.IsNaN(diff3))
                {
                    throw new Exception("Divergence in meanline calculation. Calculation unconverged.");
                }
                iter3++;
                if (iter3 > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in meanline calculation. Calculation unconverged.");
                }
            }
            // perform non-iterative solutions
            aero.C3shr = (float)RealGasUtils.Sonic(props, aero.T3shr, aero.P3shr);
            aero.U3shr = (float)System.Math.PI * geom.D3Shr * aero.Omega / 60.0f;
            aero.W3shr = aero.Vm3shr * aero.Vm3shr + (aero.U3shr - aero.Vw3shr) * (aero.U3shr - aero.Vw3shr);
            aero.W3shr = (float)System.Math.Sqrt(aero.W3shr);
            aero.Beta3shr = (180 / (float)System.Math.PI) * (float)System.Math.Atan((aero.U3shr - aero.Vw3shr) / aero.Vm3shr);
            aero.H03relshr = aero.H3shr + 0.5f * aero.W3shr * aero.W3shr;
            aero.T03relshr = aero.H03relshr / aero.Cp3;

            // find static conditions by iteration on specific enthalpy
            float aH03relshr1 = aero.H03relshr;
            float diff4 = 1.0f;
            int iter4 = 0;
            while (diff4 > 1E-1f)
            {
                aero.P03relshr = RealGasUtils.Pressure(props, aero.P3shr, aero.T3shr, aero.T03relshr);
                aero.Vol03relshr = RealGasUtils.SpecVol(props, aero.T03relshr, aero.P03relshr);
                aero.H03relshr = RealGasUtils.Enthalpy(props, aero.T03relshr, aero.P03relshr, aero.Vol03relshr);
                float at03relshr1 = aero.T03relshr;
                aero.T03relshr = aero.T03relshr * (1f + (aH03relshr1 - aero.H03relshr) / aH03relshr1);
                diff4 = (float)System.Math.Abs(aero.T03relshr - at03relshr1);
                if (float.IsNaN(diff4))
                {
                    throw new Exception("Divergence in meanline calculation. Calculation unconverged.");
                }
                iter4++;
                if (iter4 > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in meanline calculation. Calculation unconverged.");
                }
            }

            // The relative Mach number uses the real-gas speed of sound at the shroud static
            // state.
            aero.M3relshr = aero.W3shr / aero.C3shr; // relative Mach number

            /* other stuff */
            // couldn't calculate this ratio earlier because of divergence near the centre (where Vw3rms->0.0)
            if ((float)System.Math.Abs(aero.Vw3rms) < 1E-6f) //trap divide by zero
            {
                aero.Vw3Ratio = 0.0f;
            }
            else
            {
                aero.Vw3Ratio = aero.Vw3shr / aero.Vw3rms;
            }

            // Set after the shroud solve, because it needs Beta3shr from the real-gas triangle.
            geom.BetaBlade3shr = aero.Beta3shr - aero.IncShr;

            /* calculate blade inlet metal angle from Euler's stacking rule */
            switch (geom.Stacking)
            {
                case 0:
                    geom.BetaBlade3hub = geom.D3Hub / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
                    geom.BetaBlade3hub = (180 / (float)System.Math.PI) * (float)System.Math.Atan(geom.BetaBlade3hub);
                    geom.BetaBlade3rms = geom.D3rms / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
                    geom.BetaBlade3rms = (180 / (float)System.Math.PI) * (float)System.Math.Atan(geom.BetaBlade3rms);
                    break;
                case 1:
                    geom.BetaBlade3hub = geom.BetaBlade3HubUser;
                    geom.BetaBlade3rms = (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180) - (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3hub / 180);
                    geom.BetaBlade3rms = (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180) - geom.BetaBlade3rms * (geom.D3Shr - geom.D3rms) / (geom.D3Shr - geom.D3Hub);
                    geom.BetaBlade3rms = (180 / (float)System.Math.PI) * (float)System.Math.Atan(geom.BetaBlade3rms);
                    break;
                case 2:
                    geom.BetaBlade3hub = geom.BetaBlade3HubUser;
                    geom.BetaBlade3rms = (float)System.Math.Sin((float)System.Math.PI * geom.BetaBlade3shr / 180) - (float)System.Math.Sin((float)System.Math.PI * geom.BetaBlade3hub / 180);
                    geom.BetaBlade3rms = (float)System.Math.Sin((float)System.Math.PI * geom.BetaBlade3shr / 180) - geom.BetaBlade3rms * (geom.D3Shr - geom.D3rms) / (geom.D3Shr - geom.D3Hub);
                    geom.BetaBlade3rms = (180 / (float)System.Math.PI) * (float)System.Math.Asin(geom.BetaBlade3rms);
                    break;
                default:
                    geom.BetaBlade3hub = geom.D3Hub / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
                    geom.BetaBlade3hub = (180 / (float)System.Math.PI) * (float)System.Math.Atan(geom.BetaBlade3hub);
                    geom.BetaBlade3rms = geom.D3rms / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
                    geom.BetaBlade3rms = (180 / (float)System.Math.PI) * (float)System.Math.Atan(geom.BetaBlade3rms);
                    break;
            }
            /* other stuff */
            aero.IncRms = aero.Beta3rms - geom.BetaBlade3rms;
            aero.IncHub = aero.Beta3hub - geom.BetaBlade3hub;
            geom.ThkRms = geom.ThkHub * (geom.D3Shr - geom.D3rms) / (geom.D3Shr - geom.D3Hub) + geom.ThkShr * (geom.D3rms - geom.D3Hub) / (geom.D3Shr - geom.D3Hub);

            /* calculate pitch and throat areas at rms and hub */
            geom.S3shr = (float)System.Math.PI * geom.D3Shr / geom.NMain;
            geom.S3rms = (float)System.Math.PI * geom.D3rms / geom.NMain;
            geom.S3hub = (float)System.Math.PI * geom.D3Hub / geom.NMain;
            geom.Throat3shr = geom.S3shr * (float)System.Math.Cos((float)System.Math.PI * geom.BetaBlade3shr / 180) - geom.ThkShr;
            geom.Throat3rms = geom.S3rms * (float)System.Math.Cos((float)System.Math.PI * geom.BetaBlade3rms / 180) - geom.ThkRms;
            geom.Throat3hub = geom.S3hub * (float)System.Math.Cos((float)System.Math.PI * geom.BetaBlade3hub / 180) - geom.ThkHub;
            geom.ThroatArea = ThroatArea();

            // Choke flow comes from the real-gas utility, not the ideal Fchk formula.
            aero.AnMchk = (float)RealGasUtils.Choke(props, aero.StagTemp, aero.StagPressure, geom.A3);
            aero.AnChkRatio = aero.MassFlow / aero.AnMchk;

            aero.Mchk = (float)RealGasUtils.Choke(props, aero.T03relrms, aero.P03relrms, geom.ThroatArea);

            // The relative choke ratio drives CalculateFromChokeRatio.
            aero.ChkRatio = aero.MassFlow / aero.Mchk; // relative choke ratio
            aero.MassFlowFn = aero.MassFlow * (float)System.Math.Pow((double)(aero.T03relrms), 0.5) / (geom.ThroatArea * aero.P03relrms); // mass flow function

            /* outlet calculations */
            /* if polytropic eff opt is FALSE, then isen eff is known,
             * otherwise an initial isen eff is estimated from the user-specified polytropic eff
             */
            if (aero.EtaPolyOpt)
            {
                aero.EtaIsen = (float)System.Math.Pow((double)aero.PressureRatio, (double)((props.Gamma - 1.0f) / props.Gamma)) - 1.0f;
                aero.EtaIsen = aero.EtaIsen / ((float)System.Math.Pow((double)aero.PressureRatio, (double)((props.Gamma - 1.0f) / (props.Gamma * aero.EtaPolyUser))) - 1.0f);
            }
            else
            {
                aero.EtaIsen = aero.EtaIsenUser;
            }

            // iterate on isentropic efficiency until consistent with the real gas exit conditions
            float aEtaIsen_Old;
            float diffEta = 1.0f;
            int iterEta = 0;
            // Outer loop: with the polytropic option, the isentropic efficiency is re-derived from
            // the real-gas polytropic result until the change is below 1e-4.
            while (diffEta > 1E-4f)
            {
                aEtaIsen_Old = aero.EtaIsen;
                // P07 is the stage exit total pressure. Station 7 is the stage exit and station 5
                // the impeller exit.
                aero.P07 = aero.PressureRatio * aero.StagPressure;
                // Isentropic exit temperature along the real-gas isentrope.
                aero.T07isen = RealGasUtils.Temperature(props, aero.StagTemp, aero.StagPressure, aero.P07);
                aero.Vol07isen = RealGasUtils.SpecVol(props, aero.T07isen, aero.P07);
                aero.H07isen = RealGasUtils.Enthalpy(props, aero.T07isen, aero.P07, aero.Vol07isen);
                // The ideal-gas estimate gives a starting temperature only; the loop below
                // corrects it to the target enthalpy.
                aero.T07 = aero.StagTemp + aero.StagTemp / aero.EtaIsen * ((float)System.Math.Pow((double)aero.PressureRatio, (double)((props.Gamma - 1.0f) / props.Gamma)) - 1.0f);

                // find exit total temperature by iteration on total specific enthalpy
                float aH07 = aero.H03 + (aero.H07isen - aero.H03) / aero.EtaIsen;
                float diff7 = 1.0f;
                int iter7 = 0;
                while (diff7 > 1E-1f)
                {
                    aero.Vol07 = RealGasUtils.SpecVol(props, aero.T07, aero.P07);
                    aero.H07 = RealGasUtils.Enthalpy(props, aero.T07, aero.P07, aero.Vol07);
                    float at071 = aero.T07;
                    aero.T07 = aero.T07 * (1f + (aH07 - aero.H07) / aH07);
                    diff7 = (float)System.Math.Abs(aero.T07 - at071);
                    if (float.IsNaN(diff7))
                    {
                        throw new Exception("Divergence in meanline calculation. Calculation unconverged.");
                    }
                    iter7++;
                    if (iter7 > iterLimit)
                    {
                        throw new Exception("Maximum iterations exceeded in meanline calculation. Calculation unconverged.");
                    }
                }

                if (aero.EtaIsenImpUserOpt)
                {
                    aero.EtaIsenImp = aero.EtaIsenImpUser;
                }
                else
                {
                    aero.EtaIsenImp = aero.EtaIsen + 0.07f;
                }
                // The impeller exit total enthalpy equals the stage exit value, because no work is
                // done after the impeller.
                aero.H05 = aero.H07;

                // find impeller exit total pressure by iteration on isentropic total specific enthalpy
                float aH05isen = aero.H03 + aero.EtaIsenImp * (aero.H05 - aero.H03);
                // The stage isentropic exit temperature is the starting guess.
                aero.T05isen = aero.T07isen;
                float diff8 = 1.0f;
                int iter8 = 0;
                while (diff8 > 1E-1f)
                {
                    // Total pressure on the inlet isentrope at the impeller isentropic
                    // temperature.
                    aero.P05rms = RealGasUtils.Pressure(props, aero.StagPressure, aero.StagTemp, aero.T05isen);
                    aero.Vol05isen = RealGasUtils.SpecVol(props, aero.T05isen, aero.P05rms);
                    aero.H05isen = RealGasUtils.Enthalpy(props, aero.T05isen, aero.P05rms, aero.Vol05isen);
                    float at05isen1 = aero.T05isen;
                    aero.T05isen = aero.T05isen * (1f + (aH05isen - aero.H05isen) / aH05isen);
                    diff8 = (float)System.Math.Abs(aero.T05isen - at05isen1);
                    if (float.IsNaN(diff8))
                    {
                        throw new Exception("Divergence in meanline calculation. Calculation unconverged.");
                    }
                    iter8++;
                    if (iter8 > iterLimit)
                    {
                        throw new Exception("Maximum iterations exceeded in meanline calculation. Calculation unconverged.");
                    }
                }
                aero.PressureRatioImp = aero.P05rms / aero.StagPressure;
                // Ideal starting estimate of the impeller exit total temperature, corrected below
                // to match H05.
                aero.T05rms = aero.StagTemp + aero.StagTemp / aero.EtaIsenImp * ((float)System.Math.Pow((double)aero.PressureRatioImp, (double)((props.Gamma - 1.0f) / props.Gamma)) - 1.0f);

                // find impeller exit total temperature by iteration on total specific enthalpy
                float aH05 = aero.H05;
                float diff9 = 1.0f;
                int iter9 = 0;
                while (diff9 > 1E-1f)
                {
                    aero.Vol05rms = RealGasUtils.SpecVol(props, aero.T05rms, aero.P05rms);
                    aero.H05 = RealGasUtils.Enthalpy(props, aero.T05rms, aero.P05rms, aero.Vol05rms);
                    float at05rms1 = aero.T05rms;
                    aero.T05rms = aero.T05rms * (1f + (aH05 - aero.H05) / aH05);
                    diff9 = (float)System.Math.Abs(aero.T05rms - at05rms1);
                    if (float.IsNaN(diff9))
                    {
                        throw new Exception("Divergence in meanline calculation. Calculation unconverged.");
                    }
                    iter9++;
                    if (iter9 > iterLimit)
                    {
                        throw new Exception("Maximum iterations exceeded in meanline calculation. Calculation unconverged.");
                    }
                }
                // The enthalpy rise comes from the corrected real-gas state.
                aero.DeltaH0 = aero.H05 - aero.H03;
                aero.DeltaHisen = aero.EtaIsen * aero.DeltaH0;

                /* the purpose of this is to estimate loading.  Loading can also
                * be estimated from isen eff.  These two values are generally different, which
                * gives rise to the difference in outlet swirl between the PIFUserOpt TRUE and
                * FALSE options.  Also PIF depents on loading, so the option is to have
                * the estimate of loading that is made using velocity triangles automatically
                * eg Section 4.4 "Dixon: Fluid Mechanics of turbomachinery".
                * The following variables and equations define this "machine loading", based
                * upon the ratio of exit to inlet relative blade velocity
                */

                aero.W5rms = aero.RelVelRatio * aero.W3shr; // exit relative velocity;
                // Same PIF guess and slip loop as the ideal path, with a real-gas static exit
                // state computed on each pass.
                aero.PIF = 1.04f; // start with guess value for PIF

                aero.Beta5rms = (float)(geom.BetaBlade5 + 5f);

                // set up number of impeller passes
                float aPassalong = geom.NMain + geom.NSplit;

                /* iteration here */
                int iter5 = 0;
                float diff5 = 1.0f;
                while (diff5 > 1e-06)
                {
                    aBeta5old = aero.Beta5rms;
                    /* now calculate u5, Vw5, etc */
                    
                    aero.U5 = aero.W5rms * (float)System.Math.Sin((float)(System.Math.PI) / 180 * aero.Beta5rms) * aero.W5rms * (float)System.Math.Sin((float)(System.Math.PI) / 180 * aero.Beta5rms);
                    // Same Euler-work quadratic for U5 as the ideal path.
                    aero.U5 = aero.U5 + (float)4.0f * (aero.U3rms * aero.Vw3rms + aero.DeltaH0 / aero.PIF);
                    aero.U5 = 0.5f * (aero.W5rms * (float)System.Math.Sin((float)System.Math.PI / 180 * aero.Beta5rms) + (float)System.Math.Pow((double)aero.U5, 0.5));
                    geom.D5 = 60.0f / ((float)System.Math.PI) * aero.U5 / aero.Omega;
                    aero.SzrFlowCoeff = aero.MassFlow / (aero.Rho03 * aero.U5 * geom.D5 * geom.D5); // Szarazdy flow coefficient to Eckardt's definition
                    if (aero.PIFUserOpt)
                    {
                        aero.PIF = aero.PIFUser;
                    }
                    else
                    {
                        // Example: a flow coefficient of 0.09 gives 1.03.
                        aero.PIF = 1.0f + 0.0027f / aero.SzrFlowCoeff;
                    }
                    float ala5rms;
                    ala5rms = (float)System.Math.Tan(geom.BetaBlade5 * System.Math.PI / 180);
                    aD5_rat1 = (float)(aero.U5 * System.Math.Sqrt(System.Math.Cos(geom.BetaBlade5 * System.Math.PI / 180)) / (aero.W5rms * System.Math.Pow((double)aPassalong, 0.7)));

                    // Root of the slip quadratic for cos(Beta5). A negative discriminant gives
                    // NaN, which the check below catches.
                    aero.Beta5rms = -ala5rms * aD5_rat1 + (float)System.Math.Sqrt((float)(1.0f + ala5rms * ala5rms - aD5_rat1 * aD5_rat1));
                    aero.Beta5rms = aero.Beta5rms / (1.0f + ala5rms * ala5rms);
                    aero.Beta5rms = (float)System.Math.Acos(aero.Beta5rms) * (180.0f / (float)System.Math.PI);
                    aero.Ww5rms = aero.W5rms * (float)System.Math.Sin((float)System.Math.PI / 180 * aero.Beta5rms);
                    aero.Vw5rms = aero.U5 - aero.Ww5rms;
                    aero.Vm5rms = aero.W5rms * (float)System.Math.Cos((float)(System.Math.PI) / 180 * aero.Beta5rms);
                    aero.Alpha5rms = (180 / (float)System.Math.PI) * (float)System.Math.Atan(aero.Vw5rms / aero.Vm5rms);
                    aero.V5rms = aero.Vw5rms / (float)System.Math.Sin((float)(System.Math.PI) / 180 * aero.Alpha5rms);
                    aero.H5rms = aero.H05 - 0.5f * aero.V5rms * aero.V5rms;
                    // Ideal-gas Cp at the exit total temperature gives only the first static
                    // temperature guess.
                    aero.Cp5 = (float)RealGasUtils.Cp_Ideal(props, aero.T05rms);

                    aero.T5rms = aero.H5rms / aero.Cp5;

                    // find static conditions by iteration on total specific enthalpy - somewhat different routine
                    float aH5rms1 = aero.H5rms;
                    float diff6 = 1.0f;
                    int iter6 = 0;
                    while (diff6 > 1E-1f)
                    {
                        // Static pressure along the isentrope from impeller exit totals.
                        aero.P5rms = RealGasUtils.Pressure(props, aero.P05rms, aero.T05rms, aero.T5rms);
                        aero.Vol5rms = RealGasUtils.SpecVol(props, aero.T5rms, aero.P5rms);
                        aero.H5rms = RealGasUtils.Enthalpy(props, aero.T5rms, aero.P5rms, aero.Vol5rms);
                        float at5rms1 = aero.T5rms;
                        aero.T5rms = aero.T5rms * (1f + (aH5rms1 - aero.H5rms) / aH5rms1);
                        diff6 = (float)System.Math.Abs(aero.T5rms - at5rms1);
                        if (float.IsNaN(diff6))
                        {
                            throw new Exception("Divergence in exit beta calculation. Calculation unconverged.");
                        }
                        iter6++;
                        if (iter6 > iterLimit)
                        {
                            throw new Exception("Maximum iterations exceeded in exit beta calculation. Calculation unconverged.");
                        }
                    }

                    diff5 = (float)System.Math.Abs((aero.Beta5rms - aBeta5old) / aero.Beta5rms);
                    if (float.IsNaN(diff5))
                    {
                        throw new Exception("Divergence in exit beta calculation. Calculation unconverged.");
                    }
                    iter5++;
                    if (iter5 > iterLimit)
                    {
                        throw new Exception("Maximum iterations exceeded in exit beta calculation. Calculation unconverged.");
                    }
                }

                // calculate Gamma, specific heat and entropy at exit

                aero.Gamma5 = RealGasUtils.Gamma(props, aero.T5rms, aero.P5rms, aero.Vol5rms);
                aero.Cp5 = RealGasUtils.Cp(props, aero.T5rms, aero.P5rms, aero.Vol5rms);
                aero.S5 = RealGasUtils.Entropy(props, aero.T5rms, aero.Vol5rms);
                // estimate Gamma via linear interpolation
                aero.GammaMean = (aero.Gamma3 + aero.Gamma5) / 2.0f;

                aero.EtaPolyImp = (aero.GammaMean - 1.0f) / aero.GammaMean * (float)System.Math.Log((double)aero.PressureRatioImp) / (float)System.Math.Log((double)(aero.T05rms / aero.StagTemp));
                aero.EtaPoly = (aero.GammaMean - 1.0f) / aero.GammaMean * (float)System.Math.Log((double)aero.PressureRatio) / (float)System.Math.Log((double)(aero.T07 / aero.StagTemp));
                // The real-gas ratio of polytropic to isentropic efficiency rescales the
                // isentropic value toward the user polytropic target.
                float aEtaRatio = aero.EtaPoly / aero.EtaIsen;
                if (aero.EtaPolyOpt)
                {
                    // Only with the polytropic option; otherwise EtaIsen stays fixed and the loop
                    // ends after its second pass.
                    aero.EtaIsen = aero.EtaPolyUser / aEtaRatio;
                }
                diffEta = System.Math.Abs(aero.EtaIsen - aEtaIsen_Old);
                if (float.IsNaN(diffEta))
                {
                    throw new ApplicationException("Divergence in isentropic efficiency calculation. Calculation unconverged.");
                }
                iterEta++;
                if (iterEta > iterLimit)
                {
                    throw new ApplicationException("Maximum iterations exceeded in isentropic efficiency calculation. Calculation unconverged.");
                }
            }

            // Speed of sound from sqrt(gamma*P*v), the ideal form applied with real-gas gamma.
            aero.C5rms = (float)System.Math.Sqrt((float)(aero.Gamma5 * aero.P5rms * aero.Vol5rms));
            aero.M5rms = aero.V5rms / aero.C5rms;
            // Exit width from continuity with real-gas specific volume.
            geom.B5 = aero.MassFlow * aero.Vol5rms / (aero.Vm5rms * (float)System.Math.PI * geom.D5);

            //tip clearance - must be after B5 calculation
            if (geom.ClearUserOpt)
            {
                geom.ClearRatio = geom.ClearUser / geom.B5; //calculated ratio
            }
            else
            {
                geom.ClearRatio = geom.ClearRatioUser;
            }


            aero.Loading = aero.DeltaH0 / (aero.U5 * aero.U5); // stage loading
            aero.Power = aero.MassFlow * aero.DeltaH0; // stage power
            aero.Q3 = aero.MassFlow / aero.Rho03; // volumetric flow rate at shroud inlet
            // compressor specific speed
            aero.Ns = 0.10471976f * aero.Omega * (float)System.Math.Pow((double)aero.Q3, 0.5) / (float)System.Math.Pow((double)aero.DeltaHisen, 0.75);
            // gamma*P*v at inlet totals stands in for the squared speed of sound.
            aero.MachU5 = aero.U5 / (float)System.Math.Sqrt(aero.GammaMean * aero.StagPressure * aero.Vol03); //Mach number based on rotor exit velocity
            switch (props.ViscosityOption)
            {
                case GasPropsTypes.ViscosityType.Sutherland:		// Sutherland's law
                    props.Mu = props.SutherlandC1 * (float)System.Math.Pow((double)(aero.StagTemp), 1.5f) / (aero.StagTemp + props.SutherlandS); //Dynamic viscosity
                    props.Nu = props.Mu / aero.Rho03; //Knematic viscosity
                    break;
                case GasPropsTypes.ViscosityType.Dynamic:		// specified dynamic viscosity
                    props.Mu = props.MuUser;
                    props.Nu = props.Mu / aero.Rho03;
                    break;
                case GasPropsTypes.ViscosityType.Kinematic:		// specified kinematic viscosity
                    props.Nu = props.NuUser;
                    props.Mu = props.Nu * (float)aero.Rho03;
                    break;
                default:
                    throw new ApplicationException(Message.Format("Unknown viscosity calculation option specified"));
            }

            aero.Reb5 = aero.U5 * (float)geom.B5 / props.Nu; //Re based on blade height at impeller exit
            aero.Red5 = aero.U5 * (float)geom.D5 / props.Nu; //Re based on impeller exit diameter

            return;
        }

        /// <summary>
		/// Performs part of the main meanline calculation using a real gas model.
        /// </summary>
		/// <remarks>
		/// This subroutine iterates to find the static density at the rms inlet corresponding to the mass flow rate
		/// for the specified shroud inlet diameter, and then finds the shroud incidence from the user-specified
		/// incidence or choking factor.
		/// </remarks>
		internal void D3ShrSpecified_Real()
		{
			// Annulus area with blockage for the given casing diameter.
			geom.A3 = aero.Blockage * (float)System.Math.PI * (geom.D3Shr * geom.D3Shr - geom.D3Hub * geom.D3Hub) / 4.0f;
			aero.Vol03 = RealGasUtils.SpecVol(props, aero.StagTemp, aero.StagPressure);
			aero.Rho03 = 1.0f / aero.Vol03;

			/*
				* iterate on Rho3 until mass flow rate calculated using realgas equn of state
				* agrees with target value.
				* Also unfortunately Rho3rms is partly calculated using CP3, which is a function of static conditions,
				* so slight modification is required.
				*/
			aero.T3rms = aero.StagTemp; // initial guess
			aero.P3rms = aero.StagPressure;
			aero.Vol3rms = aero.Vol03;
			aero.Rho3rms = aero.Rho03;

            float aRho3rms1,
                  diff = 1.0f;
            int iter = 0;
            // Outer loop on static density, relative tolerance 1e-4. Cp3 and Gamma3 are refreshed
            // from the latest static state on each pass.
            while (diff > 1E-4)
			{
				aRho3rms1 = aero.Rho3rms;
				aero.Cp3 = RealGasUtils.Cp(props, (float)aero.T3rms, (float)aero.P3rms, (float)aero.Vol3rms);
				aero.Gamma3 = RealGasUtils.Gamma(props, (float)aero.T3rms, (float)aero.P3rms, (float)aero.Vol3rms);
				// Velocity from continuity using the density from the previous pass.
				aero.Vm3rms = aero.MassFlow / (aero.Rho3rms * geom.A3);
				aero.V3rms = aero.Vm3rms / (float)System.Math.Cos((float)(System.Math.PI) / 180 * aero.Alpha3);
				aero.H03 = RealGasUtils.Enthalpy(props, aero.StagTemp, aero.StagPressure, aero.Vol03);
				aero.H3rms = aero.H03 - (float)0.5f * aero.V3rms * aero.V3rms;
				// Ideal-style temperature guess from Cp, refined by the inner enthalpy loop.
				aero.T3rms = aero.H3rms / aero.Cp3;
				// iteratively determine static conditions at this point
				float aH3rms1 = aero.H3rms;
				float diff2 = 1.0f;
				int iter2i = 0;
				while (diff2 > 1E-1f)
				{
					aero.P3rms = RealGasUtils.Pressure(props, aero.StagPressure, aero.StagTemp, aero.T3rms);
					aero.Vol3rms = RealGasUtils.SpecVol(props, aero.T3rms, aero.P3rms);
					aero.H3rms = RealGasUtils.Enthalpy(props, aero.T3rms, aero.P3rms, aero.Vol3rms);
					float at3rms1 = aero.T3rms;
					aero.T3rms = aero.T3rms * (1.0f + (aH3rms1 - aero.H3rms) / aH3rms1);
					diff2 = (float)System.Math.Abs(aero.T3rms - at3rms1);
					if (float.IsNaN(diff2))
					{
						throw new Exception("Error in shroud inlet angle calculation. Calculation unconverged");
					}

					iter2i++;
					if (iter2i > iterLimit)
					{
						throw new Exception("Maximum iterations exceeded in shroud inlet angle calculation. Calculation unconverged.");
					}
				}
				// Density is the inverse of real-gas specific volume.
				aero.Rho3rms = 1.0f / aero.Vol3rms;
				diff = (float)System.Math.Abs((aRho3rms1 - aero.Rho3rms) / aRho3rms1);
                if (float.IsNaN(diff))
                {
                    throw new Exception("Error in shroud inlet angle calculation. Calculation unconverged.");
                }
                iter++;
				if (iter > iterLimit)
				{
					throw new Exception("Maximum iterations exceeded in shroud inlet angle calculation. Calculation unconverged.");
				}
            }

			geom.D3rms = (geom.D3Hub * geom.D3Hub + geom.D3Shr * geom.D3Shr) / 2.0f;
			geom.D3rms = (float)System.Math.Sqrt(geom.D3rms);

			aero.C3rms = (float)RealGasUtils.Sonic(props, (float)aero.T3rms, (float)aero.P3rms);
			aero.M3rms = aero.V3rms / aero.C3rms;
			aero.Vw3rms = aero.Vm3rms * (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Alpha3);
			aero.S3 = RealGasUtils.Entropy(props, aero.T3rms, aero.Vol3rms);

			/* now perform velocity triangle calculations */
			aero.U3rms = (float)System.Math.PI * geom.D3rms * aero.Omega / 60.0f;
			aero.W3rms = aero.Vm3rms * aero.Vm3rms + (aero.U3rms - aero.Vw3rms) * (aero.U3rms - aero.Vw3rms);
			aero.W3rms = (float)System.Math.Pow((double)aero.W3rms, 0.5);
			aero.Beta3rms = (180 / (float)System.Math.PI) * (float)System.Math.Atan(((double)aero.U3rms - aero.Vw3rms) / aero.Vm3rms);
			aero.H03relrms = aero.H3rms + 0.5f * aero.W3rms * aero.W3rms;

			// First guess for the relative total temperature; corrected below.
			aero.T03relrms = aero.H03relrms / aero.Cp3;

			// find static conditions by iteration on specific enthalpy
            float aH03relrms1 = aero.H03relrms;
            float diff3 = 1.0f;
            int iter3 = 0;
            while (diff3 > 1E-1f)
            {
                aero.P03relrms = RealGasUtils.Pressure(props, (float)aero.P3rms, (float)aero.T3rms, aero.T03relrms);
                aero.Vol03relrms = RealGasUtils.SpecVol(props, aero.T03relrms, aero.P03relrms);
                aero.H03relrms = RealGasUtils.Enthalpy(props, aero.T03relrms, aero.P03relrms, aero.Vol03relrms);
                float at03relrms1 = aero.T03relrms;
                aero.T03relrms = aero.T03relrms * (1f + (aH03relrms1 - aero.H03relrms) / aH03relrms1);
                diff3 = (float)System.Math.Abs(aero.T03relrms - at03relrms1);
                if (float.IsNaN(diff3))
                {
                    throw new Exception("Error in shroud inlet angle calculation. Calculation unconverged.");
                }
                iter3++;
                if (iter3 > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in shroud inlet angle calculation. Calculation unconverged.");
                }
            }
			aero.M3relrms = aero.W3rms / aero.C3rms;

			if (aero.ChokeUserOpt)
			{
				aero.U3shr = (float)System.Math.PI * geom.D3Shr * aero.Omega / 60.0f;
				aero.Vm3shr = aero.MerVelGrad * aero.Vm3rms;
				aero.Vw3shr = CalcVw3Shr(aero.Vm3shr, aero.Vw3rms, geom.D3rms, geom.D3Shr);
				aero.Beta3shr = (180 / (float)System.Math.PI) * (float)System.Math.Atan(((double)aero.U3shr - aero.Vw3shr) / aero.Vm3shr);
				// Required choke mass is the design flow divided by the user choke ratio.
				float aAn = aero.MassFlow / aero.ChokeUser;

				// Real-gas throat area that just passes that mass at relative totals.
				float aThroat = Throat_Real(aero.T03relrms, aero.P03relrms, aAn);
				float aIncShr_old;
				float aDiff = 1.0f;
				aero.IncShr = 0.0f;
				int iter2 = 0;
				while (aDiff > 0.001)
				{
					aIncShr_old = aero.IncShr;
					geom.BetaBlade3shr = aero.Beta3shr - aero.IncShr;
					geom.ThroatArea = ThroatArea();
					// Same cosine correction as the ideal form: throat area error drives the blade
					// angle. Acos gives NaN outside -1 to 1.
					aero.IncShr = aero.Beta3shr - (180 / (float)System.Math.PI) * (float)System.Math.Acos((float)System.Math.Cos((float)System.Math.PI * geom.BetaBlade3shr / 180) * (1.0 + (aThroat - geom.ThroatArea) / aThroat));
					aDiff = (float)System.Math.Abs(aIncShr_old - aero.IncShr);
					if (float.IsNaN(aDiff))
					{
						throw new Exception("Error in shroud incidence calculation. Calculation unconverged.");
					}
					iter2++;
					if (iter2 > iterLimit)
					{
						throw new Exception("Maximum iterations exceeded in shroud incidence calculation. Calculation unconverged.");
					}
				}
			}
			else
			{
				aero.IncShr = aero.IncShrUser;
			}
		}
        /// <summary>
		/// Performs part of the main meanline calculation using a real gas model.
        /// </summary>
		/// <remarks>
		/// This subroutine iterates to find shroud inlet area from the user-specified shroud incidence angle, or 
		/// alternatively the user-specified choking factor.
		/// The routine then iterates to find the static density at the shroud corresponding to the mass flow rate.
		/// </remarks>
		internal void BetaBlade3ShrSpecified_Real()
		{
            float aIncShrUser_Old;
            

			aero.Vol03 = (float)RealGasUtils.SpecVol(props, aero.StagTemp, aero.StagPressure);
			aero.Rho03 = 1.0f / aero.Vol03;
			geom.BetaBlade3shr = geom.BetaBlade3ShrUser;
			if (aero.ChokeUserOpt)
			{
				aero.IncShr = 0.0f;
			}
			else
			{
				aero.IncShr = aero.IncShrUser;
			}

			/* iterate on Rho3 until mass flow rate calculated using realgas equn of state
			* agrees with target value.
			* Also unfortunately Rho3rms is partly calculated using CP3, which is a function of static conditions,
			* so slight modification is required.
			*/
			aero.T3rms = aero.StagTemp; // initial guess
			// Initial static state for the first pass; later passes start from the last static
			// state.
			aero.P3rms = aero.StagPressure;
			aero.Vol3rms = aero.Vol03;
			aero.Rho3rms = aero.Rho03;

			float diff = 1.0f;
			int iter = 0;
            // Outer incidence loop, tolerance 0.001 degrees.
            while (diff > 1E-3)
            {
                aIncShrUser_Old = aero.IncShr;
                aero.Beta3shr = geom.BetaBlade3shr + aero.IncShr;
                // The diameter restarts at twice the hub diameter for every incidence trial.
                geom.D3Shr = 2.0f * geom.D3Hub;

                float aD3Shr_Old_2;
                float diff2 = 1.0f;
                int iter2 = 0;
                while (diff2 > 1E-6)
                {
                    aD3Shr_Old_2 = geom.D3Shr;
                    
					geom.D3rms = (geom.D3Hub * geom.D3Hub + geom.D3Shr * geom.D3Shr) / 2.0f;

					geom.D3rms = (float)System.Math.Pow((double)geom.D3rms, 0.5);
					// Gamma and Cp from the previous static state lag the diameter solve by one
					// inner pass.
					aero.Gamma3 = (float)RealGasUtils.Gamma(props, (float)aero.T3rms, (float)aero.P3rms, (float)aero.Vol3rms);
					aero.Cp3 = (float)RealGasUtils.Cp(props, (float)aero.T3rms, (float)aero.P3rms, (float)aero.Vol3rms);
					aero.H03 = RealGasUtils.Enthalpy(props, aero.StagTemp, aero.StagPressure, aero.Vol03);

					switch (aero.Preswirl)
                    {
						case 0:
                            aero.Vm3rms = (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Alpha3) + (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Beta3shr);
                            aero.Vm3rms = 60.0f * aero.MerVelGrad * aero.Vm3rms;
                            aero.Vm3rms = geom.D3Shr * aero.Omega * (float)Math.PI / aero.Vm3rms;
                            break;
						case 1:
							aero.Vm3rms = geom.D3rms / geom.D3Shr * (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Alpha3) + aero.MerVelGrad * (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Beta3shr);
                            aero.Vm3rms = geom.D3Shr * aero.Omega * (float)Math.PI / (60.0f * aero.Vm3rms);
                            break;
						case 2:
							aero.Vm3rms = geom.D3Shr / geom.D3rms * (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Alpha3) + aero.MerVelGrad * (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Beta3shr);
                            aero.Vm3rms = geom.D3Shr * aero.Omega * (float)Math.PI / (60.0f * aero.Vm3rms);
                            break;
						case 3:
							aero.Vm3rms = aero.VwRatioUser * (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Alpha3) + aero.MerVelGrad * (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Beta3shr);
                            aero.Vm3rms = geom.D3Shr * aero.Omega * (float)Math.PI / (60.0f * aero.Vm3rms);
                            break;
                        default:
							aero.Vm3rms = (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Alpha3) + (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Beta3shr);
                            aero.Vm3rms = 60.0f * aero.MerVelGrad * aero.Vm3rms;
                            aero.Vm3rms = geom.D3Shr * aero.Omega * (float)Math.PI / aero.Vm3rms;
                            break;
                    }
                    aero.V3rms = aero.Vm3rms / (float)System.Math.Cos((float)(System.Math.PI) / 180 * aero.Alpha3);
					aero.H3rms = aero.H03 - (float)0.5f * aero.V3rms * aero.V3rms;
					aero.T3rms = aero.H3rms / aero.Cp3;
					// iteratively determine static conditions at this point
					float aH3rms1 = aero.H3rms;
					float diff3 = 1.0f;
					int iter3 = 0;
					while (diff3 > 1E-1f)
					{
						aero.P3rms = RealGasUtils.Pressure(props, aero.StagPressure, aero.StagTemp, aero.T3rms);
						aero.Vol3rms = RealGasUtils.SpecVol(props, aero.T3rms, aero.P3rms);
						aero.H3rms = RealGasUtils.Enthalpy(props, aero.T3rms, aero.P3rms, aero.Vol3rms);
						float at3rms1 = aero.T3rms;
						aero.T3rms = aero.T3rms * (1f + (aH3rms1 - aero.H3rms) / aH3rms1);
						diff3 = (float)System.Math.Abs(aero.T3rms - at3rms1);
						if (float.IsNaN(diff3))
						{
							throw new Exception("Divergence in shroud inlet diameter calculation. Calculation unconverged.");
						}
						iter3++;
						if (iter3 > iterLimit)
						{
							throw new Exception("Maximum iterations exceeded in shroud inlet diameter calculation. Calculation unconverged.");
						}
					}
					aero.Rho3rms = 1.0f / aero.Vol3rms;
					// Continuity area from real-gas density.
					geom.A3 = aero.MassFlow / (aero.Rho3rms * aero.Vm3rms);

                    geom.D3Shr = 4.0f * geom.A3 / ((float)aero.Blockage * (float)System.Math.PI);
					geom.D3Shr = (float)System.Math.Pow((double)(geom.D3Shr + geom.D3Hub * geom.D3Hub), 0.5);
					diff2 = (float)System.Math.Abs((geom.D3Shr - aD3Shr_Old_2) / aD3Shr_Old_2);


					if (float.IsNaN(diff2))
					{
                        throw new Exception("Divergence in shroud inlet diameter calculation. Calculation unconverged.");
					}
					iter2++;
					if (iter2 > iterLimit)
					{
						throw new Exception("Maximum iterations exceeded in shroud inlet diameter calculation. Calculation unconverged.");
					}
                }

				aero.C3rms = (float)RealGasUtils.Sonic(props, (float)aero.T3rms, (float)aero.P3rms);
				aero.M3rms = aero.V3rms / aero.C3rms;
				aero.Vw3rms = aero.Vm3rms * (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Alpha3);
				aero.S3 = RealGasUtils.Entropy(props, aero.T3rms, aero.Vol3rms);

				/* now perform velocity triangle calculations */
				aero.U3rms = (float)System.Math.PI * geom.D3rms * aero.Omega / 60.0f;
				aero.W3rms = aero.Vm3rms * aero.Vm3rms + (aero.U3rms - aero.Vw3rms) * (aero.U3rms - aero.Vw3rms);
				aero.W3rms = (float)System.Math.Pow((double)aero.W3rms, 0.5);
				aero.Beta3rms = (180 / (float)System.Math.PI) * (float)System.Math.Atan(((double)aero.U3rms - aero.Vw3rms) / aero.Vm3rms);
				aero.H03relrms = aero.H3rms + 0.5f * aero.W3rms * aero.W3rms;
				aero.T03relrms = aero.H03relrms / aero.Cp3;

                // find static conditions by iteration on specific enthalpy
                float aH03relrms1 = aero.H03relrms;
                float diff4 = 1.0f;
                int iter4 = 0;
                while (diff4 > 1E-1f)
                {
                    aero.P03relrms = RealGasUtils.Pressure(props, (float)aero.P3rms, (float)aero.T3rms, aero.T03relrms);
                    aero.Vol03relrms = RealGasUtils.SpecVol(props, aero.T03relrms, aero.P03relrms);
                    aero.H03relrms = RealGasUtils.Enthalpy(props, aero.T03relrms, aero.P03relrms, aero.Vol03relrms);
                    float at03relrms1 = aero.T03relrms;
                    aero.T03relrms = aero.T03relrms * (1f + (aH03relrms1 - aero.H03relrms) / aH03relrms1);
                    diff4 = (float)System.Math.Abs(aero.T03relrms - at03relrms1);
                    if (float.IsNaN(diff4))
                    {
                        throw new Exception("Divergence in shroud inlet diameter calculation. Calculation unconverged.");
                    }
                    iter4++;
                    if (iter4 > iterLimit)
                    {
                        throw new Exception("Maximum iterations exceeded in shroud inlet diameter calculation. Calculation unconverged.");
                    }
                }

                aero.M3relrms = aero.W3rms / aero.C3rms;

				if (aero.ChokeUserOpt)
				{
					float aAn = aero.MassFlow / aero.ChokeUser;
					// Real-gas throat area needed at the relative totals of this pass.
					float aThroat = Throat_Real(aero.T03relrms, aero.P03relrms, aAn);

					geom.BetaBlade3shr = aero.Beta3shr - aero.IncShr;
					geom.ThroatArea = ThroatArea();

					// One incidence update per outer pass; the outer loop repeats it.
					aero.IncShr = aero.Beta3shr - (180 / (float)System.Math.PI) * (float)System.Math.Acos((float)System.Math.Cos((float)System.Math.PI * geom.BetaBlade3shr / 180) * (1.0 + (aThroat - geom.ThroatArea) / aThroat));
				}

				diff = (float)System.Math.Abs(aIncShrUser_Old - aero.IncShr); //check for convergence

				if (float.IsNaN(diff))
				{
					throw new Exception("Divergence in shroud incidence calculation. Calculation unconverged.");
				}
				iter++;
				if (iter > iterLimit)
				{
					throw new Exception("Maximum iterations exceeded in shroud incidence calculation. Calculation unconverged.");
				}

			}
		}

        /// <summary>
		/// Calculates inducer casing diameter at which shroud relative Mach number is minimised using a Newton method.
        /// </summary>
		internal void CalcD3ShrOptimum_Real()
		{
            float d3Shr_o;

			// Minimum real-gas area for the flow at inlet totals. Dividing by 0.98 enlarges the
			// flow and so the bound.
			float aRealThroat = Throat_Real(aero.StagTemp, aero.StagPressure, aero.MassFlow / 0.98f);
			// This area is inverted to a casing diameter with blockage. It is the lower limit of
			// the Newton search.
			d3Shr_o = 4.0f * aRealThroat / ((float)aero.Blockage * (float)System.Math.PI);
			d3Shr_o = (float)System.Math.Pow((double)(d3Shr_o + geom.D3Hub * geom.D3Hub), 0.5);

			float d3ShrMstar; // estimate d3Shr* as percentage of d3Shr
			float d3ShrM1; // to avoid duplicate calculations
			float d3ShrM2;
            float d3Shr_, d3Shr_old;
			d3Shr_ = d3Shr_o;

			int iter = 0;
			float diff = 1.0f;
			while (diff > 0.0001)
			{
				d3Shr_old = d3Shr_;
				// The step is 0.1% of the current diameter; the second derivative uses plus or
				// minus two steps.
				d3ShrMstar = 0.001f * d3Shr_;
				d3ShrM1 = CalcM3RelShr_Real(d3Shr_);
				d3ShrM2 = (CalcM3RelShr_Real(d3Shr_ + d3ShrMstar) - CalcM3RelShr_Real(d3Shr_ - d3ShrMstar)) / (2.0f * d3ShrMstar); // first derivative
				float M3RelShr_2nd_deriv = (CalcM3RelShr_Real(d3Shr_ + (2.0f * d3ShrMstar)) - 2.0f * d3ShrM1 + CalcM3RelShr_Real(d3Shr_ - (2.0f * d3ShrMstar))) / (4.0f * d3ShrMstar * d3ShrMstar);
				// Newton step toward a stationary point of the shroud relative Mach number.
				d3Shr_ = d3Shr_old - d3ShrM2 / M3RelShr_2nd_deriv;
				// Clamped at the choke-limited diameter.
				if (d3Shr_ < d3Shr_o)
				{
					d3Shr_ = d3Shr_o;
				}

				diff = (float)System.Math.Abs((d3Shr_ - d3Shr_old) / d3Shr_old);
				if (float.IsNaN(diff))
				{
					throw new Exception("Divergence in shroud diameter optimisation calculation. Calculation unconverged.");
				}
				iter++;
				if (iter > iterLimit)
				{
					throw new Exception("Maximum iterations exceeded in shroud diameter optimisation calculation. Calculation unconverged.");
				}
			}
			
			geom.D3Shr = d3Shr_;
		}

        /// <summary>
		/// Quick estimation of relative mach number given shroud tip diameter.
        /// </summary>
		/// <remarks>
		/// This routine simply an abbreviated version of D3ShrSpecified_Real()
		/// </remarks>
		/// <returns>Returns relative shroud mach number.</returns>
		internal float CalcM3RelShr_Real(float d3shr)
		{
            float aShrArea;             //shroud inlet area
            float aA3,                  //absolute velocity at rms inlet
                  aVm3rms = 0.0f,       //meridional velocity at rms inlet
                  aCp3 = 0.0f,          //specific heat at rms inlet
                  aH03 = 0.0f,          //total enthalpy at inlet
                  aH3rms = 0.0f,        //static enthalpy at rms
                  aT3rms,               //static temperature at rms
                  aP3rms,               //static pressure at rms
                  aVol3rms,             //static specific volume at rms
                  aRho3rms,             //static density at rms
                  aRho3rms1;            //used for iteration

            float ad3rms, //mean diameter
			au3rms,  //mean blade speed
			avw3rms, //tangential velocity at rms
			aw3rms,  //relative velocity at rms
			ah03relrms,  //relative total enthalpy
			at03relrms,  //relative total temperature
			ap03relrms,  //relative total pressure
			avol03relrms;  //relative total specific volume

			float au3shr, //shroud blade speed
				  aw3shr, //relative velocity at shroud
				  av3shr, //absolute velocity at shroud
				  ah3shr, //static enthalpy at shroud
				  at3shr, //static temperature at shroud
				  ap3shr = 0.0f, //static pressure at shroud
				  avol3shr = 0.0f, //static specific volume at shroud
				  ac3shr, //sonic velocity at shroud
				  avm3shr, //meridional velocity at shroud
				  avw3shr; //tangential velocity at shroud

            float aM3relshr;    // term whose minimum must be found

            // Trial annulus area with blockage.
            aShrArea = aero.Blockage * (float)Math.PI * (d3shr * d3shr - geom.D3Hub * geom.D3Hub) / 4;
            // These writes to aero.Vol03 and aero.Rho03 are side effects repeated by each probe
            // call.
            aero.Vol03 = RealGasUtils.SpecVol(props, aero.StagTemp, aero.StagPressure);
            aero.Rho03 = 1.0f / aero.Vol03;
            aT3rms = aero.StagTemp;
            aP3rms = aero.StagPressure;
            aVol3rms = aero.Vol03;
            aRho3rms = aero.Rho03;

            float diff = 1.0f;
            int iter = 0;
            // Continuity loop on static density, relative tolerance 1e-4.
            while (diff > 1E-4)
            {
                aRho3rms1 = aRho3rms;
                aCp3 = RealGasUtils.Cp(props, aT3rms, aP3rms, aVol3rms);
                aVm3rms = aero.MassFlow / (aRho3rms * aShrArea);
                aA3 = aVm3rms / (float)Math.Cos((float)Math.PI / 180 * aero.Alpha3);
                aH03 = RealGasUtils.Enthalpy(props, aero.StagTemp, aero.StagPressure, aero.Vol03);
                aH3rms = aH03 - 0.5f * aA3 * aA3;
                aT3rms = aH3rms / aCp3;
                float aH3rms_Old = aH3rms;
                float diff2 = 1.0f;
                int iter2 = 0;
                while (diff2 > 1E-1f)
                {
                    aP3rms = RealGasUtils.Pressure(props, aero.StagPressure, aero.StagTemp, aT3rms);
                    aVol3rms = RealGasUtils.SpecVol(props, aT3rms, aP3rms);
                    aH3rms = RealGasUtils.Enthalpy(props, aT3rms, aP3rms, aVol3rms);
                    float aT3rms_Old = aT3rms;
                    // Proportional enthalpy correction to temperature; the tolerance is 0.1 K
                    // absolute.
                    aT3rms = aT3rms * (float)(1.0f + (aH3rms_Old - aH3rms) / aH3rms_Old);
                    diff2 = (float)Math.Abs(aT3rms - aT3rms_Old);
                    if (float.IsNaN(diff2))
                    {
                        throw new Exception("Divergence in shroud inlet relative Mach number calculation. Calculation unconverged.");
                    }
                    iter2++;
                    if (iter2 > iterLimit)
                    {
                        throw new Exception("Maximum iterations exceeded in shroud inlet relative Mach number calculation. Calculation unconverged.");
                    }
                }

                aRho3rms = 1.0f / aVol3rms;
                diff = (float)System.Math.Abs((aRho3rms1 - aRho3rms) / aRho3rms1); //check for convergence
                if (float.IsNaN(diff))
                {
                    throw new Exception("Divergence in shroud inlet relative Mach number calculation. Calculation unconverged.");
                }
                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in shroud inlet relative Mach number calculation. Calculation unconverged.");
                }
            }

            ad3rms = (float)System.Math.Sqrt((double)((geom.D3Hub * geom.D3Hub + d3shr * d3shr) / 2.0f));
            au3rms = (float)System.Math.PI * ad3rms * aero.Omega / 60.0f;
            avw3rms = aVm3rms * (float)System.Math.Tan((float)System.Math.PI / 180 * aero.Alpha3);
            aw3rms = (float)System.Math.Sqrt((double)(aVm3rms * aVm3rms + (au3rms - avw3rms) * (au3rms - avw3rms)));
            ah03relrms = aH3rms + 0.5f * aw3rms * aw3rms;
            at03relrms = ah03relrms / aCp3;

            // find relative total conditions by iteration on specific enthalpy
            float aH03relrms_Old = ah03relrms;
            float diff3 = 1.0f;
            // The counter is reused, so each sub-loop has its own limit of iterLimit.
            iter = 0;
            while (diff3 > 1E-1f)
            {
                // Relative totals along the isentrope from the static RMS state. They are used
                // only inside this loop.
                ap03relrms = RealGasUtils.Pressure(props, aP3rms, aT3rms, at03relrms);
                avol03relrms = RealGasUtils.SpecVol(props, at03relrms, ap03relrms);
                ah03relrms = RealGasUtils.Enthalpy(props, at03relrms, ap03relrms, avol03relrms);
                float at03relrms_Old = at03relrms;
                at03relrms = at03relrms * (1f + (aH03relrms_Old - ah03relrms) / aH03relrms_Old);
                diff3 = (float)System.Math.Abs(at03relrms - at03relrms_Old);
                if (float.IsNaN(diff3))
                {
                    throw new Exception("Divergence in shroud inlet relative Mach number calculation. Calculation unconverged.");
                }
                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in shroud inlet relative Mach number calculation. Calculation unconverged.");
                }
            }

            au3shr = (float)System.Math.PI * d3shr * aero.Omega / 60.0f;
            avm3shr = aVm3rms * aero.MerVelGrad;
            // The swirl law is evaluated with the trial diameters.
            avw3shr = CalcVw3Shr(avm3shr, avw3rms, ad3rms, d3shr);
            aw3shr = (float)System.Math.Sqrt((double)(avm3shr * avm3shr + (au3shr - avw3shr) * (au3shr - avw3shr)));
            av3shr = (float)System.Math.Sqrt((double)(avm3shr * avm3shr + avw3shr * avw3shr));
            ah3shr = aH03 - 0.5f * av3shr * av3shr;
            at3shr = ah3shr / aCp3;

            // find shroud static conditions by iteration on specific enthalpy
            float aH3shr_Old = ah3shr;
            float diff4 = 1.0f;
            iter = 0;
            while (diff4 > 1E-1f)
            {
                ap3shr = RealGasUtils.Pressure(props, aero.StagPressure, aero.StagTemp, at3shr);
                avol3shr = RealGasUtils.SpecVol(props, at3shr, ap3shr);
                ah3shr = RealGasUtils.Enthalpy(props, at3shr, ap3shr, avol3shr);
                float at3shr_Old = at3shr;
                at3shr = at3shr * (1f + (aH3shr_Old - ah3shr) / aH3shr_Old);
                diff4 = (float)System.Math.Abs(at3shr - at3shr_Old);
                if (float.IsNaN(diff4))
                {
                    throw new Exception("Divergence in shroud inlet relative Mach number calculation. Calculation unconverged.");
                }
                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in shroud inlet relative Mach number calculation. Calculation unconverged.");
                }
            }

			/* calculate relative mach number at shroud tip */
			ac3shr = (float)RealGasUtils.Sonic(props, at3shr, ap3shr);
			// The value the Newton search minimises.
			aM3relshr = aw3shr / ac3shr;

			return aM3relshr;
		}

		/// <summary>
		/// Estimate mass flow area for non-ideal gases
        /// </summary>
		/// <remarks>
		/// Newton iteration on static temperature to find the minimum area for the given mass flow
		/// </remarks>
		/// <returns>Returns throat area (m^2)</returns>
		internal float Throat_Real(float T0, float P0, float massflow)
		{
            float ret;			// return value

            float t;
            float dT;
            float df;
            float df2;
            ret = 0.0f;

            // The starting static temperature is 95% of total.
            t = 0.95f * T0;

            float t_Last;
            float diff = 1.0f;

            int iter = 0;

            // Newton on dA/dT = 0 finds the temperature of minimum area, the sonic throat.
            // Relative tolerance 1e-5.
            while (diff > 1e-5)
            {
                t_Last = t;
                dT = 0.001f * t;
                ret = Area_Real(T0, P0, massflow, t);
                df = (Area_Real(T0, P0, massflow, t + dT) - Area_Real(T0, P0, massflow, t - dT)) / (2.0f * dT);
                df2 = (Area_Real(T0, P0, massflow, t + 2 * dT) - 2 * ret + Area_Real(T0, P0, massflow, t - 2 * dT)) / (4.0f * dT * dT);
                // A second derivative near zero gives a huge step.
                t = t - df / df2;
                diff = Math.Abs((t - t_Last) / t_Last);

                if (float.IsNaN(diff))
                {
                    throw new Exception("Divergence in throat area calculation. Calculation unconverged.");
                }

                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in throat area calculation. Calculation unconverged.");
                }
            }
			// Area at the last evaluated temperature.
			return ret;
		}
		/// <summary>
		/// Building block function for Throat_Real
		/// </summary>
		internal float Area_Real(double T0, double P0, double mass, double T)
		{
            double dv = RealGasUtils.SpecVol(props, T0, P0);
            double h0 = RealGasUtils.Enthalpy(props, T0, P0, dv);
            double p = RealGasUtils.Pressure(props, P0, T0, T);
            dv = RealGasUtils.SpecVol(props, T, p);
            double h = RealGasUtils.Enthalpy(props, T, p, dv);
            
            // Velocity from the real-gas enthalpy drop; T above T0 makes the root NaN.
            double velocity = Math.Sqrt(2d*(h0 - h));
            // Area = m*v/V. Here dv already holds the static specific volume.
            double ret = mass * dv / velocity;
            return (float)ret;
        }
        ///<summary>
        /// Calculates hub tangential velocity dependent on preswirl option
        ///</summary>
        /// <param name="vm3hub">Hub meridional velocity.</param> 
        /// <param name="vw3rms">RMS tangential velocity.</param> 
        /// <param name="d3rms">RMS diameter.</param> 
        /// <param name="d3shr">Shroud diameter.</param> 
        /// <returns>Tangential velocity at the hub.</returns>
        internal float CalcVw3Hub(float vm3hub, float vw3rms, float d3rms, float d3shr)
		{
			float vw3hubReturn;

			// Swirl laws must match CalcVw3Shr: 0 uses the absolute angle, 1 free vortex, 2 forced
			// vortex, 3 linear with the user ratio. Other values behave as 0.
			switch (aero.Preswirl)
			{
				case 0:
                    vw3hubReturn = (float)(vm3hub * System.Math.Tan((float)System.Math.PI / 180 * aero.Alpha3));
					break;
				case 1:
					// Free vortex: Vw*D constant. For example, D3rms = 0.076 and D3Hub = 0.04 give
					// 1.9 times the RMS swirl.
					vw3hubReturn = vw3rms * (d3rms / geom.D3Hub);
					break;
				case 2:
					vw3hubReturn = vw3rms * (geom.D3Hub / d3rms);
					break;
				case 3:
					// Linear in diameter, with the RMS value at D3rms and VwRatioUser at the
					// shroud, extrapolated to the hub.
					vw3hubReturn = (aero.VwRatioUser * (geom.D3Hub - d3rms) + (d3shr - geom.D3Hub)) * vw3rms / (d3shr - d3rms);
					break;
                default:
                    vw3hubReturn = (float)(vm3hub * System.Math.Tan((float)(System.Math.PI) / 180 * aero.Alpha3));
                    break;
			}
			return vw3hubReturn;
		}
        ///<summary>
        /// Calculates shroud tangential velocity dependant on preswirl option
        ///</summary>
        /// <param name="vm3shr">Shroud meridional velocity.</param> 
        /// <param name="vw3rms">RMS tangential velocity.</param> 
        /// <param name="d3rms">RMS diameter.</param> 
        /// <param name="d3shr">Shroud diameter.</param> 
        /// <returns>Tangential velocity.</returns>
        internal float CalcVw3Shr(float vm3shr, float vw3rms, float d3rms, float d3shr)
		{
			float vw3shrReturn;

			switch (aero.Preswirl)
			{
				case 0:
					vw3shrReturn = vm3shr * (float)System.Math.Tan((float)(System.Math.PI) / 180 * aero.Alpha3);
					break;
				case 1:
					vw3shrReturn = vw3rms * (d3rms / d3shr);
					break;
				case 2:
					vw3shrReturn = vw3rms * (d3shr / d3rms);
					break;
				case 3:
					// The user ratio is defined as shroud swirl over RMS swirl.
					vw3shrReturn = vw3rms * aero.VwRatioUser;
					break;
				default:
					vw3shrReturn = (float)(vm3shr * System.Math.Tan((float)(System.Math.PI) / 180 * aero.Alpha3));
					break;
			}
			return vw3shrReturn;
		}

        #endregion
        #region Compressor bladed area and geometry calculation

        /// <summary>
        /// Calculates actual area of flow passage at the shroud inlet based on specified tip diameter and leading edge angle
        /// </summary>
        /// <returns>Minimum area perpendicular to the blade camber line, m^2</returns>
        internal float ThroatArea()
		{
            float Area;
			int nSpan;
            float multFactor;
			
			Area = 0.0f;
			// Ten equal radial strips from hub to shroud.
			nSpan = 10;
			multFactor = 1.0f;

			float[] r = new float[nSpan+1];
			float[] beta = new float[nSpan+1];
			float[] thk = new float[nSpan+1];
			float[] axialArea = new float[nSpan+1];

			r[0] = 0.5f*geom.D3Hub;
			int i;
            // The hub angle follows the same stacking rule as the meanline. Options 1 and 2 take
            // the user hub angle directly.
            switch (geom.Stacking)
            {
                case 0:
                    beta[0] = 2.0f * r[0] / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
                    beta[0] = (180 / (float)System.Math.PI) * (float)System.Math.Atan(beta[0]);
                    break;
                case 1:
                    beta[0] = geom.BetaBlade3HubUser;
                    break;
                case 2:
                    beta[0] = geom.BetaBlade3HubUser;
                    break;
                default:
                    beta[0] = 2.0f * r[0] / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
                    beta[0] = (180 / (float)System.Math.PI) * (float)System.Math.Atan(beta[0]);
                    break;
            }

			// Thickness is linear in diameter; at r[0] this reduces to ThkHub.
			thk[0] = geom.ThkHub * (geom.D3Shr - 2.0f * r[0]) / (geom.D3Shr - geom.D3Hub) + geom.ThkShr * (2.0f * r[0] - geom.D3Hub) / (geom.D3Shr - geom.D3Hub);
			r[nSpan] = 0.5f * geom.D3Shr;

			// calculate area at leading edge
			axialArea[0] = 0.0f;
			for (i = 1; i < nSpan + 1; i++)
			{
				// Strips are equally spaced in radius.
				r[i] = r[0] + (float)i / nSpan * (r[nSpan] - r[0]);
				switch (geom.Stacking)
				{
					case 0:
						beta[i] = 2.0f * r[i] / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
						beta[i] = (180 / (float)System.Math.PI) * (float)System.Math.Atan(beta[i]);
						break;
					case 1:
						// Same tangent-linear and sine-linear interpolation as the meanline
						// stacking. Both read geom.BetaBlade3hub, which must already be set.
						beta[i] = (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180) - (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3hub / 180);
						beta[i] = (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180) - beta[i] * (geom.D3Shr - 2.0f * r[i]) / (geom.D3Shr - geom.D3Hub);
						beta[i] = (180 / (float)System.Math.PI) * (float)System.Math.Atan(beta[i]);
						break;
					case 2:
						beta[i] = (float)System.Math.Sin((float)System.Math.PI * geom.BetaBlade3shr / 180) - (float)System.Math.Sin((float)System.Math.PI * geom.BetaBlade3hub / 180);
						beta[i] = (float)System.Math.Sin((float)System.Math.PI * geom.BetaBlade3shr / 180) - beta[i] * (geom.D3Shr - 2.0f * r[i]) / (geom.D3Shr - geom.D3Hub);
						beta[i] = (180 / (float)System.Math.PI) * (float)System.Math.Asin(beta[i]);
						break;
					default:
						beta[i] = 2.0f * r[i] / geom.D3Shr * (float)System.Math.Tan((float)System.Math.PI * geom.BetaBlade3shr / 180);
						beta[i] = (180 / (float)System.Math.PI) * (float)System.Math.Atan(beta[i]);
						break;
				}
				thk[i] = geom.ThkHub * (geom.D3Shr - 2.0f * r[i]) / (geom.D3Shr - geom.D3Hub) + geom.ThkShr * (2.0f * r[i] - geom.D3Hub) / (geom.D3Shr - geom.D3Hub);
				// Strip area is (mean pitch times cos(mean angle) minus mean thickness) times the
				// strip height, for one passage. Negative widths subtract area.
				axialArea[i] = ((float)(System.Math.PI) * (r[i - 1] + r[i]) * (float)System.Math.Cos((float)(System.Math.PI) / 180 * (beta[i - 1] + beta[i]) / 2.0f) / geom.NMain - (thk[i - 1] + thk[i]) / 2.0f) * (r[i] - r[i - 1]);
				Area = Area + axialArea[i];
			}
            // Scaled by the number of main blades to give the total area. multFactor is 1.
            Area = Area * multFactor * geom.NMain;

			return Area;
		}

        /// <summary>
		/// Calculates mass flow area at shroud inlet for a user-specified leading edge profile and main blade metal angle.
		/// Typically used for comparison with meanline code.
        /// </summary>
		/// <remarks>
		/// This routine requires a blade metal angle, so that camber information from the geom.Stacking option is available.
        /// </remarks>
		/// <returns>Returns mass flow area at shroud inlet.</returns>
		internal float ModifiedThroatArea(float Dhub, float Dshr, float BetaBladeShr)
		{
            float Area;			// end result, returned
			int nSpan;
            float multFactor;
			
			Area = 0.0f;
			nSpan = 10;
			multFactor = 1.0f;

			float[] r = new float[nSpan+1];
			float[] x = new float[nSpan+1];
			float[] beta = new float[nSpan+1];
			float[] thk = new float[nSpan+1];
			float[] axialArea = new float[nSpan+1];

			// The leading edge length in the meridional plane sets the strip positions, so a zero
			// length divides by zero below.
			float xLE = (float)BezierUtils.Dist(geom.HubLE, geom.ShrLE);

			r[0]=0.5f*Dhub;
			x[0]=0.0f;
			// The hub uses span fraction 0. Stacking options 1 and 2 interpolate by span fraction,
			// not diameter.
			beta[0] = BetaBlade(Dhub, 0.0f, Dshr, BetaBladeShr);
			thk[0] = geom.ThkHub;
			r[nSpan] = 0.5f*Dshr;

			for(int i=1;i<nSpan+1;i++)
			{
				r[i] = r[0]+(float)i/nSpan*(r[nSpan]-r[0]);
				x[i] = i/(float)nSpan*xLE;
				beta[i] = BetaBlade(2.0f*r[i], x[i]/xLE, Dshr, BetaBladeShr);
				// Thickness is linear along the leading edge length rather than along diameter.
				thk[i] = geom.ThkHub*(xLE-x[i])/xLE + geom.ThkShr*x[i]/xLE;
				// Strip height is the distance along the leading edge, not the radial step as in
				// ThroatArea.
				axialArea[i] = ((float)(System.Math.PI)*(r[i-1]+r[i])*(float)System.Math.Cos((float)(System.Math.PI)/180*(beta[i-1]+beta[i])/2.0f)/geom.NMain - (thk[i-1]+thk[i])/2.0f)*(x[i]-x[i-1]);
				Area = Area + axialArea[i];
			}
			Area = Area*multFactor*geom.NMain;

			return Area;
		}

        /// <summary>
		/// Calculates camber angle at given diameter and spanwise location using blade inlet angle and the geom.Stacking specification.
        /// </summary>
		/// <returns>Blade camber angle at specified location, degrees.</returns>
		private float BetaBlade(float D, float spanFrac, float Dshr, float BetaBladeShr)
		{
			float aReturn = 0.0f;		// end result, returned

			switch(geom.Stacking)
			{
				case 0:
					// Constant lead: tan(beta) proportional to diameter.
					aReturn = D/Dshr*(float)System.Math.Tan(Utils.DegreesToRadians(BetaBladeShr));
					aReturn = (float)Utils.RadiansToDegrees(System.Math.Atan(aReturn));
					break;
				case 1:
					aReturn = (float)System.Math.Tan(Utils.DegreesToRadians(BetaBladeShr)) - (float)System.Math.Tan(Utils.DegreesToRadians(geom.BetaBlade3HubUser));
					// The tangent moves linearly from the hub value at span 0 to the shroud value
					// at span 1.
					aReturn = (float)System.Math.Tan(Utils.DegreesToRadians(BetaBladeShr)) - aReturn*(1.0f-spanFrac);
					aReturn = (float)Utils.RadiansToDegrees(System.Math.Atan(aReturn));
					break;
				case 2:
					aReturn = (float)System.Math.Sin(Utils.DegreesToRadians(BetaBladeShr)) - (float)System.Math.Sin(Utils.DegreesToRadians(geom.BetaBlade3HubUser));
					aReturn = (float)System.Math.Sin(Utils.DegreesToRadians(BetaBladeShr)) - aReturn*(1.0f-spanFrac);
					aReturn = (float)Utils.RadiansToDegrees(System.Math.Asin(aReturn));
					break;
				default:
					// Unlike the meanline switches, an unknown stacking option throws here.
					throw new ApplicationException("Unknown leading edge blade angle option specified.");
			}
			return aReturn;
		}

        /// <summary>
        /// Calculates diffuser, shroud and inducer casing geometry, including meridional profiles.
        /// </summary>
        internal void CalcDuctGeom()
        {
            // ratio1 is impeller length over exit diameter, interpolated in specific speed between
            // 0.08 at Ns 0.35 and 0.35 at Ns 0.84. It also sets fract3 and fract6.
            float ratio1 = (float)Utils.LinearInterp(new PointF(0.35f, 0.08f), new PointF(0.84f, 0.35f), aero.Ns, true);
            if (geom.ImpellerLengthUserOpt == true)
            {
                geom.ImpellerLength = geom.ImpellerLengthUser;
            }
            else
            {
                geom.ImpellerLength = ratio1;
            }

            float ratio2 = (float)Utils.LinearInterp(new PointF(0.35f, 0.01f), new PointF(0.84f, 0.25f), aero.Ns, true);
            float ratio3 = (float)Utils.LinearInterp(new PointF(0.35f, 0.43f), new PointF(0.84f, 0.9f), aero.Ns, true);

            // Exit draft angle falls from 87 degrees at low Ns to 78 at high Ns.
            geom.DraftExit = (float)Utils.LinearInterp(new PointF(0.84f, 78.0f), new PointF(0.35f, 87f), aero.Ns, true);

            // Coordinates have the impeller exit hub at X = 0, and the inlet lies at negative X.
            geom.Hub[0].X = -(geom.ImpellerLength * geom.D5 + 0.5f * (geom.D3Shr - geom.D3Hub));
            geom.Hub[0].Y = 0.5f * geom.D3Hub;
            geom.Hub[1].X = -(geom.ImpellerLength * geom.D5);
            geom.Hub[1].Y = 0.5f * geom.D3Hub;

            geom.Hub[5].X = 0f;					 // impeller exit location
            geom.Hub[5].Y = 0.5f * geom.D5;

            geom.Hub[6].X = 0f;				    // impeller exit location
            geom.Hub[6].Y = 0.5f * geom.D5 + geom.B5;

            // Hub intersection point: the straight inlet hub line at the inlet draft angle,
            // extended to the exit plane.
            geom.HubIntPnt = new PointF(0f, 0.5f * geom.D3Hub - (geom.Hub[1].X * (float)System.Math.Tan(geom.DraftInlet * System.Math.PI / 180)));
            
            geom.Hub[4].X = 0f;			// impeller exit location
            // ratio3 sets the height where the hub arc ends on the exit plane, as a fraction of
            // the exit radius.
            geom.Hub[4].Y = ratio3 * geom.Hub[5].Y;        // Y-coordinate of the star point of circular arc

            // Arc radius fitted in the corner between the inlet draft line and the exit plane.
            geom.HubArcRadius = (geom.Hub[4].Y - geom.HubIntPnt.Y) / (float)System.Math.Tan(0.5f * (90f - geom.DraftInlet) * System.Math.PI / 180);
            // The radius is capped at the impeller length, and the arc end point is moved to stay
            // tangent.
            if (geom.HubArcRadius > geom.ImpellerLength * geom.D5)
            {
                geom.HubArcRadius = geom.ImpellerLength * geom.D5;
                geom.Hub[4].Y = geom.HubIntPnt.Y + geom.HubArcRadius * (float)System.Math.Tan(0.5f * (90f - geom.DraftInlet) * System.Math.PI / 180);
            }
            geom.HubArcCentre = new PointF(-geom.HubArcRadius, geom.Hub[4].Y);


            // Arc tangent points on the inlet line and at mid-angle.
            geom.Hub[2].X = geom.HubArcCentre.X + geom.HubArcRadius * (float)System.Math.Sin(geom.DraftInlet * System.Math.PI / 180);
            geom.Hub[2].Y = geom.HubArcCentre.Y - geom.HubArcRadius * (float)System.Math.Cos(geom.DraftInlet * System.Math.PI / 180);
            geom.Hub[3].X = geom.HubArcCentre.X + geom.HubArcRadius * (float)System.Math.Sin(0.5 * (90f + geom.DraftInlet) * System.Math.PI / 180);
            geom.Hub[3].Y = geom.HubArcCentre.Y - geom.HubArcRadius * (float)System.Math.Cos(0.5 * (90f + geom.DraftInlet) * System.Math.PI / 180);

            //Control Points
            geom.HubCtrl[0] = geom.Hub[1];
            geom.HubCtrl[2] = geom.HubIntPnt;
            geom.HubCtrl[4] = geom.Hub[5];
            float lpower;
            // lpower pulls the Bezier control points from the arc tangent points toward the
            // intersection point. At low Ns it is 0.
            lpower = (float)Utils.LinearInterp(new PointF(0.35f, 0.0f), new PointF(0.84f, 0.25f), aero.Ns, true);
            // fract1 places control point 1 between the arc start and the intersection point;
            // lpower = 0 places it at the arc start.
            float fract1 = (geom.HubIntPnt.X - geom.Hub[2].X + lpower * (geom.Hub[2].X - geom.Hub[1].X)) / (geom.HubIntPnt.X - geom.Hub[1].X);
            geom.HubCtrl[1].X = geom.Hub[2].X * fract1 + geom.HubIntPnt.X * (1f - fract1);
            geom.HubCtrl[1].Y = geom.Hub[2].Y * fract1 + geom.HubIntPnt.Y * (1f - fract1);
            float fract2 = (geom.Hub[4].Y - geom.HubIntPnt.Y + lpower * (geom.Hub[5].Y - geom.Hub[4].Y)) / (geom.Hub[5].Y - geom.HubIntPnt.Y);
            geom.HubCtrl[3].X = geom.Hub[4].X * fract2 + geom.HubIntPnt.X * (1f - fract2);
            geom.HubCtrl[3].Y = geom.Hub[4].Y * fract2 + geom.HubIntPnt.Y * (1f - fract2);

            geom.HubCtrlBspline[0] = geom.HubCtrl[0];
            geom.HubCtrlBspline[4] = geom.HubCtrl[4];
            geom.HubCtrlBspline[2] = geom.HubCtrl[2];
            // fract3 = 0.82 - ratio1 pulls the B-spline control points toward the end points for
            // long impellers.
            float fract3 = 0.82f - ratio1;
            geom.HubCtrlBspline[1].X = geom.HubCtrl[0].X + fract3 * (geom.HubCtrl[1].X - geom.HubCtrl[0].X);
            geom.HubCtrlBspline[1].Y = geom.HubCtrl[0].Y + fract3 * (geom.HubCtrl[1].Y - geom.HubCtrl[0].Y);
            geom.HubCtrlBspline[3].X = geom.HubCtrl[4].X + fract3 * (geom.HubCtrl[3].X - geom.HubCtrl[4].X);
            geom.HubCtrlBspline[3].Y = geom.HubCtrl[4].Y + fract3 * (geom.HubCtrl[3].Y - geom.HubCtrl[4].Y);


            geom.Shr[0].X = -(geom.ImpellerLength * geom.D5 + 0.5f * (geom.D3Shr - geom.D3Hub));
            geom.Shr[0].Y = 0.5f * geom.D3Shr;
            geom.Shr[1].X = -(geom.ImpellerLength * geom.D5);
            geom.Shr[1].Y = 0.5f * geom.D3Shr;

			// Shroud exit points sit one exit width upstream of the hub, so the exit passage is B5
			// wide.
			geom.Shr[5].X = -geom.B5;					 // impeller exit location
            geom.Shr[5].Y = 0.5f * geom.D5;

            geom.Shr[6].X = -geom.B5 ;			    	// impeller exit location
            geom.Shr[6].Y = 0.5f * geom.D5 + geom.B5;


            // Shroud intersection point: the exit draft line extended back to the inlet casing
            // radius.
            geom.ShrIntPnt = new PointF(geom.Shr[5].X - (geom.Shr[5].Y - geom.Shr[1].Y) / (float)System.Math.Tan(geom.DraftExit * System.Math.PI / 180), 0.5f * geom.D3Shr);
            // ratio2 places the start of the shroud arc along the straight inlet casing.
            geom.Shr[2].X = geom.Shr[1].X + ratio2 * (geom.Shr[5].X - geom.Shr[1].X);
            geom.Shr[2].Y = 0.5f * geom.D3Shr;
            geom.ShrArcRadius = (geom.ShrIntPnt.X - geom.Shr[2].X) / (float)System.Math.Tan(0.5f * geom.DraftExit * System.Math.PI / 180);
            // The radius is capped so that the arc cannot rise above the exit radius; the arc
            // start is moved to stay tangent.
            if (geom.ShrArcRadius > (geom.Shr[5].Y - geom.Shr[2].Y))
            {
                geom.ShrArcRadius = geom.Shr[5].Y - geom.Shr[2].Y;
                geom.Shr[2].X = geom.ShrIntPnt.X - geom.ShrArcRadius * (float)System.Math.Tan(0.5f * geom.DraftExit * System.Math.PI / 180);
            }

            geom.ShrArcCentre = new PointF(geom.Shr[2].X, geom.Shr[2].Y + geom.ShrArcRadius);

            geom.Shr[3].X = geom.ShrArcCentre.X + geom.ShrArcRadius * (float)System.Math.Sin(0.5f * geom.DraftExit * System.Math.PI / 180);
            geom.Shr[3].Y = geom.ShrArcCentre.Y - geom.ShrArcRadius * (float)System.Math.Cos(0.5f * geom.DraftExit * System.Math.PI / 180);
            // 0.5*(2*DraftExit) is DraftExit itself.
            geom.Shr[4].X = geom.ShrArcCentre.X + geom.ShrArcRadius * (float)System.Math.Sin(0.5f * (2 * geom.DraftExit) * System.Math.PI / 180);
            geom.Shr[4].Y = geom.ShrArcCentre.Y - geom.ShrArcRadius * (float)System.Math.Cos(0.5f * (2 * geom.DraftExit) * System.Math.PI / 180);

            //Control Points
            geom.ShrCtrl[0] = geom.Shr[1];
            geom.ShrCtrl[2] = geom.ShrIntPnt;
            geom.ShrCtrl[4] = geom.Shr[5];
            // The shroud uses a steeper lpower range (0 to 0.5) than the hub (0 to 0.25).
            lpower = (float)Utils.LinearInterp(new PointF(0.35f, 0.0f), new PointF(0.84f, 0.5f), aero.Ns, true);
            float fract4 = (geom.ShrIntPnt.X - geom.Shr[2].X + lpower * (geom.Shr[2].X - geom.Shr[1].X)) / (geom.ShrIntPnt.X - geom.Shr[1].X);
            geom.ShrCtrl[1].X = geom.Shr[2].X * fract4 + geom.ShrIntPnt.X * (1f - fract4);
            geom.ShrCtrl[1].Y = geom.Shr[2].Y * fract4 + geom.ShrIntPnt.Y * (1f - fract4);
            float fract5 = (geom.Shr[4].Y - geom.ShrIntPnt.Y + lpower * (geom.Shr[5].Y - geom.Shr[4].Y)) / (geom.Shr[5].Y - geom.ShrIntPnt.Y);
            geom.ShrCtrl[3].X = geom.Shr[4].X * fract5 + geom.ShrIntPnt.X * (1f - fract5);
            geom.ShrCtrl[3].Y = geom.Shr[4].Y * fract5 + geom.ShrIntPnt.Y * (1f - fract5);

            geom.ShrCtrlBspline[0] = geom.ShrCtrl[0];
            geom.ShrCtrlBspline[4] = geom.ShrCtrl[4];
            geom.ShrCtrlBspline[2] = geom.ShrCtrl[2];
            float fract6 = 0.82f - ratio1;
            geom.ShrCtrlBspline[1].X = geom.ShrCtrl[0].X + fract6 * (geom.ShrCtrl[1].X - geom.ShrCtrl[0].X);
            geom.ShrCtrlBspline[1].Y = geom.ShrCtrl[0].Y + fract6 * (geom.ShrCtrl[1].Y - geom.ShrCtrl[0].Y);
            geom.ShrCtrlBspline[3].X = geom.ShrCtrl[4].X + fract6 * (geom.ShrCtrl[3].X - geom.ShrCtrl[4].X);
            geom.ShrCtrlBspline[3].Y = geom.ShrCtrl[4].Y + fract6 * (geom.ShrCtrl[3].Y - geom.ShrCtrl[4].Y);


            // inlet lines and control points

            geom.HubInCtrl[3] = geom.Hub[1];
            geom.HubInCtrl[0].X = geom.Hub[0].X;
            // Inlet hub control point 5% below the hub radius.
            geom.HubInCtrl[0].Y = geom.HubInCtrl[3].Y * 0.95f;
            geom.HubInCtrl[2].Y = geom.HubInCtrl[0].Y;
            geom.HubInCtrl[2].X = geom.HubInCtrl[3].X + (float)((geom.HubInCtrl[2].Y - geom.HubInCtrl[3].Y) / System.Math.Tan(geom.DraftInlet * System.Math.PI / 180));

            geom.HubInCtrl[1].X = 0.5f * (geom.HubInCtrl[0].X + geom.HubInCtrl[2].X);
            geom.HubInCtrl[1].Y = geom.HubInCtrl[0].Y;

            geom.ShrInCtrl[3] = geom.Shr[1];
            geom.ShrInCtrl[0].X = geom.Shr[0].X;
            // Inlet shroud control point 5% above the shroud radius.
            geom.ShrInCtrl[0].Y = geom.ShrInCtrl[3].Y * 1.05f;
            geom.ShrInCtrl[1].X = geom.ShrInCtrl[0].X * (2.0f / 3.0f) + geom.ShrInCtrl[3].X * (1.0f / 3.0f);
            geom.ShrInCtrl[1].Y = geom.ShrInCtrl[0].Y;
            geom.ShrInCtrl[2].X = geom.ShrInCtrl[0].X * (1.0f / 3.0f) + geom.ShrInCtrl[3].X * (2.0f / 3.0f);
            geom.ShrInCtrl[2].Y = geom.ShrInCtrl[3].Y;


            // hub and shroud discharge lines and control points

			geom.HubOutCtrl[0] = geom.Hub[5];
			geom.HubOutCtrl[1] = geom.Hub[6];
            geom.ShrOutCtrl[0] = geom.Shr[5];
            geom.ShrOutCtrl[1].Y = geom.Shr[6].Y;
            // The shroud exit line follows the exit draft angle.
            geom.ShrOutCtrl[1].X = geom.ShrOutCtrl[0].X + (float)((geom.ShrOutCtrl[1].Y - geom.ShrOutCtrl[0].Y) / System.Math.Tan(geom.DraftExit * System.Math.PI / 180));

			// calculate actual leading edge location
			geom.ShrLE = BezierUtils.BezierPt(geom.ShrCtrl, BezierUtils.Bezier_t(geom.ShrCtrl, geom.ShrLEloc));
			// The hub leading edge is found from the shroud point along the user inclination.
			geom.HubLE = HubPt(geom.HubCtrl,geom.ShrLE, geom.LEInclinationUser, geom.NormalToHubLE);
        }
		/// <summary>
		/// Calculates remainder of profile-dependent geometry variables after actual leading-edge location is found from the impeller ducting geometry.
		/// </summary>
		/// <param name="nSpan">Number of points used to discretise the blade leading edge for mass-flow and area calculations.</param>
		internal void CalcBladeGeom(int nSpan)
		{
			// Actual inclination in degrees, from the axial offset over the leading edge length.
			// Coincident points divide by zero.
			geom.LEInclination = (float)Utils.RadiansToDegrees(System.Math.Asin((geom.HubLE.X - geom.ShrLE.X) / BezierUtils.Dist(geom.HubLE, geom.ShrLE)));

			double BetaBlade5Max = 10.0f;
			// Correction is a fifth of the exit blade angle, capped at 10 degrees.
			float thetaCorr = (float)System.Math.Min(geom.BetaBlade5/5.0f, BetaBlade5Max);
			float thetaRatio = geom.RakeAngle / 3.0f;
			// Shroud turning margin is 90% of the inlet-to-exit blade angle difference, but at
			// least 4 degrees.
			float incShr = (float)System.Math.Max(0.9*(station4.Shr.BetaBlade - geom.BetaBlade5), 4.0);

			double MPrimeTE = BezierUtils.MprimeTE(geom.ShrCtrl, BezierUtils.Bezier_t(geom.ShrCtrl, geom.ShrLE), 1.0);
			geom.ShrThetaLE = 0.0f;

			// calculate shroud turning
			PointF[] pt1 = new PointF[5];
			pt1[0] = new PointF(0.0f, station4.Shr.BetaBlade);
			pt1[1] = new PointF(25.0f, 0.5f * (station4.Shr.BetaBlade + (geom.BetaBlade5 - thetaCorr)));
			pt1[2] = new PointF(50.0f, geom.BetaBlade5 - thetaCorr);
			pt1[3] = new PointF(75.0f, geom.BetaBlade5 - thetaCorr);
			pt1[4] = new PointF(100.0f, geom.BetaBlade5);
			PointF[] pt2 = new PointF[5];
			// calculate suction surface
			pt2[0] = new PointF(0.0f, station4.Shr.BetaBlade);
			pt2[1] = new PointF(25.0f, geom.BetaBlade5 - 0.3f * incShr);
			pt2[2] = new PointF(50.0f, geom.BetaBlade5 - incShr);
			pt2[3] = new PointF(75.0f, geom.BetaBlade5 - 0.5f * incShr);
			pt2[4] = new PointF(100.0f, geom.BetaBlade5);

			PointF[] pt = new PointF[5];
			// Blends suction-surface and shroud distributions by inclination: 0 degrees uses the
			// shroud shape only, 90 degrees uses the suction one.
			for (int k = 0; k < 5; k++)
			{
				pt[k] = new PointF(k * 25.0f, pt2[k].Y * (float)(geom.LEInclination / 90) + pt1[k].Y * (float)((90 - geom.LEInclination) / 90));
			}
			geom.ShrBetaCtrl = BezierUtils.Bezier_ctrl(pt);
			double aThetaTE = BezierUtils.ThetaTE(geom.ShrBetaCtrl, MPrimeTE, geom.ShrThetaLE);

			double MPrimeLE = BezierUtils.MprimeTE(geom.HubCtrl, BezierUtils.Bezier_t(geom.HubCtrl, geom.HubLE), 1.0);
			geom.HubThetaLE = 0.0f;
            geom.HubThetaCtrl[0] = new PointF(0.0f, geom.HubThetaLE);
            // Hub trailing edge wrap equals the shroud wrap plus a rake term. For example, B5/D5 =
            // 0.05 and a 30 degree rake add 0.1*tan(30) in degrees, about 3.3.
            geom.HubThetaCtrl[4] = new PointF(100.0f, (float)aThetaTE + 2.0f * geom.B5 / geom.D5 * (float)Utils.RadiansToDegrees(Math.Tan(Utils.DegreesToRadians(geom.RakeAngle))));
            // Inner control points follow the blade angle slopes at 20% and 80%.
            geom.HubThetaCtrl[1] = new PointF(20.0f, geom.HubThetaCtrl[0].Y + (float)(MPrimeLE * 0.2 * Utils.RadiansToDegrees(Math.Tan(Utils.DegreesToRadians((double)station4.Hub.BetaBlade)))));
            geom.HubThetaCtrl[3] = new PointF(80.0f, geom.HubThetaCtrl[4].Y - (float)(MPrimeLE * 0.2f * Utils.RadiansToDegrees(Math.Tan(Utils.DegreesToRadians(geom.BetaBlade5 - thetaRatio)))));
            geom.HubThetaCtrl[2] = new PointF(50.0f, 0.5f * (geom.HubThetaCtrl[1].Y + geom.HubThetaCtrl[3].Y));



            double RatioSplit;
            // Splitter start fraction runs from 0.3 for a radial leading edge to 0.1 at 90 degrees
            // inclination.
            RatioSplit = 0.1 * (geom.LEInclination / 90.0f) + 0.3 * ((90.0f - geom.LEInclination) / 90.0f);

			// The splitter starts at that fraction of the way from the leading edge to the shroud
			// end. ShrLEloc - (ShrLEloc - 1)*ratio moves toward 1.
			geom.SplitterShrLE = BezierUtils.BezierPt(geom.ShrCtrl, BezierUtils.Bezier_t(geom.ShrCtrl, geom.ShrLEloc - (geom.ShrLEloc - 1.0f) * RatioSplit));
			geom.SplitterHubLE = HubPt(geom.HubCtrl, geom.SplitterShrLE, geom.LEInclination, geom.NormalToHubLE);
		}

        /// <summary>
        /// Calculates hub leading edge profile as mid-point on camber lying along specified flow angle from the shroud leading edge.
        /// </summary>
        /// <param name="hubCtrl">Bezier control points for hub meridional profile.</param>
        /// <param name="shrPt">Bezier co-ordinates of shroud profile mid-point.</param>
        /// <param name="angle">Leading edge flow angle, measured from y-axis.</param>
        /// <param name="normal">Normal hub profile option; used when spanwise beta profile and rake angle are specified.</param>
        /// <returns>Bezier co-oridnates of hub profile mid-point.</returns>
		private PointF HubPt(PointF[] hubCtrl,PointF shrPt,float angle, bool normal)
		{
			// calculate Hub profile as centreline laying along the specified leading edge angle from the shroud profile

			PointF aReturn;	// return value
            // Start from the hub Bezier point matched to the shroud point's location.
            aReturn = BezierUtils.BezierPt(hubCtrl,BezierUtils.Bezier_t(hubCtrl,shrPt));
			// When normal is true, the matched hub point is used directly and the angle is
			// ignored.
			if(normal == false)
			{
				double aDiff;
                PointF aPoint;

				// Reference vector from the shroud point straight down to the axis; the angle is
				// measured from it.
				Vector2D corrVector = new Vector2D(shrPt, new PointF(shrPt.X,0));

				aPoint = new PointF();
				aDiff = 1.0;
				int iter = 0;
				// Tolerance of 0.01 degrees.
				while(aDiff > 0.01)
				{
					Vector2D ptVector = new Vector2D(shrPt, aReturn);

					// A point along the wanted angle at the current shroud-to-hub distance,
					// projected back onto the hub curve.
					aPoint.X = (float)(shrPt.X + ptVector.Length * System.Math.Sin(Utils.DegreesToRadians(angle)));
					aPoint.Y = (float)(shrPt.Y - ptVector.Length * System.Math.Cos(Utils.DegreesToRadians(angle)));

					aReturn = BezierUtils.BezierPt(hubCtrl,BezierUtils.Bezier_t(hubCtrl,aPoint));

                    // The error is the difference between the actual and wanted angle of the
                    // shroud-to-hub vector.
                    aDiff = System.Math.Abs(Utils.Angle2D(corrVector, ptVector) - angle);
					iter++;
					if(iter > iterLimit)
					{
                        throw new ApplicationException("Maximum iterations exceeded finding hub point");
					}
				}
			}
			return aReturn;
		}
        #endregion
        #endregion
        #endregion
    }
}
