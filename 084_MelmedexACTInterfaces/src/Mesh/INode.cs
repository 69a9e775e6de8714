using System.Collections.Generic;
using System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Mesh
{
    /// <summary>
    /// Interface for mesh node object.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface INode
    {
        /// <summary>
        /// Gets the node identifier.
        /// </summary>
        /// <value>The node identifier.</value>
        [PublishedAttribute]
        Int32 Id {
            // Node ids share a numbering with the ids accepted by IMeshData.NodeById.
            get;
        }

        /// <summary>
        /// Gets the x-coordinate of the node.
        /// </summary>
        /// <value>The x.</value>
        [PublishedAttribute]
        Double X {
            // X, Y and Z are expressed in the owning mesh's Unit.
            get;
        }

        /// <summary>
        /// Gets the y-coordinate of the node.
        /// </summary>
        /// <value>The y.</value>
        [PublishedAttribute]
        Double Y {
            get;
        }

        /// <summary>
        /// Gets the z-coordinate of the node.
        /// </summary>
        /// <value>The z.</value>
        [PublishedAttribute]
        Double Z {
            get;
        }

        /// <summary>
        /// Gets the ids of the elements which are connected to this node.
        /// </summary>
        /// <value>The list of element ids.</value>
        [PublishedAttribute]
        IList<Int32> ConnectedElementIds {
            // Reading the ids does not need the cache, unlike ConnectedElements.
            get;
        }

        /// <summary>
        /// Gets the elements which are connected to this node.
        /// This method requires that the mesh object related to this node can retrieve its data (UseCache in mesh is true).
        /// </summary>
        /// <value>The list of elements.</value>
        [PublishedAttribute]
        IList<IElement> ConnectedElements {
            // Needs UseCache to be true on the owning mesh.
            get;
        }

        /// <summary>
        /// Gets the body ids in which this node belongs.
        /// </summary>
        /// <value>The list of body id.</value>
        [PublishedAttribute]
        IList<Int32> BodyIds {
            // A node on a shared boundary can appear in more than one body, so this can hold
            // several ids.
            get;
        }

        /// <summary>
        /// Gets the geometry entity ids on which this node belongs.
        /// </summary>
        /// <value>The list of geometry entity id.</value>
        [PublishedAttribute]
        IList<Int32> GeoEntityIds {
            // A node can lie on several geometry entities, for example at the edge where two faces
            // meet.
            get;
        }
    }
}
