namespace Melmedex.DesignXplorer.ParameterManager
{
    /// <summary>An attribute of a parameter's distribution (bounds, mean, deviation, shape). Its members are not in the code base: written from the calls of 017.</summary>
    public enum E_DistAttrType
    {
        DistAlpha2,
        DistBeta2,
        DistExpLambda,
        DistLogMean,
        DistLogStandardDeviation,
        DistMax,
        DistMean,
        DistMin,
        DistPeak,
        DistStandardDeviation,
        DistWeibullAlpha,
        DistWeibullBeta,
        eDistAttrType_L,
        eDistAttrType_Lambda,
        eDistAttrType_Logmean,
        eDistAttrType_Logstddev,
        eDistAttrType_Mean,
        eDistAttrType_Mode,
        eDistAttrType_Stddev,
        eDistAttrType_U,
        eDistAttrType_r,
        eDistAttrType_t,
        eDistAttrType_weibullK,
        eDistAttrType_weibullLambda
    }
}
