namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Implicit values are Attach 0, Update 1, UpdateforDesignPoint 2; reordering shifts them.
    /// </summary>
    public enum AttachTypes
    {
        /// <summary>
        /// This is the initial case - when geometry attaches for the first time.
        /// </summary>
        Attach,

        Update,

        UpdateforDesignPoint,
    }
}
