using System.Collections.Generic;
using System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Mesh
{
    /// <summary>
    /// A subset of a mesh, exposing its nodes and elements by id and, when the owning mesh caches
    /// its data, as objects.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface IMeshRegion
    {
        /// <summary>
        /// Gets the node ids.
        /// </summary>
        /// <value>The node ids.</value>
        [PublishedAttribute]
        IList<Int32> NodeIds {
            // Holds only the region's nodes; the whole mesh is reached through Mesh.
            get;
        }

        /// <summary>
        /// Gets the nodes.
        /// This method requires that the mesh object related to this mesh region can retrieve its data (UseCache in mesh is true).
        /// </summary>
        /// <value>The nodes.</value>
        [PublishedAttribute]
        IList<INode> Nodes {
            // Needs UseCache to be true on the owning mesh.
            get;
        }

        /// <summary>
        /// Gets the element ids.
        /// </summary>
        /// <value>The element ids.</value>
        [PublishedAttribute]
        IList<Int32> ElementIds {
            // Holds only the region's elements.
            get;
        }

        /// <summary>
        /// Gets the elements.
        /// This method requires that the mesh object related to this mesh region can retrieve its data (UseCache in mesh is true).
        /// </summary>
        /// <value>The elements.</value>
        [PublishedAttribute]
        IList<IElement> Elements {
            // Needs UseCache to be true on the owning mesh.
            get;
        }

        /// <summary>
        /// Gets the number of nodes.
        /// </summary>
        /// <value>The node count.</value>
        [PublishedAttribute]
        Int32 NodeCount {
            get;
        }

        /// <summary>
        /// Gets the number of elements.
        /// </summary>
        /// <value>The element count.</value>
        [PublishedAttribute]
        Int32 ElementCount {
            get;
        }

        /// <summary>
        /// Gets the faces.
        /// </summary>
        void GetFaces(out int[] tri6faces, out int[] quad8faces, out int[] tri3faces, out int[] quad4faces);

        /// <summary>
        /// Gets the mesh.
        /// </summary>
        /// <value>The mesh.</value>
        IMeshData Mesh {
            // Gives back the owning mesh, whose UseCache flag decides whether the object lists on
            // this region can be read.
            get;
        }

        /// <summary>
        /// Gets the faces.
        /// </summary>
        Int32[] GetTri3ExteriorFaces();

        /// <summary>
        /// Gets the faces.
        /// </summary>
        Int32[] GetTri6ExteriorFaces();

        /// <summary>
        /// Gets the faces.
        /// </summary>
        Int32[] GetQuad4ExteriorFaces();

        /// <summary>
        /// Gets the faces.
        /// </summary>
        Int32[] GetQuad8ExteriorFaces();
    }
}
