namespace LSDynaSolverExtension
{
    /// <summary>
    /// Enumeration of the bulk and shear properties.
    /// </summary>
    public enum ShearBulkProperties
    {
        /// <summary>
        /// BulkModulus is 0 and ShearModulus is 1 by declaration order.
        /// </summary>
        BulkModulus,
        ShearModulus
    }
}
