/*
 * Names nineteen hyperelastic constants with implicit values 0 to 18, so member order fixes each
 * number.
 */
namespace LSDynaSolverExtension
{
    /// <summary>
    /// Enumeration of hyperelastic properties.
    /// </summary>
    public enum HyperElasticityProperties
    {
        MaterialConstantC10,
        MaterialConstantC01,
        IncompressibilityParameterD1,
        MaterialConstantC20,
        MaterialConstantC11,
        MaterialConstantC02,
        MaterialConstantC30,
        MaterialConstantC21,
        MaterialConstantC12,
        MaterialConstantC03,
        /// <summary>
        /// IncompressibilityParameterD2 is 10, not next to D1 at 2; the D members sit among the C
        /// constants rather than in one block.
        /// </summary>
        IncompressibilityParameterD2,
        IncompressibilityParameterD3,
        MaterialConstantAlpha1,
        MaterialConstantAlpha2,
        MaterialConstantAlpha3,
        MaterialConstantMu1,
        MaterialConstantMu2,
        MaterialConstantMu3,
        InitialShearModulus
    }
}
