using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Post
{
    /// <summary>
    /// Extension of <see cref="ICustomResultReader"/> to provided custom field factor.
    /// </summary>
    public interface ICustomFieldsResultReader : ICustomResultReader
    {
        /// <summary>
        /// Checks the result has a custom field factor.
        /// </summary>
        /// <param name="resultName">Name of the result.</param>
        [Published]
        bool HasCustomFieldFactor(string resultName);

        /// <summary>
        /// Gets the element node count.
        /// </summary>
        /// <param name="resultName">Name of the result.</param>
        /// <param name="elementId">The element id.</param>
        /// <param name="type">The type of the element.</param>
        [Published]
        int GetElementNodeFieldFactor(string resultName, int elementId, ElementTypeEnum type);

        /// <summary>
        /// Gets the element factor.
        /// </summary>
        /// <param name="resultName">Name of the result.</param>
        /// <param name="elemendId">The elemend id.</param>
        [Published]
        int GetElementFieldFactor(string resultName, int elemendId);

        /// <summary>
        /// Gets the node factor.
        /// </summary>
        /// <param name="resultName">Name of the result.</param>
        /// <param name="nodeId">The node id.</param>
        [Published]
        int GetNodeFieldFactor(string resultName, int nodeId);
    }
}
