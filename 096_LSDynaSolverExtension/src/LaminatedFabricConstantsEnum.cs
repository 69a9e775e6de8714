namespace LSDynaSolverExtension
{
    /// <summary>
    /// Overall parameters for lamintaed fabric.
    /// </summary>
    public enum LaminatedFabricConstantsEnum
    {
        /// <summary>
        /// Names are used as they stand. Values follow declaration order from zero.
        /// </summary>
        SLIMT1,
        SLIMT2,
        SLIMC1,
        SLIMC2,
        SLIMS,
        TSIZE,
        SOFT
    }
}
