/*
 * Names forty plasticity properties with implicit values from 0 (YieldStrength) to 39
 * (MajorInPlaneStrainFailure); each value is the member's position, so inserting or reordering
 * shifts all later numbers.
 */
namespace LSDynaSolverExtension
{
    /// <summary>
    /// Enumeration of the plasticity properties.
    /// </summary>
    public enum PlasticityProperties
    {
        YieldStrength,
        TangentModulus,
        InitialYieldStress,
        HardeningConstant,
        HardeningExponent,
        StrainRateConstant,
        ThermalSofteningExponent,
        MeltingTemperature,
        ReferenceStrainRate,
        /// <summary>
        /// The nine SteinbergGuinan members run from 9 to 17 in one block.
        /// </summary>
        SteinbergGuinanDerivativedGbydP,
        SteinbergGuinanDerivativedGbydT,
        SteinbergGuinanDerivativedYbydP,
        SteinbergGuinanHardeningConst,
        SteinbergGuinanHardeningExponent,
        SteinbergGuinanMaxYieldStress,
        SteinbergGuinanMeltingTemperature,
        SteinbergGuinanShearModulus,
        SteinbergGuinanYieldStress,
        /// <summary>
        /// InitialYieldStressA (18) is a different member from InitialYieldStress (2), and
        /// HardeningConstantK (19) from HardeningConstant (3).
        /// </summary>
        InitialYieldStressA,
        HardeningConstantK,
        HardeningExponentn,
        StrainRateConstantC,
        StrainRateConstantP,
        StrainRateConstantN,
        HardeningExponentM,
        AnisotropicHardeningParameter,
        EffectiveYieldStrength,
        BarlatExponent,
        /// <summary>
        /// The three Lankford parameters take 28, 29 and 30, and the Barlat coefficients A to H
        /// take 32 to 37.
        /// </summary>
        LankfordParameter0,
        LankfordParameter45,
        LankfordParameter90,
        InitialYieldStrain,
        BarlatAnisotropyCoefficientA,
        BarlatAnisotropyCoefficientB,
        BarlatAnisotropyCoefficientC,
        BarlatAnisotropyCoefficientF,
        BarlatAnisotropyCoefficientG,
        BarlatAnisotropyCoefficientH,
        ThinningStrainFailure,
        MajorInPlaneStrainFailure
    }
}
