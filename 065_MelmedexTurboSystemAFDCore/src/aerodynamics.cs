namespace Melmedex.TurboSystem.AFDCore
{
    /// <summary>
    /// Duty of the fan stage: mass flow, speed, inlet stagnation state, the gas and the required
    /// total pressure rise.
    /// </summary>
    internal class aerodynamics
    {
        /// <param name="flow">Mass flow (kg/s)</param>
        /// <param name="omega">Rotational speed (rpm)</param>
        /// <param name="tin">Inlet stagnation temperature (Celsius)</param>
        /// <param name="pin">Inlet stagnation pressure (Pa)</param>
        /// <param name="deltaP">Required total pressure rise (Pa)</param>
        /// <param name="cp">Specific heat capacity (J/kgK)</param>
        /// <param name="rGas">Specific gas constant (J/kgK)</param>
        internal aerodynamics(float flow, float omega, float tin, float pin, float deltaP, float cp, float rGas)
        {
            Flow = flow;
            Omega = omega;
            Tin = tin;
            Pin = pin;
            DeltaP = deltaP;
            Cp = cp;
            RGas = rGas;
        }

        internal float Flow { get; }
        internal float Omega { get; }
        internal float Tin { get; }
        internal float Pin { get; }
        internal float DeltaP { get; }
        internal float Cp { get; }
        internal float RGas { get; }

        /// <summary>Inlet density (kg/m3) of the gas at the inlet stagnation state.</summary>
        internal float Rho
        {
            get { return Pin / (RGas * (Tin + 273.15f)); }
        }
    }
}
