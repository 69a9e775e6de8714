using System.Collections.Generic;
using System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Mesh
{
    /// <summary>
    /// Interface for mesh element object.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface IElement
    {
        /// <summary>
        /// Gets the element identifier.
        /// </summary>
        /// <value>The element identifier.</value>
        [PublishedAttribute]
        Int32 Id {
            // Identifiers are the mesh's own numbers, not positions in a list, so they need not
            // start at zero or be contiguous.
            get;
        }

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <value>The type of the element.</value>
        [PublishedAttribute]
        ElementTypeEnum Type {
            // The type fixes how many entries NodeIds and CornerNodeIds hold, for example kTet10
            // has ten node ids of which four are corners.
            get;
        }

        /// <summary>
        /// Gets the node ids that belongs to this element (all node ids, included mid side nodes).
        /// </summary>
        /// <value>List of node ids.</value>
        [PublishedAttribute]
        IList<Int32> NodeIds {
            // Mid-side nodes are included here, so for quadratic types this list is longer than
            // CornerNodeIds.
            get;
        }

        /// <summary>
        /// Gets the nodes that belongs to this element (all nodes, included mid side nodes).
        /// This method requires that the mesh object related to this element can retrieve its data (UseCache in mesh is true).
        /// </summary>
        /// <value>the list of nodes.</value>
        [PublishedAttribute]
        IList<INode> Nodes {
            // Resolving node objects needs the owning mesh to have UseCache set to true; the id
            // lists do not.
            get;
        }

        /// <summary>
        /// Gets the corner node ids that belongs to this element (only corner nodes).
        /// </summary>
        /// <value>List of node ids.</value>
        [PublishedAttribute]
        IList<Int32> CornerNodeIds {
            // For linear types this holds the same ids as NodeIds; for kQuad8 it keeps only four
            // of the eight.
            get;
        }

        /// <summary>
        /// Gets the corner nodes that belongs to this element (only corner nodes).
        /// This method requires that the mesh object related to this element can retrieve its data (UseCache in mesh is true).
        /// </summary>
        /// <value>the list of nodes.</value>
        [PublishedAttribute]
        IList<INode> CornerNodes {
            get;
        }

        /// <summary>
        /// Gets the centroid of the element.
        /// This method requires that the mesh object related to this element can retrieve its data (UseCache in mesh is true).
        /// </summary>
        /// <value>A 3D vector.</value>
        [PublishedAttribute]
        Double[] Centroid {
            // The array has three entries, in the order x, y, z.
            get;
        }

        /// <summary>
        /// Gets the compute area of the element. The area is 0 for any element type other than shell.
        /// This method requires that the mesh object related to this element can retrieve its data (UseCache in mesh is true).
        /// </summary>
        /// <value>The area.</value>
        [PublishedAttribute]
        Double Area {
            // Returns 0 for solids, beams and points, so a zero area does not mean the shell is
            // degenerate.
            get;
        }

        /// <summary>
        /// Gets the compute volume of the element. The volume is 0 for any element type other than solid.
        /// This method requires that the mesh object related to this element can retrieve its data (UseCache in mesh is true).
        /// </summary>
        /// <value>The volume.</value>
        [PublishedAttribute]
        Double Volume {
            // Returns 0 for anything that is not a solid, so a sum of Volume over mixed elements
            // counts only the solid ones.
            get;
        }

        /// <summary>
        /// Gets the dimension of the element.
        /// </summary>
        /// <value>The dimension.</value>
        [PublishedAttribute]
        Int32 Dimension {
            // Goes from 0 for kPoint0 up to 3 for the tetrahedron, hexahedron, wedge and pyramid
            // types.
            get;
        }

        /// <summary>
        /// Gets the corner node count.
        /// </summary>
        /// <value>The corner node count.</value>
        [PublishedAttribute]
        Int32 CornerNodeCount {
            // Should equal the number of entries in CornerNodeIds, for example 8 for both kHex8
            // and kHex20.
            get;
        }
    }
}
