// Stand-in of the design exploration extension API (see README): the members its callers name; several spellings of one value stand for that value.
namespace Melmedex.DesignXplorer.API.Common
{
    /// <summary>The probability distribution of an uncertainty parameter.</summary>
    public enum enumDistributionType
    {
        Uniform,
        eDistributionTypeUniform = Uniform,
        enumDT_Uniform = Uniform,
        Normal,
        NORMAL = Normal,
        eDistributionTypeNormal = Normal,
        enumDT_Normal = Normal,
        TruncatedNormal,
        NON_TRUNC_NORMAL = TruncatedNormal,
        eDistributionTypeTruncatedNormal = TruncatedNormal,
        enumDT_TruncatedNormal = TruncatedNormal,
        Lognormal,
        LOG = Lognormal,
        LogNormal = Lognormal,
        eDistributionTypeLognormal = Lognormal,
        enumDT_Lognormal = Lognormal,
        Exponential,
        EXP = Exponential,
        eDistributionTypeExponential = Exponential,
        enumDT_Exponential = Exponential,
        Beta,
        BETA = Beta,
        eDistributionTypeBeta = Beta,
        enumDT_Beta = Beta,
        Weibull,
        WEIBULL = Weibull,
        eDistributionTypeWeibull = Weibull,
        enumDT_Weibull = Weibull,
        Triangular,
        eDistributionTypeTriangular = Triangular,
        enumDT_Triangle = Triangular,
        Gamma,
        MLV,
        Lognormal03
    }
}
