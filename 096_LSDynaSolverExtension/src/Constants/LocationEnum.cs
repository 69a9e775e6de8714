namespace LSDynaSolverExtension.Constants
{
    /// <summary>
    /// Enumeration of projection location level for direct coordinates.
    /// </summary>
    public enum LocationEnum
    {
        /// <summary>
        /// Projection at the reference CMS0.
        /// </summary>
        Reference = 0,

        /// <summary>
        /// Projection as the pilot node CMS0+1.
        /// </summary>
        Mobile = 1
    }
}
