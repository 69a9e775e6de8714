namespace Melmedex.DesignXplorer.DataModel
{
    #region Data Container Types

    /// <summary>
    /// Common data container types for the entities in the data container "Melmedex.DesignXplorer.Commands.Addin".
    /// </summary>
    public static class DataContainerTypes
    {
        /// <summary>
        /// Every container type below is this prefix plus a colon and a suffix, built at compile
        /// time. For example, DOEContainerType is "Melmedex.DesignXplorer.Commands.Addin:DOE".
        /// Editing the prefix changes all eight identifiers at once.
        /// </summary>
        public const string ContainerTypePrefix = "Melmedex.DesignXplorer.Commands.Addin";
        public const string DOEContainerType = ContainerTypePrefix + ":DOE";
        public const string ResponseSurfaceContainerType = ContainerTypePrefix + ":ResponseSurface";
        public const string OptimizationContainerType = ContainerTypePrefix + ":Optimization";
        public const string EvaluateContainerType = ContainerTypePrefix + ":Evaluate";
        public const string CorrelationContainerType = ContainerTypePrefix + ":Correlation";
        public const string SixSigmaContainerType = ContainerTypePrefix + ":SixSigma";
        public const string ReducedOrderModelContainerType = ContainerTypePrefix + ":ReducedOrderModel";
        public const string RomBuilderContainerType = ContainerTypePrefix + ":RomBuilder";
    }

    #endregion
}
