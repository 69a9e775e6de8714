namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>The kinds of data a DesignXplorer cell gives to the cells downstream (its output types).</summary>
    public enum DesignXplorerDataRepositoryCategory
    {
        ParametricContext,
        DOEModel,
        DesignPointsDataTransfer,
        ResponseSurfaceModel,
        ResponseSurfaceDataTransfer,
        OptimizationModel,
        CorrelationModel,
        SixSigmaModel,
        SelectableFieldContext,
        RomBuilder
    }
}
