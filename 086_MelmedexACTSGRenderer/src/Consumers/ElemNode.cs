namespace Melmedex.ACT.SGRenderer.Consumers
{
    /// <summary>
    /// A structure to store elementid and node id
    /// </summary>
    public struct ElemNode
    {
        /// <summary>
        /// Both fields are private with no accessors, so values cannot be read from outside.
        /// </summary>
        private int elementId;
        private int nodeId;
    }
}
