namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Different types of points tracked
    /// </summary>
    public enum enumPointTypes
    {
        /// <summary>
        /// Implicit values run from 0 in declaration order, so reordering changes each member's
        /// number.
        /// </summary>
        DesignPoint,

        ResponsePoint,

        RefinementPoint,

        VerificationPoint,

        CandidatePoint,

        VerifiedCandidatePoint,

        CustomCandidatePoint,

        // No point type in particular, under the names the callers use.
        Any = -1, eAnyPoint = Any, Unknown = -2, Invalid = Unknown,

        // The point types under the names the GUI's insert and import operations use.
        Standard = DesignPoint, enumDesignPoints = DesignPoint, Refinement = RefinementPoint, enumRefinementPoints = RefinementPoint,
        Verification = VerificationPoint, enumVerificationPoints = VerificationPoint, ExploreRsAtThisPoint = ResponsePoint,
        ResponseGradient = ResponsePoint, UpdateDesignPoint = VerifiedCandidatePoint, Custom = CustomCandidatePoint
    }
}
