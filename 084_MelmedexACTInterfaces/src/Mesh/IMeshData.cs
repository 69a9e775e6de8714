using System.Collections.Generic;
using System;
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Mesh
{
    /// <summary>
    /// Interface for mesh data object.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface IMeshData
    {
        /// <summary>
        /// Retrieves the mesh region for the given ID.
        /// </summary>
        /// <param name="refId">The ref id.</param>
        [PublishedAttribute]
        IMeshRegion MeshRegionById(int refId);

        /// <summary>
        /// Retrieves the node for the given ID.
        /// </summary>
        /// <param name="nodeId">The id of the node to retrieve.</param>
        /// <returns>The node object representing the node.</returns>
        [PublishedAttribute]
        INode NodeById(int nodeId);

        /// <summary>
        /// Retrieves XYZ position of the node for the given ID.
        /// </summary>
        /// <param name="nodeId">The id of the node to retrieve the position.</param>
        /// <returns>The array (size 3) representing the position of the node.</returns>
        Double[] NodeXYZById(int nodeId);

        /// <summary>
        /// Retrieves the element for the given ID.
        /// </summary>
        /// <param name="elementId">The id of the element to retrieve.</param>
        /// <returns>The element object representing the element.</returns>
        [PublishedAttribute]
        IElement ElementById(int elementId);

        /// <summary>
        /// Gets all the unique node ids.
        /// </summary>
        /// <value>The node ids.</value>
        [PublishedAttribute]
        IList<Int32> NodeIds {
            // Ids are unique and this list does not depend on UseCache.
            get;
        }

        /// <summary>
        /// Gets all the unique node.
        /// This method requires that UseCache is true.
        /// </summary>
        /// <value>The nodes.</value>
        [PublishedAttribute]
        IList<INode> Nodes {
            // Holds full node objects, so UseCache must be true before reading it.
            get;
        }

        /// <summary>
        /// Gets all the unique element ids.
        /// </summary>
        /// <value>The element ids.</value>
        [PublishedAttribute]
        IList<Int32> ElementIds {
            // Ids are unique and this list does not depend on UseCache.
            get;
        }

        /// <summary>
        /// Gets all the unique element.
        /// This method requires that UseCache is true.
        /// </summary>
        /// <value>The elements.</value>
        [PublishedAttribute]
        IList<IElement> Elements {
            // Holds full element objects, so UseCache must be true before reading it.
            get;
        }

        /// <summary>
        /// Gets the number of unique nodes.
        /// If UseCache is false, this value can be inexact.
        /// </summary>
        /// <value>The node count.</value>
        [PublishedAttribute]
        Int32 NodeCount {
            // When UseCache is false this count may differ from NodeIds.Count, so do not use it to
            // size arrays in that mode.
            get;
        }

        /// <summary>
        /// Gets the number of unique elements.
        /// If UseCache is false, this value can be inexact.
        /// </summary>
        /// <value>The element count.</value>
        [PublishedAttribute]
        Int32 ElementCount {
            // When UseCache is false this count may differ from ElementIds.Count.
            get;
        }

        /// <summary>
        /// Gets the length unit used in this mesh.
        /// </summary>
        /// <value>The unit.</value>
        [PublishedAttribute]
        String Unit {
            // Coordinates returned by nodes and NodeXYZById are in this length unit.
            get;
        }

        /// <summary>
        /// Retrieves all element ids from a list of node ids (1 node id => all the element using this node).
        /// </summary>
        /// <param name="nodes">The node ids.</param>
        /// <returns>A list of element id.</returns>
        [PublishedAttribute]
        IList<int> ElementIdsFromNodeIds(IEnumerable<int> nodes);

        /// <summary>
        /// Retrieves all node ids from a list of element ids (1 element id => all the node used by this element).
        /// </summary>
        /// <param name="elements">The element ids.</param>
        /// <returns>A list of node id.</returns>
        [PublishedAttribute]
        IList<int> NodeIdsFromElementIds(IEnumerable<int> elements);


        /// <summary>
        /// Gets or sets a value indicating whether the reader will cache the node and element.
        /// </summary>
        /// <value><c>true</c> if [retrieve data]; otherwise, <c>false</c>.</value>
        [PublishedAttribute]
        Boolean UseCache {
            // Nodes, Elements, and every object property documented as needing the cache depend on
            // this flag, so set it before reading them.
            get;
            set;
        }

        /// <summary>
        /// Gets the tri3 exterior faces quickly.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <returns>The node faces.</returns>
        Int32[] GetTri3ExteriorFaces(out Int32[] elements);

        /// <summary>
        /// Gets the tri6 exterior faces quickly.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <returns>The node faces.</returns>
        Int32[] GetTri6ExteriorFaces(out Int32[] elements);

        /// <summary>
        /// Gets the quad4 exterior faces quickly.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <returns>The node faces.</returns>
        Int32[] GetQuad4ExteriorFaces(out Int32[] elements);

        /// <summary>
        /// Gets the quad8 exterior faces quickly.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <returns>The node faces.</returns>
        Int32[] GetQuad8ExteriorFaces(out Int32[] elements);
    }
}
