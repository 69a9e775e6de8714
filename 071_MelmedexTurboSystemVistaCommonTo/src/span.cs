using System;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    /// <summary>
    /// Data structure that contains thermodynamic and kinematic fluid properties at a particular blade span.
    /// </summary>
    public class span
    {
        private float _p0;
        private float _t0;
        private gasProps _props;
        private float _h;
        private float _t;
        private float _p;
        private float _vm;
        private float _vw;
        private float _v;
        private float _w;
        private float _beta;
        private float _h0rel;
        private float _t0rel;
        private float _p0rel;
        private float _d;
        private float _spanFrac;
        private float _betaBlade;

        /// <summary>
        /// Initialize a span from stagnation pressure, stagnation temperature, and fluid properties.
        /// </summary>
        /// <param name="p0">Stagnation pressure in Pa.</param>
        /// <param name="t0">Stagnation temperature in K.</param>
        /// <param name="props">Fluid properties read from file using 'FluidProperties'</param>
        /// <param name="diameter">Local diameter in meters.</param>
        /// <param name="spanFrac">Local span fraction [0,1].</param>
        public span(float p0, float t0, gasProps props, float diameter, float spanFrac)
        {
            _p0 = p0;
            _t0 = t0;
            _props = props;
            _d = diameter;
            _spanFrac = spanFrac;
            // Static equals stagnation until a Calculate method runs, i.e. a fluid at rest.
            _p = p0;
            _t = t0;
        }

        /// <summary>
        /// This calculation uses the blade speed (omega, in rpm) and the local peripheral fluid velocity (vw)
        /// and the meridional fluid velocity (vm) to calculate all the local fluid properties in this class.
        /// Note that vw, vm, and omega are 'signed' (+/-) values used to calculate the direction of the respective
        /// vectors relative to the nominal axis of rotation of the impeller.  The sign is important to get correct swirl.
        /// </summary>
        /// <param name="vw">Tangential velocity of the fluid.</param>
        /// <param name="omega">Blade speed in rpms.</param>
        /// <param name="vm">Meridional velocity of the fluid.</param>
        public void CalculateFromVm(float vw, float omega, float vm)
        {
            // Static properties must come first; CalcRelative reads _vm, _vw, _h, _t and _p set
            // there.
            CalcStaticFromVm(vw, vm);
            CalcRelative(omega);
        }

        /// <summary>
        /// This calculation uses the blade speed (omega, in rpm) and the local peripheral fluid velocity (vw)
        /// and the meridional mass flow flux (Rho * Vm) to calculate all the local fluid properties in this class.
        /// flow through a blade row.  This calculation iterates on the local fluid density until([2] A, pg 203, Eq 4.102) 
        /// is converged.
        /// </summary>
        /// <param name="vw">Tangential velocity of the fluid.</param>
        /// <param name="omega">Blade speed in rpms.</param>
        /// <param name="massFlux">Meridional mass flow flux (Density * Meridional velocity).</param>
        public void CalculateFromFlux(float vw, float omega, float massFlux)
        {
            CalcStaticFromFlux(vw, massFlux);
            CalcRelative(omega);
        }


        /// <summary>
        /// Calculates all the static properties from Vw and Vm.  Vw and Vm are computed
        /// in VistaTurbo as the flow field is solved for each iteration.
        /// </summary>
        /// <param name="vw">Tangential velocity of the fluid.</param>
        /// <param name="vm">Meridional velocity of the fluid.</param> 
        private void CalcStaticFromVm(float vw, float vm)
        {
            _vw = vw;
            _vm = vm;
            _v = ((float)Utils.VelMag(_vm, _vw));
            // Static enthalpy from stagnation enthalpy minus kinetic energy. Example: H0 = 300000
            // and V = 100 give 295000.
            _h = H0 - 0.5f * _v * _v;
            // Ideal gas T = h / Cp with Cp = R*gamma/(gamma-1); the real gas branch then uses this
            // as its starting guess.
            _t = _h * (_props.Gamma - 1.0f) / (_props.R * _props.Gamma);
            switch (_props.GasModel)
            {
                case 0:
                    // Isentropic ideal gas relation from stagnation to static.
                    _p = _p0 * (float)Math.Pow(_t / _t0, _props.Gamma / (_props.Gamma - 1.0));
                    break;
                case 1:
                    // Keeps the target static enthalpy while _h is overwritten by each real gas
                    // evaluation.
                    var h0 = _h;
                    var err = 1.0f;
                    int iter = 0;
                    // iterate to find specific volume
                    while (err > 0.1)
                    {
                        _p = RealGasUtils.Pressure(_props, _p0, _t0, _t);
                        _h = RealGasUtils.Enthalpy(_props, _t, _p, Vol);
                        var prev = _t;
                        // Scales T by the relative enthalpy error; the target enthalpy must be
                        // nonzero.
                        _t *= 1.0f + (h0 - _h) / h0;
                        err = (float)Math.Abs(_t - prev);
                        if (float.IsNaN(err))
                        {
                            throw new Exception("Error in density calculation.");
                        }
                        iter++;
                        if (iter > 100)
                        {
                            throw new Exception("Maximum iterations exceeded in density calculation.");
                        }
                    }
                    break;
                default:
                    throw new ApplicationException("Unknown gas model when calculating static properties.");
            }
        }

        /// <summary>
        /// An override of 'CalcStaticFromVm', which takes mass flux rho*V as an input, and iterates on
        /// the meridional velocity until converged.  This then calls CalcStaticFromVm to compute the other variables.
        /// </summary>
        /// <param name="vw"></param>
        /// <param name="massFlux"></param>
        private void CalcStaticFromFlux(float vw, float massFlux)
        {
            _vw = vw;
            var iterLimit = 100;
            var err = 1.0f;
            int iter = 0;
            while (err > 0.0001)
            {
                // Rho is derived from the current _t and _p, so the first pass uses the stagnation
                // or previous state's density.
                var prevRho = Rho;
                // Vm = flux / rho; CalcStaticFromVm then updates T and P and hence Rho.
                _vm = massFlux / Rho;
                CalcStaticFromVm(_vw, _vm);
                // Converged when density changes by less than 0.01 percent between passes.
                err = (float)Math.Abs((prevRho - Rho) / prevRho);
                if (float.IsNaN(err))
                {
                    throw new ApplicationException("Error in density calculation.");
                }
                iter++;
                if (iter > iterLimit)
                {
                    throw new ApplicationException("Maximum iterations exceeded in density calculation.");
                }
            }
        }

        /// <summary>
        /// Calculates all the 'relative to the blade' kinematic quantities.  Note that the
        /// assumption is to have a vw that is measured relative to the static (i.e., laboratory) reference frame.
        /// </summary>
        /// <param name="omega">Velocity of the blade in rpms.</param>
        private void CalcRelative(float omega)
        {
            // Blade speed u = pi * D * N / 60 for N in rpm. Example: D = 0.5 m at 6000 rpm gives
            // about 157 m/s.
            float u = (float)(Math.PI * _d * omega / 60.0);
            _w = (float)Math.Pow((_vm * _vm + (u - _vw) * (u - _vw)), 0.5);
            // Atan, not Atan2, so beta lies in (-90, 90) and vm = 0 gives +/-90 or NaN.
            _beta = (float)(180.0 / Math.PI * Math.Atan((u - _vw) / _vm));
            // Relative stagnation enthalpy adds back the relative kinetic energy to the static
            // enthalpy.
            _h0rel = _h + 0.5f * _w * _w;
            _t0rel = _h0rel * (_props.Gamma - 1.0f) / (_props.R * _props.Gamma);
            switch (_props.GasModel)
            {
                case 0:
                    // Isentropic step from the static state to the relative stagnation
                    // temperature.
                    _p0rel = _p * (float)Math.Pow(_t0rel / _t, (_props.Gamma / (_props.Gamma - 1.0)));
                    break;
                case 1:
                    var vol = 1.0f;
                    var h0rel = _h0rel;
                    var err = 1.0f;
                    int iter = 0;
                    // iterate to find specific volume
                    while (err > 0.1)
                    {
                        _p0rel = RealGasUtils.Pressure(_props, _p, _t, _t0rel);
                        vol = RealGasUtils.SpecVol(_props, _t0rel, _p0rel);
                        _h0rel = RealGasUtils.Enthalpy(_props, _t0rel, _p0rel, vol);
                        var prev = _t0rel;
                        // Same temperature correction as in CalcStaticFromVm, scaling by the
                        // relative enthalpy error.
                        _t0rel *= 1.0f + (h0rel - _h0rel) / h0rel;
                        err = (float)Math.Abs(_t0rel - prev);
                        if (float.IsNaN(err))
                        {
                            throw new ApplicationException("Error in relative enthalpy calculation.");
                        }
                        iter++;
                        if (iter > 100)
                        {
                            throw new ApplicationException("Maximum iterations exceeded in relative enthalpy calculation.");
                        }
                    }
                    break;
                default:
                    throw new ApplicationException("Unknown gas model when calculating relative properties.");
            }
        }

        /// <summary>
        /// Density of the fluid.
        /// </summary>
        public float Rho { get { return 1.0f / Vol; } }

        /// <summary>
        /// Reservoir density of the fluid.
        /// </summary>
        public float Rho0 { get { return 1.0f / Vol0; } }

        /// <summary>
        /// Specific volume of the fluid.
        /// </summary>
        public float Vol
        {
            get
            {
                switch (_props.GasModel)
                {
                    case 0:
                        return _props.R * _t / _p;
                    case 1:
                        // Real gas volume is re-solved iteratively on every read, and Rho, Cp and
                        // S each call this again.
                        return (float)RealGasUtils.SpecVol(_props, _t, _p);
                    default:
                        throw new ApplicationException("Unknown gas model detected when calculating specific volume");
                }
            }
        }

        /// <summary>
        /// Reservoir specific volume of the fluid.
        /// </summary>
        public float Vol0
        {
            get
            {
                switch (_props.GasModel)
                {
                    case 0:
                        return _props.R * _t0 / _p0;
                    case 1:
                        return (float)RealGasUtils.SpecVol(_props, _t0, _p0);
                    default:
                        throw new ApplicationException("Unknown gas model detected when calculating specific volume");
                }
            }
        }

        public float Vm { get { return _vm; } set { _vm = value; } }

        public float Vw { get { return _vw; } set { _vw = value; } }

        public float V { get { return _v; } }

        /// <summary>
        /// Specific heat capacity at constant pressure.
        /// </summary>
        public float Cp
        {
            get
            {
                switch (_props.GasModel)
                {
                    case 0:
                        // Ideal gas Cp = R*gamma/(gamma-1). Example: R = 287 and gamma = 1.4 give
                        // 1004.5.
                        return _props.R * _props.Gamma / (_props.Gamma - 1.0f);
                    case 1:
                        return (float)RealGasUtils.Cp(_props, _t, _p, Vol);
                    default:
                        throw new ApplicationException("Unknown gas model detected when calculating specific heat capacity");
                }
            }
        }

        /// <summary>
        /// Speed of sound.
        /// </summary>
        public float C
        {
            get
            {
                switch (_props.GasModel)
                {
                    case 0:
                        return (float)Math.Sqrt(_props.Gamma * _props.R * _t);
                    case 1:
                        return (float)RealGasUtils.Sonic(_props, _t, _p);
                    default:
                        throw new ApplicationException("Unknown gas model detected when calculating speed of sound");
                }
            }
        }

        /// <summary>
        /// Stagnation enthalpy in the fluid.
        /// </summary>
        public float H0
        {
            get
            {
                switch (_props.GasModel)
                {
                    case 0:
                        // Ideal gas stagnation enthalpy Cp*T0, with zero enthalpy at 0 K as in the
                        // real gas Enthalpy.
                        return _props.R * _t0 * _props.Gamma / (_props.Gamma - 1.0f);
                    case 1:
                        return (float)RealGasUtils.Enthalpy(_props, _t0, _p0, Vol0);
                    default:
                        throw new ApplicationException("Unknown gas model detected when calculating stagnation specific enthalpy");
                }
            }
        }

        /// <summary>
        /// Entropy in the fluid.
        /// </summary>
        public float S
        {
            get
            {
                switch (_props.GasModel)
                {
                    case 0:
                        const double P0 = 101325;
                        const double T0 = 273.15;
                        const double S = 0.0;
                        // Ideal gas entropy relative to 273.15 K and 101325 Pa, the same reference
                        // as RealGasUtils.Entropy.
                        var S2 = S + Cp * Math.Log(_t / T0) - _props.R * Math.Log(_p / P0);
                        return (float)S2;
                    case 1:
                        return (float)RealGasUtils.Entropy(_props, _t, Vol);
                    default:
                        throw new ApplicationException("Unknown gas model detected when calculating specific entropy");
                }
            }
        }

        public float H { get { return _h; } }

        /// <summary>
        /// Fluid static temperature in K.
        /// </summary>
        public float T { get { return _t; } }
        /// <summary>
        /// Reservoir static temperature of the fluid in K.
        /// </summary>
        public float T0 { get { return _t0; } }

        /// <summary>
        /// Fluid static pressure in Pa.
        /// </summary>
        public float P { get { return _p; } }
        /// <summary>
        /// Reservoir static pressure in Pa.
        /// </summary>
        public float P0 { get { return _p0; } }

        /// <summary>
        /// Angle of absolute flow relative to the meridional direction. i.e., tan(α) = Vw/Vm
        /// </summary>
        public float Alpha { get { return (float)(180.0 / Math.PI * Math.Atan(_vw / _vm)); } }

        public float W { get { return _w; } }

        /// <summary>
        /// Angle of relative flow relative to the meridional direction. i.e., tan(β) = (U-Vw)/Vm
        /// </summary>
        public float Beta { get { return _beta; } }

        public float BetaBlade { get { return _betaBlade; } set { _betaBlade = value; } }

        /// <summary>
        /// Positive when the flow angle beta exceeds the blade angle; BetaBlade is 0 until it is
        /// set.
        /// </summary>
        public float Deviation { get { return _beta - _betaBlade; } }

        /// <summary>
        /// Reservoir static enthalpy of the fluid in the relative frame.
        /// </summary>
        public float H0rel { get { return _h0rel; } }

        /// <summary>
        /// Reservoir static temperature of the fluid in the relative frame.
        /// </summary>
        public float T0rel { get { return _t0rel; } }
        /// <summary>
        /// Reservoir static pressure of the fluid in the relative frame.
        /// </summary>
        public float P0rel { get { return _p0rel; } }

        /// <summary>
        /// Mach numbers use the local static speed of sound; for the real gas model each read runs
        /// the Sonic iteration.
        /// </summary>
        public float M { get { return _v / C; } }

        public float Mrel { get { return _w / C; } }

        public float D { get { return _d; } }

        public float SpanFrac { get { return _spanFrac; } }
    }
}
