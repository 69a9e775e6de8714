using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.SceneGraph.Components;
using Melmedex.ACT.Core.Graphics;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Mesh;
using Newtonsoft.Json;
using MeshTessellation=Melmedex.ACT.Core.Graphics.MeshTessellation;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    /// <summary>
    /// Splits the exterior face node lists of a mesh into one tessellation per face, each with its
    /// own copy of the node coordinates.
    /// </summary>
    public class MeshTesselator
    {
        private IMeshData _meshData;
        /// <summary>
        /// Initializes a new instance of the <see cref="MeshTesselator" /> class.
        /// </summary>
        /// <param name="meshData">The mesh data.</param>
        public MeshTesselator(IMeshData meshData)
        {
            _meshData = meshData;
        }

        /// <summary>
        /// Gets the tesselation of all Tri3 triangular polygon boundary (exterior) element faces.
        /// </summary>
        /// <returns>
        /// A list of tesselations, one for each Tri3 triangular exterior face polygons.
        /// </returns>
        /// <remarks>Defaults to position-based tesselation.</remarks>
        public List<Tessellation> GetTri3ExteriorFacetTessellation()
        {
            var nodeIds = _meshData.GetTri3ExteriorFaces(out var elements);
            // The element array also comes from the mesh data and supplies one element id per
            // face.
            return GetAllFacetTessellationFromNodeIds(nodeIds, elements, PolygonType.Tri3);
        }

        /// <summary>
        /// Gets the tesselation of all Quad4 quadrilateral polygon boundary (exterior) element faces.
        /// </summary>
        /// <returns>
        /// A list of tesselations, one for each Quad4 quadrilateral exterior face polygons.
        /// </returns>
        /// <remarks>Defaults to position-based tesselation.</remarks>
        public List<Tessellation> GetQuad4ExteriorFacetTessellation()
        {
            var nodeIds = _meshData.GetQuad4ExteriorFaces(out var elements);
            return GetAllFacetTessellationFromNodeIds(nodeIds, elements, PolygonType.Quad4);
        }

        /// <summary>
        /// Gets the tesselation of all Tri6 take-off triangular polygon boundary (exterior) element faces.
        /// </summary>
        /// <returns>
        /// A list of tesselations, one for each Tri6 triangular exterior face polygons.
        /// </returns>
        /// <remarks>Defaults to position-based tesselation.</remarks>
        public List<Tessellation> GetTri6ExteriorFacetTessellation()
        {
            var nodeIds = _meshData.GetTri6ExteriorFaces(out var elements);
            return GetAllFacetTessellationFromNodeIds(nodeIds, elements, PolygonType.Tri6);
        }

        /// <summary>
        /// Gets the tesselation of all Quad8 take-off quadrilateral polygon boundary (exterior) element faces.
        /// </summary>
        /// <returns>
        /// A list of tesselations, one for each Quad8 quadrilateral exterior face polygons.
        /// </returns>
        /// <remarks>Defaults to position-based tesselation.</remarks>
        public List<Tessellation> GetQuad8ExteriorFacetTessellation()
        {
            var nodeIds = _meshData.GetQuad8ExteriorFaces(out var elements);
            return GetAllFacetTessellationFromNodeIds(nodeIds, elements, PolygonType.Quad8);
        }

        /// <summary>
        /// Gets the tesselation of all exterior element faces in the mesh.
        /// </summary>
        /// <remarks>Defaults to position-based tesselation.</remarks>
        public List<Tessellation> GetAllFacetTessellations()
        {
            var tesslations = new List<Tessellation>();
            // Result order is Tri3, Tri6, Quad4, Quad8, so a face's position in the list depends
            // on how many faces of the earlier types exist.
            tesslations.AddRange(GetTri3ExteriorFacetTessellation());
            tesslations.AddRange(GetTri6ExteriorFacetTessellation());
            tesslations.AddRange(GetQuad4ExteriorFacetTessellation());
            tesslations.AddRange(GetQuad8ExteriorFacetTessellation());
            return tesslations;
        }

        private Tessellation GetTessellationFromNodeIds(int[] facetNodeIds, PolygonType polygonType, int elementId)
        {
            // The face node count decides how many coordinates are gathered: 3 per node, for
            // example 9 values for a Tri3 face and 24 for a Quad8 face.
            var nodeCountPerFace = facetNodeIds.ToList().Count;
            var coordinates = new List<double>();

            // Nodes are not deduplicated here; a node shared by two faces appears in both
            // tessellations.
            for (var j = 0; j < nodeCountPerFace; j++)
            {
                var nodeIdOnFace = facetNodeIds[j];
                coordinates.AddRange(_meshData.NodeXYZById(nodeIdOnFace));
            }

            
            Tessellation tessellation = null;
            // A type without a case leaves the result null, and that null is added to the list as
            // is.
            switch (polygonType)
            {
                case PolygonType.Tri3:
                    tessellation = new MeshTessellation.Tri3(coordinates);
                    break;
                case PolygonType.Quad4:
                    tessellation = new MeshTessellation.Quad4(coordinates);
                    break;
                case PolygonType.Tri6:
                    tessellation = new MeshTessellation.Tri6(coordinates);
                    break;
                case PolygonType.Quad8:
                    tessellation = new MeshTessellation.Quad8(coordinates);
                    break;
            }

            return tessellation;
        }
        
        private List<Tessellation> GetAllFacetTessellationFromNodeIds(int[] nodeIds, int[] elements, PolygonType polygonType)
        {
            var tessellations = new List<Tessellation>();
            // With no element array the face type yields an empty list, even if node ids were
            // returned.
            if (elements != null)
            {
                var elemIds = GetElementIds(elements);
                var nodePerFacetCount = GetNodePerFacetCount(polygonType);
                // Integer division drops any trailing ids that do not fill a whole face; 14 ids of
                // Quad4 give 3 faces.
                var facetCount = nodeIds.ToList().Count / nodePerFacetCount;
                for(var count = 0; count < facetCount; count++)
                {
                    var facetNodeIds = new int[nodePerFacetCount];
                    for (int j = 0; j < nodePerFacetCount; j++)
                    {
                        // Faces are stored back to back, so face n starts at n times the node
                        // count; for Tri6 face 2 starts at index 12.
                        facetNodeIds[j] = nodeIds[count * nodePerFacetCount + j];
                    }

                    // The element id is looked up by face position, so the element list must have
                    // at least one entry per face.
                    var tesslation = GetTessellationFromNodeIds(facetNodeIds, polygonType, elemIds[count]);
                    tessellations.Add(tesslation);
                }
            }
            return tessellations;
        }

        private int GetNodePerFacetCount(PolygonType polygonType)
        {
            switch (polygonType)
            {
                case PolygonType.Quad8:
                    return 8;
                case PolygonType.Quad4:
                    return 4;
                case PolygonType.Tri6:
                    return 6;
                case PolygonType.Tri3:
                    return 3;
                default:
                    // Only the four face types have a fixed node count; any other type throws.
                    throw new ArgumentException();
            }
        }

        private List<int> GetElementIds(int[] elements)
        {
            var eIds = new List<int>();
            // Only every other entry is taken, starting at index 0; for an array 11, 2, 12, 5 the
            // ids are 11 and 12.
            for (var i = 0; i < elements.ToList().Count; i += 2)
            {
                eIds.Add(elements[i]);
            }

            return eIds;
        }
    }
}
