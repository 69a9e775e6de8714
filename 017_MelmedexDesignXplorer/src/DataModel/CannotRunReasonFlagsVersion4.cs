/*
 * Lists the reasons a component cannot run as a 64-bit flags enum. Each reason takes its own bit,
 * from bit 0 to bit 62, so several reasons combine into one value with bitwise OR and are tested
 * with masks or HasFlag. The name prefixes group the reasons by component kind, and the last
 * members are alias names for existing values.
 */
using System;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Reasons why a component cannot run, as combinable flags.
    /// </summary>
    [Flags]
    public enum CannotRunReasonFlagsVersion4 : ulong
    {
        /// <summary>
        /// Zero sets no bit, so HasFlag(None) is true for every value; to check that no reason is
        /// set, compare with None for equality instead.
        /// </summary>
        None = 0UL,
        /// <summary>
        /// Values combine by OR: NoInput | NoDirectOutput is 1 + 2 = 3, and DOE_MatrixIsEmpty added
        /// to that gives 3 + 64 = 67.
        /// </summary>
        NoInput = 1UL << 0,
        NoDirectOutput = 1UL << 1,
        DOE_SparseGridDoesNotSupportDiscrete = 1UL << 2,
        DOE_UserDefinedOSFHasNotEnoughSamples = 1UL << 3,
        DOE_CustomDOEHasUnfilledEditableOutputs = 1UL << 4,
        DOE_CustomDOEPlusSamplingHasNotEnoughSamples = 1UL << 5,
        DOE_MatrixIsEmpty = 1UL << 6,
        DOE_TooManyInputParameters = 1UL << 7,
        DOE_BBDTooManyInputParameters = 1UL << 8,
        RS_SparseGridRequiresDOESparseGrid = 1UL << 9,
        RS_SparseGridDoesNotSupportDiscrete = 1UL << 10,
        RS_QRSNotEnoughSamples = 1UL << 11,
        RS_NotEnoughSamples = 1UL << 12,
        RS_RefinementDoesNotSupportDiscrete = 1UL << 13,
        RS_RefinementOutputIsNotSelected = 1UL << 14,
        RS_DoesNotSupportAutoOrInteractiveRefinement = 1UL << 15,
        COR_DoesNotSupportDiscrete = 1UL << 16,
        COR_DoesNotSupportUsability = 1UL << 17,
        COR_NotEnoughSamplesForConvCheck = 1UL << 18,
        COR_NotEnoughSamples = 1UL << 19,
        SSA_NotEnoughRandomVariable = 1UL << 20,
        SSA_NotEnoughSamples = 1UL << 21,
        OPT_NoDesignVariable = 1UL << 22,
        OPT_DoesNotSupportDiscreteValues = 1UL << 23,
        OPT_DoesNotSupportDiscreteOrManufacturableValues = 1UL << 24,
        OPT_NoGoal = 1UL << 25,
        OPT_NoGoalOrConstraint = 1UL << 26,
        OPT_TooManyGoalsDefined = 1UL << 27,
        OPT_InitialValueOutOfRange = 1UL << 28,
        OPT_InitialValueOutOfConstraints = 1UL << 29,
        RS_RefinementHasUnfilledEditableOutputs = 1UL << 30,
        HasInvalidInputRange = 1UL << 31,
        /// <summary>
        /// The UL suffix keeps these shifts in 64 bits; an int 1 shifted by 32 would mask the count
        /// to 0 and yield bit 0, colliding with NoInput.
        /// </summary>
        OPT_InconsistentConstraint = 1UL << 32,
        HasParameterWithErrorMessage = 1UL << 33,
        OPT_InsideBoundsConstraintNotSupported = 1UL << 34,
        DOE_CCDTooManyInputParameters = 1UL << 35,
        ParameterRelationshipNotSupported = 1UL << 36,
        HasParameterRelationshipWithError = 1UL << 37,
        OPT_InconsistentInsideBoundsValues = 1UL << 38,
        OPT_InconsistentGoalVSConstraint = 1UL << 39,
        OPT_NotEnoughSamples = 1UL << 40,
        OPT_ObjectiveOnInputNotSupported = 1UL << 41,
        OPT_MOGATooManySamplesPerIteration = 1UL << 42,
        OPT_ConstraintOnInputNotSupported = 1UL << 43,
        OPT_AMOTooManySamplesPerIteration = 1UL << 44,
        OPT_NoOptimizer = 1UL << 45,
        OPT_DoesNotSupportContinuousValues = 1UL << 46,
        OPT_TooManyInputs = 1UL << 47,
        OPT_TooManyContinuousInputs = 1UL << 48,
        OPT_TooManyUsabilityInputs = 1UL << 49,
        OPT_TooManyDiscreteInputs = 1UL << 50,
        OPT_InconsistentSettings = 1UL << 51,
        OPT_DoesNotSupportManufacturableValues = 1UL << 52,
        OPT_NoConstraint = 1UL << 53,
        OPT_NotEnoughGoals = 1UL << 54,
        OPT_NotEnoughConstraints = 1UL << 55,
        OPT_TooManyConstraints = 1UL << 56,
        OPT_MininimizeObjectiveNotSupported = 1UL << 57,
        OPT_MaxinimizeObjectiveNotSupported = 1UL << 58,
        OPT_SeekObjectiveNotSupported = 1UL << 59,
        OPT_LessThanConstraintNotSupported = 1UL << 60,
        OPT_GreaterThanConstraintNotSupported = 1UL << 61,
        /// <summary>
        /// Bit 62 is the highest bit in use, so every combination stays below 2^63 and bit 63 is
        /// unassigned.
        /// </summary>
        OPT_EqualToConstraintNotSupported = 1UL << 62,

        // The spellings the version 4 to 5 conversion uses.
        CannotRunReason_None = None,
        /// <summary>
        /// This shares its value with NoDirectOutput, so both names parse to the same bit, and
        /// formatting that value may print either name.
        /// </summary>
        CannotRunReason_NoDirectOutput = NoDirectOutput,
        /// <summary>
        /// This shares bit 2 with DOE_SparseGridDoesNotSupportDiscrete, so a test for either name
        /// matches the other.
        /// </summary>
        CannotRunReason_DiscreteParamForDOESpecificSchemes = DOE_SparseGridDoesNotSupportDiscrete
    }
}
