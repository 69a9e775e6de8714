namespace Melmedex.DesignXplorer.ParameterManager
{
    /// <summary>The distribution of an uncertainty parameter in the engine's parameter model. Its members are not in the code base: written from the calls of 017.</summary>
    public enum E_DistType
    {
        eDistType_Beta,
        eDistType_Exponential,
        eDistType_Lognormal,
        eDistType_Normal,
        eDistType_Triangular,
        eDistType_Truncated_Normal,
        eDistType_Uniform,
        eDistType_Weibull
    }
}
