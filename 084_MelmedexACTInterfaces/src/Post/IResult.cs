using System.Collections.Generic;
using System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Post
{
    /// <summary>
    /// Interface for computing an element or nodal result of all element on a node.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface IResult
    {
        /// <summary>
        /// Gets the name of the result.
        /// </summary>
        /// <value>The name.</value>
        [PublishedAttribute]
        string Name
        {
            // Used as the key for IResultReader.GetResult, which hands back the same instance for
            // the same name.
            get;
        }

        /// <summary>
        /// Gets the components.
        /// </summary>
        /// <value>The components.</value>
        [PublishedAttribute]
        IList<string> Components
        {
            // Order of this list is the order of values inside each block returned by the
            // Get*Values methods.
            get;
        }

        /// <summary>
        /// Gets the nodal result value for the given node.
        /// </summary>
        /// <param name="nodeId">The node identifier.</param>
        /// <returns>A array of values with size the number of components (0 if the result is not computed at node).</returns>
        [PublishedAttribute]
        Double[] GetNodeValues(Int32 nodeId);

        /// <summary>
        /// Gets the nodal result value for the given nodes.
        /// </summary>
        /// <param name="nodeIds">The node ids.</param>
        /// <returns>A array of values with size the number of components * the number of nodes (0 if the result is not computed at node).</returns>
        Double[] GetNodeValues(IEnumerable<Int32> nodeIds);

        /// <summary>
        /// Gets the element result value for the given element.
        /// </summary>
        /// <param name="elementId">The element identifier.</param>
        /// <returns>A array of values with size the number of components (0 if the result is not computed at element).</returns>
        [PublishedAttribute]
        Double[] GetElementValues(Int32 elementId);

        /// <summary>
        /// Gets the nodal result value for the given elements.
        /// </summary>
        /// <param name="elementIds">The node ids.</param>
        /// <param name="computeMidSideNodes">if set to <c>true</c> compute mid side nodes.</param>
        /// <returns>A array of values with size the number of components * the number of elements (0 if the result is not computed at elements).</returns>
        Double[] GetElementValues(IEnumerable<Int32> elementIds, bool computeMidSideNodes);

        /// <summary>
        /// Selects part of the components of this result object.
        /// </summary>
        /// <param name="components">The components.</param>
        [PublishedAttribute]
        void SelectComponents(IEnumerable<string> components);

        /// <summary>
        /// Gets the component information.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <returns>The information related to the component.</returns>
        [PublishedAttribute]
        IComponentInfo GetComponentInfo(string component);

        /// <summary>
        /// Gets where this result has been computed.
        /// </summary>
        [PublishedAttribute]
        ResultLocationEnum Location
        {
            // The location decides whether GetNodeValues or GetElementValues returns data.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether result is present into the dataset.
        /// A forced to default can be a result that contains only an create gui item + value controled by the user, but there is no data available into the dataset.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [forced to default]; otherwise, <c>false</c>.
        /// </value>
        [PublishedAttribute]
        Boolean ForcedToDefault
        {
            // True means the result exists only as a user-controlled item, with no data in the
            // dataset behind it.
            get;
        }
    }
}
