/*
 * Names fifteen concrete and reinforcing-bar material properties, each carrying a description that
 * GetDescription returns and ToEnum matches back to the member.
 */
using System.ComponentModel;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Values run 0 through 14 and are set explicitly, so a stored or passed number keeps its
    /// member even if the declarations are reordered.
    /// </summary>
    public enum ConcretePropertiesEnum
    {
        [DescriptionAttribute("fc /= f'c = uniaxial compressive strength")]
        CompressiveStrength = 0,

        [DescriptionAttribute("ft /= f't = uniaxial tensile stress that will cause cracking")]
        TensileStressToCauseCracking = 1,

        /// <summary>
        /// Separators differ between descriptions ("/=", "*=", "=" and varying spaces); ToEnum
        /// compares the full string, so callers must pass the text character for character.
        /// </summary>
        [DescriptionAttribute("h *= type of concrete aggregate")]
        ConcreteAggregateType = 2,

        [DescriptionAttribute("Erebar = Young's modulus of reinforcing bar")]
        YoungsModulusOfReinforcement = 3,

        [DescriptionAttribute("prebar = Poisson's ratio of reinforcing bar")]
        PoissonRatioOfReinforcement = 4,

        [DescriptionAttribute("sigmay = yield stress of reinforcing bar")]
        UltimateStressOfReinforcement = 5,

        [DescriptionAttribute("slimx = 2.0 reinforcement type option code for x axis")]
        TypeOfReinforcement = 6,

        [DescriptionAttribute("sigsrx = reinforcing steel ratio for x axis(base on cross section area of reinforcement bar)")]
        FractionOfReinforcmentInXAxis = 7,

        [DescriptionAttribute("sigsry = reinforcing steel ratio for y axis(base on cross section area of reinforcement bar)")]
        FractionOfReinforcmentInYAxis = 8,

        [DescriptionAttribute("emod /= Young's modulus of concrete")]
        YoungModulusOfConcrete = 9,

        [DescriptionAttribute("gf = PoissonsRatio of Concrete")]
        PoissonRatioOfConcrete = 10,

        /// <summary>
        /// ToEnum returns the first member, in ascending value order, whose description equals the
        /// input, so if two members shared one description only the lower-valued one could ever be
        /// returned.
        /// </summary>
        [DescriptionAttribute("eto/= maximum elastic strain value at tension")]
        StrainToFullyOpenAcrack = 11,

        [DescriptionAttribute("taumax/= Maximum value of shear stress that can be released through friction along crack plane")]
        MaximumFrictionShearStressOnCrackPlanes = 12,

        [DescriptionAttribute("fshear/= Maximum value of through thickness shear stress a point that has completely cracked")]
        MaximumThroughThicknessShearStressAfterCracking = 13,

        [DescriptionAttribute("aggrad = Aggregate Interlocking Parameter")]
        StrainParameterForAggregateInterlock = 14,
    }
}
