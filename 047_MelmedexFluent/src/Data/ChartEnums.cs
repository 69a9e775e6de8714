namespace Melmedex.Fluent.Data
{
    /// <summary>The scale of a chart axis.</summary>
    public enum Scale
    {
        Linear,
        CommonLog,
        NaturalLog
    }

    /// <summary>The quantity a convergence chart plots its variables against.</summary>
    public enum XAxisQuantity
    {
        Iteration,
        FlowTime,
        TimeStep
    }
}
