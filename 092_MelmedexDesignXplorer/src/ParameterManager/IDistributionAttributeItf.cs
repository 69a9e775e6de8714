namespace Melmedex.DesignXplorer.ParameterManager
{
    /// <summary>An attribute of a parameter's distribution (mean, deviation, bounds).</summary>
    public interface IDistributionAttributeItf
    {
        E_DistAttrType Type { get; }

        double Value { get; set; }
    }
}
