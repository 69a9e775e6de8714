/*
 * Names equation-of-state properties with implicit values from 0 (ParameterA1) to 32
 * (AdiabaticExponent), so each member's position is its number.
 */
namespace LSDynaSolverExtension
{
    /// <summary>
    /// The enumeration for the various properties of equations of states.
    /// </summary>
    public enum EosPropertiesEnum
    {
        ParameterA1,
        ParameterA2,
        ParameterA3,
        ParameterB0,
        ParameterB1,
        ParameterT1,
        ParameterT2,
        GruneisenCoefficient,
        ParameterC1,
        ParameterS1,
        /// <summary>
        /// ParameterQuadraticS2 (10) and ParameterS2 (12) are separate members with separate
        /// values.
        /// </summary>
        ParameterQuadraticS2,
        ParameterC2,
        ParameterS2,
        RelativeVolumeVb,
        RelativeVolumeVe,
        ParameterA,
        ParameterB,
        ParameterR1,
        ParameterR2,
        ParameterW,
        /// <summary>
        /// The three Cj members take 20, 21 and 22; adding a member above them changes these
        /// numbers.
        /// </summary>
        CjDetonationVelocity,
        CjEnergy,
        CjPressure,
        BurnOnCompressionFraction,
        PreBurnBulkModulus,
        AdiabaticConstant,
        AdditionalSpecificEnergy,
        BeginTime,
        EndTime,
        PressureShift,
        ReferenceTemperature,
        SpecificInternalEnergy,
        AdiabaticExponent
    }
}
