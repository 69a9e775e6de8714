namespace LSDynaSolverExtension
{
    /// <summary>
    /// Properties for the Jones-Wilkins-Lee EOS.
    /// </summary>
    public enum JWLPropertiesEnum
    {
        /// <summary>
        /// Values follow declaration order from zero.
        /// </summary>
        DetonationVelocity,
        ChapmanJougetPressure,
        DetonationBulkModulus,
        DetonationShearModulus,
        DetonationYieldStress
    }
}
