/*
 * Converts integer physics and solution codes into type strings such as "Structural" or "Static",
 * using two private enums and two public lookups. Each lookup casts the int to its enum, switches
 * on exact values and starts from "Any", which it returns whenever no case matches. An
 * out-of-range code therefore yields "Any" rather than an exception. The analysis lookup also
 * takes the physics code, but reads it only for static solutions.
 */
namespace Melmedex.Simulation.Core
{
    internal static class SimulationConstants
    {

        /// <summary>
        /// The values are bit flags, so one code can combine several physics; only the combinations
        /// that have their own case below get a specific string.
        /// </summary>
        private enum DSPhysicsType 
        {
            /// <summary>
            /// Zero has no case in the physics lookup, so an unknown physics maps to "Any".
            /// </summary>
            kPT_Unknown         = 0x0000,
            kPT_Mechanical      = 0x0001,
            kPT_Thermal         = 0x0002,
            kPT_ElectricCond    = 0x0004,
            kPT_Electromagnetic = 0x0008,
            kPT_ExplicitCDI     = 0x0010,
            kPT_Customizable    = 0x0020,
            kPT_Acoustic        = 0x0040
        }

        private enum DSSimulationType
        {
            kSIMULATION_STATIC             = 0,
            kSIMULATION_HARMONIC          = 1,
            kSIMULATION_TRANSIENT          = 2,
            kSIMULATION_SPECTRUM           = 3,
            kSIMULATION_BUCKLING           = 4, 
            kSIMULATION_MODAL              = 5,
            kSIMULATION_INITIAL_CONTACT    = 6,
            kSIMULATION_MBD                = 7,
            kSIMULATION_SHAPE              = 8,
            kSIMULATION_RESPONSE_SPECTRUM  = 9,
            kSIMULATION_EXPLICIT           = 10,
            kSIMULATION_DESIGNASSESSMENT   = 11,
            kSIMULATION_CONDENSE_GEOMETRY   = 12,
            kSIMULATION_TOPOLOGY_OPTIMIZATION = 13
        }


        /// <summary>
        /// Example: 6 (Thermal | ElectricCond) gives "ThermalElectromagnetics", while 3 (Mechanical
        /// | Thermal) has no case and gives "Any", as do 0 and 0x10.
        /// </summary>
        public static string GetPhysicsTypeStringFromSimulationPhysicsType( int physicsType )
        {
            DSPhysicsType dsPhysicsType = (DSPhysicsType)physicsType;
            string temp = "Any";

            switch (dsPhysicsType)
            {
                case DSPhysicsType.kPT_Mechanical:
                    temp = "Structural";
                    break;

                case DSPhysicsType.kPT_ElectricCond:
                    temp = "Electric";
                    break;

                case DSPhysicsType.kPT_Electromagnetic:
                    temp = "Electromagnetics";
                    break;

                case DSPhysicsType.kPT_Thermal:
                    temp = "Thermal";
                    break;

                // Acoustic alone and Mechanical combined with Acoustic (0x41) both map to
                // "MechanicalMultiphysics".
                case DSPhysicsType.kPT_Acoustic:
                    temp = "MechanicalMultiphysics";
                    break;

                case DSPhysicsType.kPT_Thermal | DSPhysicsType.kPT_ElectricCond:  
                    temp = "ThermalElectromagnetics";
                    break;

                case DSPhysicsType.kPT_Customizable:
                    temp = "Customizable";
                    break;

                case DSPhysicsType.kPT_Mechanical | DSPhysicsType.kPT_Acoustic:
                    temp = "MechanicalMultiphysics";
                    break;
            }
            return temp;
        }
        /// <summary>
        /// Solution codes 6, 7 and 12 have no case and so return "Any" whatever the physics code
        /// is.
        /// </summary>
        public static string GetAnalysisTypeStringFromSimulationSolutionType( int solutionType, int physicsType)
        {

            DSSimulationType dssimulationType = (DSSimulationType) solutionType;
            string temp = "Any";
            switch (dssimulationType)
            {

                case DSSimulationType.kSIMULATION_STATIC:
                    // This is an equality test, not a flag test: physics 6 (Thermal |
                    // ElectricCond) is neither Thermal nor Electromagnetic, so it gives "Static".
                    if ((DSPhysicsType)physicsType == DSPhysicsType.kPT_Thermal)
                        temp = "SteadyState";
                    else if ((DSPhysicsType)physicsType == DSPhysicsType.kPT_Electromagnetic)
                        temp = "Magnetostatics";
                    else
                        temp = "Static";
                    break;

                case DSSimulationType.kSIMULATION_HARMONIC:
                    temp = "Harmonic";
                    break;

                case DSSimulationType.kSIMULATION_BUCKLING:
                    temp = "Buckling";
                    break;

                case DSSimulationType.kSIMULATION_MODAL:
                    temp = "Modal";
                    break;

                case DSSimulationType.kSIMULATION_RESPONSE_SPECTRUM:
                    temp = "ResponseSpectrum";
                    break;

                case DSSimulationType.kSIMULATION_SHAPE:
                    temp = "ShapeOptimization";
                    break;

                case DSSimulationType.kSIMULATION_TRANSIENT:
                    temp = "Transient";
                    break;

                // Code 3 maps to "RandomVibration"; the "ResponseSpectrum" string comes only from
                // code 9.
                case DSSimulationType.kSIMULATION_SPECTRUM:
                    temp = "RandomVibration";
                    break;

                case DSSimulationType.kSIMULATION_EXPLICIT:
                    temp = "Explicit";
                    break;

                case DSSimulationType.kSIMULATION_DESIGNASSESSMENT:
                    temp = "DesignAssessment";
                    break;

                case DSSimulationType.kSIMULATION_TOPOLOGY_OPTIMIZATION:
                    temp = "TopologyOptimization";
                    break;
            }
            return temp;
        }

    }
}
