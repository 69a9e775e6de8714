using System;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    /// <summary>
    /// Calculates fluid properties using real gas equations of state.
    /// </summary>
    public class RealGasUtils
    {
        private const int iterLimit = 100;
        /// <summary>
        /// Return the RedlichKwong verus fluid fit exponent.
        /// </summary>
        /// <param name="props"></param>
        /// <returns></returns>
        public static double RK_n(gasProps props)
        {
            // Exponent n in a(T) = alpha0 * (T/Tc)^-n, a quadratic in the acentric factor; a zero
            // acentric factor gives 0.4986.
            return 0.4986 + 1.1735 * props.Acentric + 0.4754 * props.Acentric * props.Acentric;
        }
        /// <summary>
        /// Return the RedlichKwong RK_alpha0 fit coefficient.
        /// </summary>
        /// <param name="props"></param>
        /// <returns></returns>
        public static double RK_alpha0(gasProps props)
        {
            // 0.42747 and 0.08664 are the standard Redlich-Kwong critical-point constants for a
            // and b.
            return 0.42747 * props.R * props.R * props.Tc * props.Tc / (props.Pc);
        }
        /// <summary>
        /// Return the RedlichKwong RK_b fit coefficient.
        /// </summary>
        /// <param name="props"></param>
        /// <returns></returns>
        public static double RK_b(gasProps props)
        {
            return 0.08664 * props.R * props.Tc / (props.Pc);
        }
        /// <summary>
        /// Return the RedlichKwong RK_c fit coefficient.
        /// </summary>
        /// <param name="props"></param>
        /// <returns></returns>
        public static double RK_c(gasProps props)
        {
            double b, alpha0, tst;
            b = RK_b(props);
            alpha0 = RK_alpha0(props);
            // c is the volume translation that makes the equation return the given critical volume
            // Vc at (Tc, Pc); it is used as V - b + c in the repulsive term.
            tst = props.Pc + alpha0 / (props.Vc * (props.Vc + b));
            tst = props.R * props.Tc / tst + b - props.Vc;
            return tst;
        }

        /// <summary>
        /// Return the RedlichKwong RK_alpha coefficient.
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T"></param>
        /// <returns></returns>
        public static double RK_a(gasProps props, double T)
        {
            double n, alpha0;
            n = RK_n(props);
            alpha0 = RK_alpha0(props);
            // At T = Tc the factor is 1 and a equals alpha0; with n > 0, a falls as T rises.
            return alpha0 * Math.Pow(T / props.Tc, -1 * n);
        }
        /// <summary>
        /// Return the RedlichKwong RK_alpha derivative dAdT fit coefficient.
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T"></param>
        /// <returns></returns>
        public static double RK_dadT(gasProps props, double T)
        {
            double alpha0, n, tst;
            alpha0 = RK_alpha0(props);
            n = RK_n(props);
            // Derivative of alpha0 * (T/Tc)^-n, which is -n * alpha0 / Tc * (T/Tc)^-(n+1).
            tst = Math.Pow(T / props.Tc, -1 * (n + 1));
            tst = -1 * n * alpha0 * tst / props.Tc;
            return tst;
        }
        /// <summary>
        /// Return he fluid dVol/dT
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T"></param>
        /// <param name="Vol"></param>
        /// <returns></returns>
        public static double RK_dVdT(gasProps props, double T, double Vol)
        {
            double b, c, a, dAdT;
            double tst, tst1;
            b = RK_b(props);
            c = RK_c(props);
            a = RK_a(props, T);
            dAdT = RK_dadT(props, T);
            // The denominator holds the volume partials and the numerator the temperature partials
            // of the equation of state, so their ratio gives dV/dT at constant pressure by
            // implicit differentiation.
            tst = props.R * T / (Math.Pow(Vol - b + c, 2));
            tst -= a * (2 * Vol + b) / (Math.Pow(Vol * (Vol + b), 2));
            tst1 = props.R / (Vol - b + c) - dAdT / (Vol * (Vol + b));
            tst = tst1 / tst;
            return tst;
        }

        /// <summary>
        /// Return the fluid dP/dT
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T"></param>
        /// <param name="Vol"></param>
        /// <returns></returns>
        public static double RK_dPVdT(gasProps props, double T, double Vol)
        {
            double b, c, a, dAdT;
            double dVdT;
            double tst, tst1, tst2;
            b = RK_b(props);
            c = RK_c(props);
            a = RK_a(props, T);
            dAdT = RK_dadT(props, T);
            dVdT = RK_dVdT(props, T, Vol);
            tst1 = props.R * T / (Vol - b + c) - Vol * props.R * T / (Math.Pow(Vol - b + c, 2)) + a / (Math.Pow(Vol + b, 2));
            tst2 = props.R * Vol / (Vol - b + c) - dAdT / (Vol + b);
            tst = tst1 * dVdT + tst2;
            return tst;
        }

        /// <summary>
        /// Return the fluid specific volume from fluid properties using Redlich-Kwong EOS.  This function provides initial guess and iterates until volume is converged.
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T"></param>
        /// <param name="P"></param>
        /// <returns></returns>
        public static float SpecVol(gasProps props, double T, double P)
        {
            double A, B, C, tmp;
            double err = 1.0;
            int iter = 0;

            // A,B,and C terms of Cubic equation
            B = RK_b(props);
            C = RK_c(props);
            A = RK_a(props, T);
            // Starts from the ideal gas volume R*T/P, so P must be nonzero.
            tmp = props.R * T / P;   //initial values from Gas law

            // iterate to solution
            while (err > 0.001)
            {

                var prev = tmp;
                // Fixed-point step: V = b - c + R*T / (P + a / (V(V + b))), the equation of state
                // solved for the repulsive term.
                tmp = P + A / (tmp * (tmp + B));
                tmp = B - C + props.R * T / tmp;
                // Relative change below 0.1 percent ends the loop; a NaN from a zero or negative
                // volume is thrown as divergence rather than looping to the limit.
                err = Math.Abs((tmp - prev) / prev);
                if (double.IsNaN(err))
                {
                    throw new Exception("Divergence in specific volume calculation. Calculation unconverged.");
                }

                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in specific volume calculation. Calculation unconverged.");
                }
            };

            return (float)tmp;
        }

        /// <summary>
        /// Return the ideal gas specific heat at constant pressure.
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T"></param>
        /// <returns></returns>
        public static double Cp_Ideal(gasProps props, double T)
        {
            double tst = 0.0;
            System.Collections.Generic.List<double> A, B;
            int I;

            // The two coefficient sets meet at Cp_Amax; temperatures are clamped below Cp_Amin and
            // above Cp_Bmax, so outside that range Cp is held at its end value.
            if (T < props.Cp_Amax)
            {
                if (T < props.Cp_Amin)
                {
                    T = props.Cp_Amin;
                }
                I = props.Cp_Apoly;
                A = props.Cp_A;
                B = props.Cp_Aexp;
            }
            else
            {
                if (T > props.Cp_Bmax)
                {
                    T = props.Cp_Bmax;
                }
                I = props.Cp_Bpoly;
                A = props.Cp_B;
                B = props.Cp_Bexp;
            }
            for (int i = 0; i < I; i++)
            {
                tst += A[i] * Math.Pow(T, B[i]);
            }
            for (int i = I; i < A.Count; i++)
            {
                // T must be nonzero; T = 0 gives B/T infinite and a NaN term.
                tst += A[i] * (Math.Pow((B[i] / T), 2) * Math.Exp(B[i] / T) / Math.Pow((Math.Exp(B[i] / T) - 1), 2));
            }
            return tst;
        }

        /// <summary>
        /// Return the specific heat at constant pressure using Reidel-Plank-Miller coefficient data for ideal specific heat, and
        /// the Reidel departure function to subtract the ideal to give proper dependence on Temperature, Specific Volume, and Pressure
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T"></param>
        /// <param name="P"></param>
        /// <param name="Vol"></param>
        /// <returns></returns>
        public static float Cp(gasProps props, double T, double P, double Vol)
        {
            double b = RK_b(props);
            double n = RK_n(props);
            double A = RK_a(props, T);
            double dadT = RK_dadT(props, T);
            double dVdT = RK_dVdT(props, T, Vol);
            double cp = Cp_Ideal(props, T); ;
            double tst = dadT * Math.Log((Vol + b) / Vol) * (1.0 + n) / b;
            // The departure terms are subtracted from the ideal Cp, so the sign of the whole
            // bracket matters.
            tst = tst + props.R - P * dVdT - A * (1.0 + n) * dVdT / (Vol * (Vol + b));
            cp -= tst;
            return (float)cp;
        }

        /// <summary>
        /// Return the ratio of specific heats, gamma.
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T"></param>
        /// <param name="P"></param>
        /// <param name="Vol"></param>
        /// <returns></returns>
        public static float Gamma(gasProps props, double T, double P, double Vol)
        {
            // Cp is evaluated twice with the same arguments; the denominator reads as Cp minus the
            // RK_dPVdT term, treated as a Cv.
            return (float)(Cp(props, T, P, Vol) / (Cp(props, T, P, Vol) - RK_dPVdT(props, T, Vol)));
        }

        /// <summary>
        /// Return the enthalpy of the fluid using reidel plank miller coeffecients and reidel flux term
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T"></param>
        /// <param name="P"></param>
        /// <param name="Vol"></param>
        /// <returns></returns>
        public static float Enthalpy(gasProps props, double T, double P, double Vol)
        {
            int n = iterLimit;
            double h;
            // The ideal enthalpy is integrated from 0 K to T with 100 trapezoids, so the reference
            // state is T = 0 and Cp_Ideal is sampled at 0, which only the clamp to Cp_Amin keeps
            // finite.
            double dT = T / n;
            double T1 = 0.0;
            double ih = 0.0;
            for (int i = 0; i < n; i++)
            {
                ih += 0.5 * dT * (Cp_Ideal(props, T1) + Cp_Ideal(props, T1 + dT));
                T1 += dT;
            }
            double b = RK_b(props);
            double a = RK_a(props, T);
            double dadT = RK_dadT(props, T);
            // Departure of real from ideal enthalpy; it is subtracted from the ideal integral in
            // the next step.
            h = -P * Vol + props.R * T - (T * dadT - a) * Math.Log((Vol + b) / Vol) / b;
            h = ih - h;
            return (float)h;
        }

        /// <summary>
        /// Return the fluid entropy using reidel plank miller coeffecients and the reidel flux term
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T"></param>
        /// <param name="Vol"></param>
        /// <returns></returns>
        public static float Entropy(gasProps props, double T, double Vol)
        {
            double S, DT, I, B, C, dadT, V0, Sdep; int N;
            // The entropy reference is 0 at 273.15 K and 101325 Pa, matching the ideal gas model
            // in span.S.
            double P0 = 101325; double T0 = 273.15; S = 0.0;

            N = iterLimit;
            // DT is negative when T is below 273.15 K, and the integral then runs downward
            // correctly.
            DT = (T - T0) / (N);
            I = T0;

            for (int i = 0; i < N; i++)
            {
                S = S + 0.5 * DT * (Cp_Ideal(props, I) / I + Cp_Ideal(props, I + DT) / (I + DT));
                I = I + DT;
            }

            // V0 is the real gas volume at T and the reference pressure, so the log term measures
            // the departure from that pressure at the same temperature.
            B = RK_b(props); C = RK_c(props); dadT = RK_dadT(props, T); V0 = SpecVol(props, T, P0);
            Sdep = -props.R * Math.Log((Vol - B + C) / V0) - dadT / B * Math.Log((Vol + B) / Vol);
            S = S - Sdep;
            return (float)S;
        }

        /// <summary>
        /// Return the fluid static pressure given the initial and new temperature states, using reidel-plank miller coefficients for ideal properties and Reidel's departure functions
        /// </summary>
        /// <param name="props"></param>
        /// <param name="P1"></param>
        /// <param name="T1"></param>
        /// <param name="T2"></param>
        /// <returns></returns>
        public static float Pressure(gasProps props, double P1, double T1, double T2)
        {
            double P2, V1, S1, G1, S2, S1a, err;
            double Vd, DP, Va, Vb, dSdP1;
            int iter = 0;

            V1 = SpecVol(props, T1, P1);
            S1 = Entropy(props, T1, V1);
            G1 = Gamma(props, T1, P1, V1);
            // Initial guess from the isentropic ideal gas relation using gamma at state 1.
            // Example: gamma 1.4 and T2/T1 = 1.1 give P2 = P1 * 1.1^3.5, about 1.40 * P1.
            P2 = P1 * (float)Math.Pow(T2 / T1, G1 / (G1 - 1.0));
            err = 1.0;
            DP = 1.0;
            while (err > 0.1)
            {
                Vd = SpecVol(props, T2, P2);
                S2 = Entropy(props, T2, Vd);
                Vb = SpecVol(props, T2, P2 - DP);
                Va = SpecVol(props, T2, P2 + DP);
                // Central-difference dS/dP at T2 with step DP, for the Newton step on S2 = S1.
                dSdP1 = (Entropy(props, T2, Va) - Entropy(props, T2, Vb)) / (2.0 * DP);
                S1a = P2;
                P2 = P2 + (S1 - S2) / dSdP1;
                // The difference step is kept at no more than half of the last Newton change, so
                // it shrinks as P2 converges.
                if (DP > 0.5 * Math.Abs(P2 - S1a))
                {
                    DP = 0.5 * Math.Abs(P2 - S1a);
                }
                // Converges on an entropy gap of 0.1 in absolute units, not relative, so tightness
                // depends on the units of R and Cp.
                err = (float)Math.Abs(S2 - S1);
                if (double.IsNaN(err))
                {
                    throw new Exception("Divergence in real pressure calculation. Calculation unconverged.");
                }
                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in real pressure calculation. Calculation unconverged.");
                }
            };
            return (float)P2;
        }

        /// <summary>
        /// Return the fluid static temperature given the initial and new pressure states, using reidel-plank miller coefficients for ideal properties and Reidel's departure functions
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T1"></param>
        /// <param name="P1"></param>
        /// <param name="P2"></param>
        /// <returns></returns>
        public static float Temperature(gasProps props, double T1, double P1, double P2)
        {
            double T2, V1, S1, G1, S2, S1a, err;
            double Vd, DT, Va, Vb, dSdT1;
            int iter = 0;

            V1 = SpecVol(props, T1, P1);
            S1 = Entropy(props, T1, V1);
            G1 = Gamma(props, T1, P1, V1);
            // Isentropic ideal gas starting temperature, with exponent (gamma - 1)/gamma.
            T2 = T1 * (float)Math.Pow(P2 / P1, (G1 - 1.0) / G1);
            err = 1.0;
            DT = 1.0;
            while (err > 0.1)
            {
                Vd = SpecVol(props, T2, P2);
                S2 = Entropy(props, T2, Vd);
                Vb = SpecVol(props, T2 - DT, P2);
                Va = SpecVol(props, T2 + DT, P2);
                dSdT1 = (Entropy(props, T2 + DT, Va) - Entropy(props, T2 - DT, Vb)) / (2 * DT);
                S1a = T2;
                T2 = T2 + (S1 - S2) / dSdT1;
                if (DT > 0.5 * Math.Abs(T2 - S1a))
                {
                    DT = 0.5 * Math.Abs(T2 - S1a);
                }
                err = (float)Math.Abs(S2 - S1);
                if (double.IsNaN(err))
                {
                    throw new Exception("Divergence in real temperature calculation. Calculation unconverged.");
                }
                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in real temperature calculation. Calculation unconverged.");
                }
            };
            return (float)T2;
        }

        /// <summary>
        /// Return the sonic velocity of the fluid
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T"></param>
        /// <param name="P"></param>
        /// <returns></returns>
        public static double Sonic(gasProps props, double T, double P)
        {
            double s, T1, T2, s1, dP, d2, P1, P2;
            double V, V1, V2;
            V = SpecVol(props, T, P);
            s1 = Entropy(props, T, V);
            dP = 1.0;
            P1 = P - dP;
            // Both neighbouring states lie on the same isentrope (Temperature holds entropy
            // fixed), giving the isentropic dP/drho.
            T1 = Temperature(props, T, P, P1);
            V1 = 1.0 / SpecVol(props, T1, P1);
            P2 = P + dP;
            T2 = Temperature(props, T, P, P2);
            V2 = 1.0 / SpecVol(props, T2, P2);
            // With V1 and V2 being densities, this is c^2 = 2*dP / (rho2 - rho1), a central
            // difference over P +/- 1 Pa.
            d2 = 2.0 * dP / (V2 - V1);
            s = Math.Sqrt(d2);
            return s;
        }

        /// <summary>
        /// Return the Flowrate of the fluid at a choked condition with a choked static temperature when given the throat's cross sectional area and the stagnation conditions.
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T0"></param>
        /// <param name="P0"></param>
        /// <param name="Area"></param>
        /// <returns></returns>
        public static double Choke(gasProps props, double T0, double P0, double Area)
        {
            double M, dM;
            double M1, M2, D2M, err = 1.0;
            double step = 1.0;
            int iter = 0;
            double massFlow = 0.0;
            // Despite its name, M is a static temperature; the search starts at 0.95 * T0.
            M = 0.95 * T0;
            while (err > 0.01)
            {
                var prev = M;
                massFlow = MassFlow(props, T0, P0, Area, M);
                M1 = MassFlow(props, T0, P0, Area, M + step);
                M2 = MassFlow(props, T0, P0, Area, M - step);
                dM = (M1 - M2) / (2.0 * step);
                D2M = (MassFlow(props, T0, P0, Area, M + 2.0 * step) - 2.0 * massFlow + MassFlow(props, T0, P0, Area, M - 2.0 * step)) / (4.0 * step * step);
                // Newton step on dm/dT = 0, so the result is the static temperature of maximum
                // mass flow, with both derivatives by finite differences.
                M -= dM / D2M;
                err = Math.Abs(M - prev);
                // The step is kept at no more than half of the last change, as in Pressure and
                // Temperature.
                if (step > 0.5 * err)
                {
                    step = 0.5 * err;
                }
                if (double.IsNaN(err))
                {
                    throw new Exception("Divergence in choke flow calculation. Calculation unconverged.");
                }
                iter++;
                if (iter > iterLimit)
                {
                    throw new Exception("Maximum iterations exceeded in choke flow calculation. Calculation unconverged.");
                }
            };
            return massFlow;
        }

        /// <summary>
        /// Return the flow rate of the fluid given a static temperature and stagnation conditions. The static temperature goes to infinity when at 0 velocity. Given static * velocity form this function the MassFlow Flux = Rho * VelocityMeridional can be computed.
        /// </summary>
        /// <param name="props"></param>
        /// <param name="T0"></param>
        /// <param name="P0"></param>
        /// <param name="Area"></param>
        /// <param name="T"></param>
        /// <returns></returns>
        public static double MassFlow(gasProps props, double T0, double P0, double Area, double T)
        {
            double P, V1, V2, h0, h1, v;
            double massFlow;
            V1 = SpecVol(props, T0, P0);
            h0 = Enthalpy(props, T0, P0, V1);
            // Static pressure on the isentrope from (P0, T0) to T.
            P = Pressure(props, P0, T0, T);
            V2 = SpecVol(props, T, P);
            h1 = Enthalpy(props, T, P, V2);
            // Energy balance h0 = h + v^2/2; T above T0 makes h0 - h1 negative and v NaN.
            v = Math.Sqrt(2 * (h0 - h1));
            // Dividing by specific volume gives density times velocity times area.
            massFlow = v * Area / V2;
            return massFlow;
        }
    }
}
