namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// The options available for converting external load variable types.
    /// </summary>
    public enum VariableConversionOption
    {
        /// <summary>
        /// NoConversion is 0 and AverageCornerToMidsideNodes is 6, following declaration order.
        /// </summary>
        NoConversion,
        AverageSharedNodes,
        AverageNodesToElement,
        AverageNodesToFace,
        DistributeElementToNodesEqually,
        DistributeFaceToNodesEqually,
        AverageCornerToMidsideNodes
    }
}
