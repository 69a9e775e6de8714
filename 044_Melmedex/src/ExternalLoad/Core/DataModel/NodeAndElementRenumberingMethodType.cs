namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// The renumbering method used to renumber nodes and elements
    /// </summary>
    public enum NodeAndElementRenumberingMethodType
    {
        /// <summary>
        /// None is 0, Offset is 1 and Automatic is 2, following declaration order.
        /// </summary>
        None,
        Offset,
        Automatic
    }
}
