/*
 * Names elasticity properties with implicit values counting from 0, so YoungModulus is 0 and D66
 * is 33; inserting or reordering members shifts every later value.
 */
namespace LSDynaSolverExtension
{
    /// <summary>
    /// Enumeration for elasticity properties.
    /// </summary>
    public enum ElasticityProperties
    {
        YoungModulus,
        PoissonCoefficient,
        BulkModulus,
        ShearModulus,
        YoungModulusX,
        YoungModulusY,
        YoungModulusZ,
        PoissonRatioXy,
        PoissonRatioYz,
        PoissonRatioXz,
        ShearModulusXy,
        ShearModulusYz,
        ShearModulusXz,
        /// <summary>
        /// D11 is 13; the Dij members run row by row with j never above i, giving 21 entries.
        /// </summary>
        D11,
        D21,
        D22,
        D31,
        D32,
        D33,
        D41,
        D42,
        D43,
        D44,
        D51,
        D52,
        D53,
        D54,
        D55,
        D61,
        D62,
        D63,
        D64,
        D65,
        D66
    }
}
