namespace Melmedex.DesignXplorer.ParameterManager
{
    /// <summary>
    /// The distribution of an uncertainty parameter in the engine's parameter model. Its members are not in the code base: written
    /// from the calls of 017, which also reads it as the extension API's distribution type, so the values are those of that type.
    /// </summary>
    public enum E_DistType
    {
        eDistType_Uniform = API.Common.enumDistributionType.Uniform,
        eDistType_Normal = API.Common.enumDistributionType.Normal,
        eDistType_Truncated_Normal = API.Common.enumDistributionType.TruncatedNormal,
        eDistType_Lognormal = API.Common.enumDistributionType.Lognormal,
        eDistType_Exponential = API.Common.enumDistributionType.Exponential,
        eDistType_Beta = API.Common.enumDistributionType.Beta,
        eDistType_Weibull = API.Common.enumDistributionType.Weibull,
        eDistType_Triangular = API.Common.enumDistributionType.Triangular
    }
}
