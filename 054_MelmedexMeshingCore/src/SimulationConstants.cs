/*
 * Translates integer physics-type and solution-type codes into fixed strings naming a physics
 * field or an analysis kind, using two private enums only as named case labels. Callers pass raw
 * ints, so any value the switches do not match falls back to "Any" instead of failing. Both
 * methods are stateless and can be called in any order; the analysis-type method consults the
 * physics code only when the solution code is the static one.
 */
namespace Melmedex.Meshing.Core
{
    internal static class SimulationConstants
    {
        #region Nested type: DSPhysicsType

        /// <summary>
        /// Physics type values used by the simulation.
        /// </summary>
        private enum DSPhysicsType
        {
            /// <summary>
            /// No physics type defined.
            /// </summary> 
            kPT_Unknown = 0x00,

            /// <summary>
            /// Mechanical (or structural) physics.
            /// </summary> 
            kPT_Mechanical = 0x01,

            /// <summary>
            /// Thermal physics.
            /// </summary> 
            kPT_Thermal = 0x02,

            /// <summary>
            /// Electric conduction physics.
            /// </summary>
            kPT_ElectricCond = 0x04,

            /// <summary>
            /// Electromagnetic physics.
            /// </summary>
            kPT_Electromagnetic = 0x08,

            /// <summary>
            /// Explicit (hydrocode) physics
            /// </summary>
            kPT_ExplicitCDI = 0x10,

            /// <summary>
            /// Customizable physics - used for user created physics.
            /// </summary>
            kPT_Customizable = 0x20
        };

        #endregion

        #region Nested type: DSSimulationType

        /// <summary>
        /// Values are sequential from 0 to 10 and are compared as plain ints, unlike the physics
        /// values, which are single bits.
        /// </summary>
        private enum DSSimulationType
        {
            kSIMULATION_STATIC = 0,
            kSIMULATION_HARMONIC = 1,
            kSIMULATION_TRANSIENT = 2,
            kSIMULATION_SPECTRUM = 3,
            kSIMULATION_BUCKLING = 4,
            kSIMULATION_MODAL = 5,
            kSIMULATION_INITIAL_CONTACT = 6,
            kSIMULATION_MBD = 7,
            kSIMULATION_SHAPE = 8,
            kSIMULATION_RESPONSE_SPECTRUM = 9,
            kSIMULATION_EXPLICIT = 10,
        }

        #endregion

        /// <summary>
        /// Compares the whole int for equality rather than testing bits, so a combination such as
        /// Mechanical|Thermal (0x01|0x02 = 3) returns "Any", as do 0, 0x10 and 0x20.
        /// </summary>
        public static string GetPhysicsTypeStringFromSimulationPhysicsType(int physicsType)
        {

            switch (physicsType)
            {
                case (int)DSPhysicsType.kPT_Mechanical:
                    return "Structural";
                case (int)DSPhysicsType.kPT_ElectricCond:
                    return "Electric";
                case (int)DSPhysicsType.kPT_Electromagnetic:
                    return "Electromagnetics";
                case (int)DSPhysicsType.kPT_Thermal:
                    return "Thermal";
                // The only combined code recognised: 0x04|0x02 = 0x06, so an input of 6 returns
                // "ThermalElectromagnetics".
                case (int)(DSPhysicsType.kPT_ElectricCond | DSPhysicsType.kPT_Thermal):
                    return "ThermalElectromagnetics";
                default:
                    return "Any";
            }

        }

        public static string GetAnalysisTypeStringFromSimulationSolutionType(int solutionType, int physicsType)
        {

            // physicsType has no effect here except in the static branch.
            switch (solutionType)
            {
                case (int)DSSimulationType.kSIMULATION_STATIC:
                    {
                        // Exact equality again, so a static solution with combined physics 6 skips
                        // both checks and returns "Static".
                        if (physicsType == (int)DSPhysicsType.kPT_Thermal)
                        {
                            return "SteadyState";
                        }

                        if (physicsType == (int)DSPhysicsType.kPT_Electromagnetic)
                        {
                            return "Magnetostatics";
                        }

                        return "Static";
                    }
                case (int)DSSimulationType.kSIMULATION_HARMONIC:
                    return "Harmonic";
                case (int)DSSimulationType.kSIMULATION_RESPONSE_SPECTRUM:
                    return "ResponseSpectrum";
                case (int)DSSimulationType.kSIMULATION_BUCKLING:
                    return "Buckling";
                case (int)DSSimulationType.kSIMULATION_MODAL:
                    return "Modal";
                case (int)DSSimulationType.kSIMULATION_SHAPE:
                    return "ShapeOptimization";
                case (int)DSSimulationType.kSIMULATION_TRANSIENT:
                    return "Transient";
                case (int)DSSimulationType.kSIMULATION_SPECTRUM:
                    return "RandomVibration";
                case (int)DSSimulationType.kSIMULATION_EXPLICIT:
                    return "Explicit";
                // Reached for INITIAL_CONTACT (6), MBD (7), and any negative value or any value
                // above 10.
                default:
                    return "Any";
            }

        }

    }
}
