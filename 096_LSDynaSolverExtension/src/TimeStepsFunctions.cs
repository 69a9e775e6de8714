/*
 * Estimates an explicit time step for a finite element: a characteristic length is derived from
 * its node coordinates, multiplied by a safety factor and divided by a material wave speed. Most
 * geometry has two parallel paths. One reads coordinates from a dictionary keyed by node id, and
 * the other copies X/Y/Z from the element's INode objects. Both paths end in the same Heron
 * triangle area, pyramid-sum hex volume, wedge volume and tetra altitude routines. GetTimeStep
 * chooses the wave speed by element dimension, adding a linear-viscosity term for solids. The
 * static methods keep no state between calls.
 */
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.Math;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Static extension helpers over IMeshData and IElement. Lengths, areas and volumes come out in
    /// the units of the input coordinates.
    /// </summary>
    public static class TimeStepsFunctions
    {
        /// <summary>
        ///  characteristic length of Given element in the Given mesh whose nodes that contains all the nodes in the given mesh
        /// </summary>
        /// <param name="mesh"></param>
        /// <param name="container"> a Dictionary consists of the nodeId as the key and Coordinates as the value</param>
        /// <param name="element"> given element</param>
        /// <returns> characteristic Length of the given Element.</returns>
        public static double GetCharacteristicLength(this IMeshData mesh,Dictionary<int,double[]> container, IElement element)
        {
            // Dispatches on element type. Hex and wedge divide volume by the largest face area,
            // quads divide area by the longest edge, triangles and tets use the shortest altitude,
            // and lines use their length. Coordinates come only from container, so every id the
            // element names must be a key there, or the indexer throws KeyNotFoundException. The
            // mesh argument is not read.
            if (element.Type == ElementTypeEnum.kHex8) //hex
            {
                // Unit cube example: the volume is 1 and all six faces have area 1, so the
                // characteristic length is 1 / 1 = 1.
                var volume = hexvolume(container,element);
                // Six quads, each listing its corners in cyclic order, so GetQuadFaceArea can
                // split each along its first-to-third diagonal.
                var segments = GetHexaSegments(element);
                double[] areas = new double[6];
                areas[0] = GetQuadFaceArea(container,segments[0]);
                areas[1] = GetQuadFaceArea(container,segments[1]);
                areas[2] = GetQuadFaceArea(container,segments[2]);
                areas[3] = GetQuadFaceArea(container,segments[3]);
                areas[4] = GetQuadFaceArea(container,segments[4]);
                areas[5] = GetQuadFaceArea(container,segments[5]);
                // Largest of the six areas, taken in two steps. Dividing by the largest face gives
                // the smallest volume/area ratio, the most restrictive length.
                var maxq = Math.Max(Math.Max(areas[0],areas[1]),Math.Max(areas[2],areas[3]));
                var max = Math.Max(maxq,Math.Max(areas[4],areas[5]));
                var charlength = volume / max;
                return charlength;
            }
            else if (element.Type == ElementTypeEnum.kTet4) //Tet
            {
                // Shortest corner-to-opposite-face distance. For corners at the origin and the
                // three unit axis points, the origin's distance 1/√3 ≈ 0.577 is the minimum.
                return MinTetAltitude(container, element);
            }
            else if (element.Type == ElementTypeEnum.kTet10) //Tet
            {
                // The same altitude, scaled for the 10-node tet: 0.577 becomes about 0.224.
                return 0.3889* MinTetAltitude(container, element);
            }              
            else if (element.Type == ElementTypeEnum.kWedge6) //Pentahedron 
            {
                // Example: triangle (0,0,0),(1,0,0),(0,1,0) extruded to z = 1 has volume 0.5 and
                // faces 0.5, 0.5, 1, 1 and √2. The length is therefore 0.5 / 1.414 ≈ 0.354.
                var volume = pentahedronvolume(container,element);
                // The first two segments are the triangular ends padded to four ids, so only they
                // go through GetTriangleArea, which reads three ids. The other three are quads.
                var segments = GetWedgeSegments(element);
                double[] areas = new double[5];
                areas[0] = GetTriangleArea(container,segments[0]);
                areas[1] = GetTriangleArea(container,segments[1]);
                areas[2] = GetQuadFaceArea(container,segments[2]);
                areas[3] = GetQuadFaceArea(container,segments[3]);
                areas[4] = GetQuadFaceArea(container,segments[4]);
                var maxq = Math.Max(Math.Max(areas[0],areas[1]),Math.Max(areas[2],areas[3]));
                var max = Math.Max(maxq,areas[4]);
                var charlength = volume / max;
                return charlength;
            }
            else if (element.Type == ElementTypeEnum.kQuad4) // quad
            {
                // Node order is taken as given: edges are 1-2, 2-3, 3-4 and 4-1, and the area
                // splits along diagonal 1-3.
                var segments = element.NodeIds.ToList();
                var Area = GetQuadFaceArea(container, segments);
                var node1 = container[segments[0]];
                var node2 = container[segments[1]];
                var node3 = container[segments[2]];
                var node4 = container[segments[3]];
                var dist1 = Math.Sqrt((node2[0] - node1[0]) * (node2[0] - node1[0]) + (node2[1] - node1[1]) * (node2[1] - node1[1]) + (node2[2] - node1[2]) * (node2[2] - node1[2]));
                var dist2 = Math.Sqrt((node2[0] - node3[0]) * (node2[0] - node3[0]) + (node2[1] - node3[1]) * (node2[1] - node3[1]) + (node2[2] - node3[2]) * (node2[2] - node3[2]));
                var dist3 = Math.Sqrt((node4[0] - node3[0]) * (node4[0] - node3[0]) + (node4[1] - node3[1]) * (node4[1] - node3[1]) + (node4[2] - node3[2]) * (node4[2] - node3[2]));
                var dist4 = Math.Sqrt((node4[0] - node1[0]) * (node4[0] - node1[0]) + (node4[1] - node1[1]) * (node4[1] - node1[1]) + (node4[2] - node1[2]) * (node4[2] - node1[2]));
                var max = Math.Max(Math.Max(dist1, dist2), Math.Max(dist3, dist4));
                // Area over longest edge. For a rectangle this equals the short side: 2 by 1 gives
                // 2 / 2 = 1.
                var charlength = Area / max;
                return charlength;
            }
            else if (element.Type == ElementTypeEnum.kTri3) //triangle
            {
                var list = element.CornerNodeIds.ToList();
                var node1 = container[list[0]];
                var node2 = container[list[1]];
                var node3 = container[list[2]];
                var area = GetTriAngleArea(node1, node2, node3);
                var dist1 = Math.Sqrt((node2[0] - node1[0]) * (node2[0] - node1[0]) + (node2[1] - node1[1]) * (node2[1] - node1[1]) + (node2[2] - node1[2]) * (node2[2] - node1[2]));
                var dist2 = Math.Sqrt((node2[0] - node3[0]) * (node2[0] - node3[0]) + (node2[1] - node3[1]) * (node2[1] - node3[1]) + (node2[2] - node3[2]) * (node2[2] - node3[2]));
                var dist3 = Math.Sqrt((node3[0] - node1[0]) * (node3[0] - node1[0]) + (node3[1] - node1[1]) * (node3[1] - node1[1]) + (node3[2] - node1[2]) * (node3[2] - node1[2]));
                var max = Math.Max(Math.Max(dist1, dist2), dist3);
                // Twice the area over the longest edge is the altitude onto that edge, which is
                // the triangle's shortest altitude. A 3-4-5 right triangle gives 2·6 / 5 = 2.4.
                return 2 * area / max;
            }
            else if (element.Type == ElementTypeEnum.kLine2) //line
            {
                var list = element.CornerNodeIds.ToList();
                var node1 = container[list[0]];
                var node2 = container[list[1]];
                var dist1 = Math.Sqrt((node2[0] - node1[0]) * (node2[0] - node1[0]) + (node2[1] - node1[1]) * (node2[1] - node1[1]) + (node2[2] - node1[2]) * (node2[2] - node1[2]));
                // Straight distance between the two corner points.
                return dist1;
            }
            // Any other element type falls through to 0, which GetTimeStep turns into a zero time
            // step.
            return 0;
        }

        /// <summary>
        /// Characteristic Length of given elemet.
        /// </summary>
        /// <param name="mesh"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public static double GetCharacteristicLength(this IMeshData mesh, IElement element)
        {
            // Mirrors the dictionary overload branch for branch, but reads X/Y/Z from
            // element.Nodes. The mesh argument is not read here either.
            ElementTypeEnum LsdynaElementType = element.Type;
            switch (LsdynaElementType)
            {
                case ElementTypeEnum.kHex8:
                    {
                        // Volume from the three-pyramid decomposition over element.Nodes.
                        // GetHexaSegments2 gives the same six faces as GetHexaSegments, but as
                        // INode lists.
                        var volume = hexvolume(element);
                        var segments = GetHexaSegments2(element);
                        double[] areas = new double[6];
                        areas[0] = GetQuadFaceArea(segments[0]);
                        areas[1] = GetQuadFaceArea(segments[1]);
                        areas[2] = GetQuadFaceArea(segments[2]);
                        areas[3] = GetQuadFaceArea(segments[3]);
                        areas[4] = GetQuadFaceArea(segments[4]);
                        areas[5] = GetQuadFaceArea(segments[5]);
                        var maxq = Math.Max(Math.Max(areas[0], areas[1]), Math.Max(areas[2], areas[3]));
                        var max = Math.Max(maxq, Math.Max(areas[4], areas[5]));
                        var charlength = volume / max;
                        return charlength;
                    }
                case ElementTypeEnum.kTet4:
                    // Shortest corner-to-opposite-face distance, computed over the first four
                    // entries of element.Nodes.
                    return MinTetAltitude(element);
                case ElementTypeEnum.kTet10:
                    return 0.3889 * MinTetAltitude(element); //0.3889 ≤ characteristic length/L ≤ 1.0
                case ElementTypeEnum.kWedge6:
                    {
                        // Same steps as the dictionary branch, so the unit right prism again gives
                        // 0.5 / √2 ≈ 0.354.
                        var volume = pentahedronvolume(element);
                        var segments = GetWedgeSegments2(element);
                        double[] areas = new double[5];
                        areas[0] = GetTriangleArea(segments[0]);
                        areas[1] = GetTriangleArea(segments[1]);
                        areas[2] = GetQuadFaceArea(segments[2]);
                        areas[3] = GetQuadFaceArea(segments[3]);
                        areas[4] = GetQuadFaceArea(segments[4]);
                        var maxq = Math.Max(Math.Max(areas[0], areas[1]), Math.Max(areas[2], areas[3]));
                        var max = Math.Max(maxq, areas[4]);
                        var charlength = volume / max;
                        return charlength;
                    }
                case ElementTypeEnum.kQuad4:
                    {
                        // Only the first four nodes are read. The area uses the INode objects,
                        // while the edge lengths use the arrays copied below.
                        var nodes = element.Nodes;
                        var node1 = nodes[0];
                        var node2 = nodes[1];
                        var node3 = nodes[2];
                        var node4 = nodes[3];
                        var Area = GetQuadFaceArea(new List<INode> { node1, node2, node3, node4 });

                        // Coordinates are copied to arrays so the same inline distance formula as
                        // the dictionary branch applies.
                        double[] Node1List = { node1.X, node1.Y, node1.Z };
                        double[] Node2List = { node2.X, node2.Y, node2.Z };
                        double[] Node3List = { node3.X, node3.Y, node3.Z };
                        double[] Node4List = { node4.X, node4.Y, node4.Z };

                        var dist1 = Math.Sqrt((Node2List[0] - Node1List[0]) * (Node2List[0] - Node1List[0]) + (Node2List[1] - Node1List[1]) * (Node2List[1] - Node1List[1]) + (Node2List[2] - Node1List[2]) * (Node2List[2] - Node1List[2]));
                        var dist2 = Math.Sqrt((Node2List[0] - Node3List[0]) * (Node2List[0] - Node3List[0]) + (Node2List[1] - Node3List[1]) * (Node2List[1] - Node3List[1]) + (Node2List[2] - Node3List[2]) * (Node2List[2] - Node3List[2]));
                        var dist3 = Math.Sqrt((Node4List[0] - Node3List[0]) * (Node4List[0] - Node3List[0]) + (Node4List[1] - Node3List[1]) * (Node4List[1] - Node3List[1]) + (Node4List[2] - Node3List[2]) * (Node4List[2] - Node3List[2]));
                        var dist4 = Math.Sqrt((Node4List[0] - Node1List[0]) * (Node4List[0] - Node1List[0]) + (Node4List[1] - Node1List[1]) * (Node4List[1] - Node1List[1]) + (Node4List[2] - Node1List[2]) * (Node4List[2] - Node1List[2]));
                        var max = Math.Max(Math.Max(dist1, dist2), Math.Max(dist3, dist4));
                        var charlength = Area / max;
                        return charlength;
                    }
                case ElementTypeEnum.kTri3:
                    {
                        var nodes = element.Nodes;
                        var node1 = nodes[0];
                        var node2 = nodes[1];
                        var node3 = nodes[2];
                        double[] Node1List = { node1.X, node1.Y, node1.Z };
                        double[] Node2List = { node2.X, node2.Y, node2.Z };
                        double[] Node3List = { node3.X, node3.Y, node3.Z };
                        // GetTriAngleArea takes arrays, hence the copies. The result, 2·area /
                        // longest edge, is again the shortest altitude.
                        var area = GetTriAngleArea(Node1List, Node2List, Node3List);
                        var dist1 = Math.Sqrt((Node2List[0] - Node1List[0]) * (Node2List[0] - Node1List[0]) + (Node2List[1] - Node1List[1]) * (Node2List[1] - Node1List[1]) + (Node2List[2] - Node1List[2]) * (Node2List[2] - Node1List[2]));
                        var dist2 = Math.Sqrt((Node2List[0] - Node3List[0]) * (Node2List[0] - Node3List[0]) + (Node2List[1] - Node3List[1]) * (Node2List[1] - Node3List[1]) + (Node2List[2] - Node3List[2]) * (Node2List[2] - Node3List[2]));
                        var dist3 = Math.Sqrt((Node3List[0] - Node1List[0]) * (Node3List[0] - Node1List[0]) + (Node3List[1] - Node1List[1]) * (Node3List[1] - Node1List[1]) + (Node3List[2] - Node1List[2]) * (Node3List[2] - Node1List[2]));
                        var max = Math.Max(Math.Max(dist1, dist2), dist3);
                        return 2 * area / max;
                    }
                case ElementTypeEnum.kLine2:
                    {
                        
                        // Only nodes 0 and 1 are read, so any further entries in Nodes are
                        // ignored.
                        var nodes = element.Nodes;
                        var node1 = nodes[0];
                        var node2 = nodes[1];
                        double[] Node1List = { node1.X, node1.Y, node1.Z };
                        double[] Node2List = { node2.X, node2.Y, node2.Z };
                        var dist1 = Math.Sqrt((Node2List[0] - Node1List[0]) * (Node2List[0] - Node1List[0]) + (Node2List[1] - Node1List[1]) * (Node2List[1] - Node1List[1]) + (Node2List[2] - Node1List[2]) * (Node2List[2] - Node1List[2]));
                        return dist1;

                    }
                default:
                    // Unhandled types give 0, as in the other overload.
                    return 0;
            }
        }

        
        

        /// <summary>
        /// Reads coordinates through MeshWrapper.NodeXYZById. For any other IMeshData the `as` cast
        /// yields null and 0 is returned without touching nodeIds. Only the first four ids are
        /// used.
        /// </summary>
        public static double GetQuadFaceArea(IMeshData mesh, List<int> nodeIds)
        {
            var c = (mesh as MeshWrapper);
            if (c != null)
            {
                var node1 = c.NodeXYZById(nodeIds[0]);
                var node2 = c.NodeXYZById(nodeIds[1]);
                var node3 = c.NodeXYZById(nodeIds[2]);
                var node4 = c.NodeXYZById(nodeIds[3]);
                // Splits the quad along diagonal node1–node3 into triangles (1,2,3) and (1,4,3).
                // For a planar convex quad this is the exact area.
                return GetTriAngleArea(node1, node2, node3) + GetTriAngleArea(node1, node4, node3);
            }
            return 0;

        }
        /// <summary>
        /// Copies the first four nodes' X/Y/Z and applies the same diagonal split. A list with
        /// fewer than four entries throws ArgumentOutOfRangeException from the indexer.
        /// </summary>
        public static double GetQuadFaceArea(List<INode> nodes)
        {
            double[] node1 = new double[] { nodes[0].X, nodes[0].Y, nodes[0].Z };
            double[] node2 = new double[] { nodes[1].X, nodes[1].Y, nodes[1].Z };
            double[] node3 = new double[] { nodes[2].X, nodes[2].Y, nodes[2].Z };
            double[] node4 = new double[] { nodes[3].X, nodes[3].Y, nodes[3].Z };
            return GetTriAngleArea(node1, node2, node3) + GetTriAngleArea(node1, node4, node3);

        }
        /// <summary>
        /// A null dictionary returns 0. An id missing from it throws KeyNotFoundException.
        /// </summary>
        public static double GetQuadFaceArea(Dictionary<int,double[]> mesh, List<int> nodeIds)
        {
            if(mesh!=null)
            {
                var node1 = mesh[nodeIds[0]];
                var node2 = mesh[nodeIds[1]];
                var node3 = mesh[nodeIds[2]];
                var node4 = mesh[nodeIds[3]];
                return GetTriAngleArea(node1, node2, node3) + GetTriAngleArea(node1, node4, node3);
            }
            return 0;
        }
        /// <summary>
        /// Reads only the first three ids, which is why the wedge's triangular faces can carry a
        /// repeated fourth id.
        /// </summary>
        public static double GetTriangleArea(Dictionary<int, double[]> mesh, List<int> nodeIds)
        {
            if (mesh != null)
            {
                var node1 = mesh[nodeIds[0]];
                var node2 = mesh[nodeIds[1]];
                var node3 = mesh[nodeIds[2]];
                return GetTriAngleArea(node1, node2, node3);
            }
            return 0;
        }
        /// <summary>
        /// returns area of traingle provided by nodes list.
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public static double GetTriangleArea(List<INode> nodes)
        {
            // Copies only the first three nodes, so the padded fourth node from GetWedgeSegments2
            // is ignored.
            double[] node1 = new double[] {nodes[0].X,nodes[0].Y,nodes[0].Z};
            double[] node2 = new double[] { nodes[1].X, nodes[1].Y, nodes[1].Z };
            double[] node3 = new double[] { nodes[2].X, nodes[2].Y, nodes[2].Z };
            return GetTriAngleArea(node1, node2, node3);
        }

        /// <summary>
        /// Euclidean length of the vector (a, b, c).
        /// </summary>
        private static double Magnitude(double a, double b, double c)
        {
            return Math.Sqrt(a * a + b * b + c * c);
        }
        /// <summary>
        /// returns the area of triangle provided by the three nodes.
        /// </summary>
        /// <param name="node1"></param>
        /// <param name="node2"></param>
        /// <param name="node3"></param>
        /// <returns></returns>
        public static double GetTriAngleArea(double[] node1, double[] node2, double[] node3)
        {
            // Heron's formula on the three side lengths. For sides 3, 4 and 5, s = 6 and the area
            // is √(6·3·2·1) = 6.
            double a = Magnitude(node2[0] - node1[0], node2[1] - node1[1], node2[2] - node1[2]);
            double b = Magnitude(node3[0] - node1[0], node3[1] - node1[1], node3[2] - node1[2]);
            double c = Magnitude(node3[0] - node2[0], node3[1] - node2[1], node3[2] - node2[2]);
            double s = (a + b + c) / 2;
            // In exact arithmetic the product is zero when the three points are collinear, giving
            // area 0.
            double essq = s * (s - a) * (s - b) * (s - c);
            double bigest = Math.Sqrt(essq);
            return bigest;
        }

        /// <summary>
        /// returns the segmented hexa element in terms node id based on paraview format
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        private static List<List<int>> GetHexaSegments(IElement hex)
        {
            var Hexanodes = hex.NodeIds;
            // Face 1 is quad 0-3 and face 6 is quad 4-7. Faces 2–5 join edges of quad 0-3 to the
            // matching edges of quad 4-7, with 4 paired to 0. The first and third entries of each
            // face are always a diagonal.
            List<int> face1 = new List<int>() { Hexanodes[1], Hexanodes[0], Hexanodes[3], Hexanodes[2] };
            List<int> face2 = new List<int>() { Hexanodes[0], Hexanodes[1], Hexanodes[5], Hexanodes[4] };
            List<int> face3 = new List<int>() { Hexanodes[1], Hexanodes[2], Hexanodes[6], Hexanodes[5] };
            List<int> face4 = new List<int>() { Hexanodes[2], Hexanodes[3], Hexanodes[7], Hexanodes[6] };
            List<int> face5 = new List<int>() { Hexanodes[3], Hexanodes[0], Hexanodes[4], Hexanodes[7] };
            List<int> face6 = new List<int>() { Hexanodes[4], Hexanodes[5], Hexanodes[6], Hexanodes[7] };
            List<List<int>> segments = new List<List<int>>() { face1, face2, face3, face4, face5, face6 };
            return segments;
        }
        private static List<List<INode>> GetHexaSegments2(IElement hex)
        {
            var Hexanodes = hex.Nodes;
            // Same six faces and node order as GetHexaSegments, holding INode objects instead of
            // ids.
            List<INode> face1 = new List<INode>() { Hexanodes[1], Hexanodes[0], Hexanodes[3], Hexanodes[2] };
            List<INode> face2 = new List<INode>() { Hexanodes[0], Hexanodes[1], Hexanodes[5], Hexanodes[4] };
            List<INode> face3 = new List<INode>() { Hexanodes[1], Hexanodes[2], Hexanodes[6], Hexanodes[5] };
            List<INode> face4 = new List<INode>() { Hexanodes[2], Hexanodes[3], Hexanodes[7], Hexanodes[6] };
            List<INode> face5 = new List<INode>() { Hexanodes[3], Hexanodes[0], Hexanodes[4], Hexanodes[7] };
            List<INode> face6 = new List<INode>() { Hexanodes[4], Hexanodes[5], Hexanodes[6], Hexanodes[7] };
            List<List<INode>> segments = new List<List<INode>>() { face1, face2, face3, face4, face5, face6 };
            return segments;
        }
        /// <summary>
        /// returns the segmented wedge element in terms nodeid based on parafiv segmentation
        /// </summary>
        /// <param name="wedge"></param>
        /// <returns></returns>
        private static List<List<int>> GetWedgeSegments(IElement wedge)
        {
            var wedgeNodes = wedge.NodeIds;
            List<int> face1 = new List<int>() { wedgeNodes[0], wedgeNodes[2], wedgeNodes[1], wedgeNodes[1] }; // traingular faces are made filled with repeateding the last node
            List<int> face2 = new List<int>() { wedgeNodes[4], wedgeNodes[5], wedgeNodes[3], wedgeNodes[3] };
            // Three quad side faces. Each pairs an edge of triangle 0-1-2 with the matching edge
            // of triangle 3-4-5 (0 with 3, 1 with 4, 2 with 5), listed in cyclic order.
            List<int> face3 = new List<int>() { wedgeNodes[0], wedgeNodes[1], wedgeNodes[4], wedgeNodes[3] };
            List<int> face4 = new List<int>() { wedgeNodes[3], wedgeNodes[5], wedgeNodes[2], wedgeNodes[0] };
            List<int> face5 = new List<int>() { wedgeNodes[5], wedgeNodes[4], wedgeNodes[1], wedgeNodes[2] };
            List<List<int>> segments = new List<List<int>>() { face1, face2, face3, face4, face5 };
            return segments;
        }
        private static List<List<INode>> GetWedgeSegments2(IElement wedge)
        {
            var wedgeNodes = wedge.Nodes;
            // Same faces and order as GetWedgeSegments, as INode lists. The padded fourth node is
            // dropped by GetTriangleArea.
            List<INode> face1 = new List<INode>() { wedgeNodes[0], wedgeNodes[2], wedgeNodes[1], wedgeNodes[1] }; // traingular faces are made filled with repeateding the last node
            List<INode> face2 = new List<INode>() { wedgeNodes[4], wedgeNodes[5], wedgeNodes[3], wedgeNodes[3] };
            List<INode> face3 = new List<INode>() { wedgeNodes[0], wedgeNodes[1], wedgeNodes[4], wedgeNodes[3] };
            List<INode> face4 = new List<INode>() { wedgeNodes[3], wedgeNodes[5], wedgeNodes[2], wedgeNodes[0] };
            List<INode> face5 = new List<INode>() { wedgeNodes[5], wedgeNodes[4], wedgeNodes[1], wedgeNodes[2] };
            List<List<INode>> segments = new List<List<INode>>() { face1, face2, face3, face4, face5 };
            return segments;
        }
        /// <summary>
        ///  calculates the determinant using cofactor matrix
        /// </summary>
        /// <param name="coords1"></param>
        /// <param name="coords2"></param>
        /// <param name="coords3"></param>
        /// <returns></returns>
        public static double Determinant(Vector3f coords1, Vector3f coords2, Vector3f coords3)
        {
            // Each argument fills one column of a 3×3 matrix. The expansion equals the scalar
            // triple product coords1 · (coords2 × coords3), whose absolute value is the volume of
            // the parallelepiped the three vectors span.
            double a = coords1[0];
            double b = coords2[0];
            double c = coords3[0];
            double d = coords1[1];
            double e = coords2[1];
            double f = coords3[1];
            double g = coords1[2];
            double h = coords2[2];
            double i = coords3[2];
            double det = a * e * i + b * f * g + c * d * h - c * e * g - b * d * i - a * f * h;

            return det;
        }
        /// <summary>
        /// returns the volume of the Tetra element
        /// <param name="node1"></param>
        /// <param name="node2"></param>
        /// <param name="node3"></param>
        /// <param name="node4"></param>
        /// <returns></returns>
        /// </summary>
        public static double TetVolume(double[] node1, double[] node2, double[] node3, double[] node4)
        {
            // determinant to identitfy the volume of tet.
            var coards1 = new Vector3f(node1);
            var coards2 = new Vector3f(node2);
            var coards3 = new Vector3f(node3);
            var coards4 = new Vector3f(node4);
            // Differences of consecutive corners give the same determinant as edges from one
            // corner: det(n1−n2, n2−n3, n3−n4) = det(n1−n4, n2−n4, n3−n4). A sixth of it is the
            // tet volume, so corners (0,0,0),(1,0,0),(0,1,0),(0,0,1) give 1/6.
            return Math.Abs(Determinant(coards1 - coards2, coards2 - coards3, coards3 - coards4)) / 6;
        }

        /// <summary>
        /// returns the min length of the given tet array in terms of double.
        /// </summary>
        /// <param name="coords"></param>
        /// <returns></returns>
        public static double MinTetAltitude(List<double[]> coords)
        {
            // Only the first four entries are read. Each node is then measured against the plane
            // through the other three.
            var node1 = new Vector3f(coords[0]);
            var node2 = new Vector3f(coords[1]);
            var node3 = new Vector3f(coords[2]);
            var node4 = new Vector3f(coords[3]);
            var plane1 = new Plane3f(node2, node3, node4);
            var plane2 = new Plane3f(node3, node4, node1);
            var plane3 = new Plane3f(node4, node1, node2);
            var plane4 = new Plane3f(node1, node2, node3);
            // Abs makes each distance non-negative whatever sign GetDistanceTo returns. For the
            // right unit tet the origin gets 1/√3 and the other three corners get 1.
            var dist1 = Math.Abs(plane1.GetDistanceTo(node1));
            var dist2 = Math.Abs(plane2.GetDistanceTo(node2));
            var dist3 = Math.Abs(plane3.GetDistanceTo(node3));
            var dist4 = Math.Abs(plane4.GetDistanceTo(node4));

            // The smallest of the four altitudes is returned: 0.577 in the example above.
            return Math.Min(Math.Min(Math.Min(dist1, dist2), dist3), dist4);
        }
        /// <summary>
        /// returns the min length of the given tet element
        /// </summary>
        /// <param name="container"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private static double MinTetAltitude(Dictionary<int,double[]> container, IElement element)
        {
            // Collects coordinates for CornerNodeIds in order. A null container returns 0, and a
            // missing id throws KeyNotFoundException.
            if (container != null)
            {
                var coords = new List<double[]>();
                foreach (var node in element.CornerNodeIds)
                {
                    coords.Add(container[node]);

                }
                return MinTetAltitude(coords);
            }
            return 0;
        }

        private static double MinTetAltitude(IElement element)
        {

            // Collects every node in element.Nodes, though MinTetAltitude(coords) reads only the
            // first four.
            var coords = new List<double[]>();
            foreach (var node in element.Nodes)
            {
                coords.Add(new double[]{node.X,node.Y,node.Z});

            }
            return MinTetAltitude(coords);
        }
        /// <summary>
        /// returns the volume of subtetra with given 5 coordinates.
        /// </summary>
        /// <param name="coords1"></param>
        /// <param name="coords2"></param>
        /// <param name="coords3"></param>
        /// <param name="coords4"></param>
        /// <param name="coords5"></param>
        /// <returns></returns>
        public static double subvolume(double[] coords1, double[] coords2, double[] coords3, double[] coords4, double[] coords5)
        {
            var coord1 = new Vector3f(coords1);
            var coord2 = new Vector3f(coords2);
            var coord3 = new Vector3f(coords3);
            var coord4 = new Vector3f(coords4);
            var coord5 = new Vector3f(coords5);
            double area;
            // The base is the quad c1, c2, c4, c3, split along diagonal c1–c4. Each cross
            // product's length is twice a triangle's area, hence the division by 2.
            var firstcross = Vector3f.Cross(coord2 - coord1, coord4 - coord1);
            var secondcross = Vector3f.Cross(coord3 - coord1, coord4 - coord1);
            area = (firstcross.Magnitude + secondcross.Magnitude) / 2;
            // Height is taken along the normal of the plane through c1, c2 and c3, so the base is
            // treated as flat. The pyramid volume is base × height / 3.
            var normalvec = Vector3f.Cross(coord2 - coord1, coord3 - coord1);
            normalvec.Normalize();
            var dist = Math.Abs(Vector3f.Dot(normalvec, coord5 - coord1));
            return area * dist / 3;
        }
        /// <summary>
        /// returns the volume of Hexahedron using subtetra volumes
        /// </summary>
        /// <param name="coords"></param>
        /// <returns></returns>
        public static double hexvolume(List<double[]> coords)
        {
            double hexvol = 0;
            // Three pyramids share apex coords[7]. Their bases are the faces 0-1-2-3, 0-1-5-4 and
            // 1-2-6-5, none of which touches node 7. For a unit cube with 0–3 at z = 0 and 4–7
            // directly above them, each pyramid is 1/3 and the sum is 1.
            hexvol = subvolume(coords[0], coords[1], coords[3], coords[2], coords[7]);
            hexvol += subvolume(coords[0], coords[1], coords[4], coords[5], coords[7]);
            hexvol += subvolume(coords[1], coords[2], coords[5], coords[6], coords[7]);
            return hexvol;
        }
        public static double hexvolume(Dictionary<int,double[]> container, IElement element)
        {
            // A null container returns 0. Otherwise corner coordinates are gathered in
            // CornerNodeIds order, and hexvolume(coords) indexes them by position 0..7.
            if (container != null)
            {
                var coords = new List<double[]>();
                var elementNodes = element.CornerNodeIds;
                foreach (var node in elementNodes)
                {
                    coords.Add(container[node]);
                }
                return hexvolume(coords);
            }
            return 0;
        }
        /// <summary>
        /// Calulates hex volume
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static double hexvolume(IElement element)
        {
            // Coordinates are copied from element.Nodes in order. Positions 0..7 are what the
            // pyramid decomposition reads.
            var coords = new List<double[]>();
            var elementNodes = element.Nodes;
            foreach (var node in elementNodes)
            {
                coords.Add(new double[] { node.X, node.Y, node.Z });
            }
            return hexvolume(coords);
        }
        public static double pentahedronvolume(Dictionary<int, double[]> container, IElement element)
        {
            if (container != null)
            {
                // Renames the wedge corners: node1 to node6 are element corners 0, 2, 1, 5, 4 and
                // 3.
                var node1 = container[element.CornerNodeIds[0]];
                var node2 = container[element.CornerNodeIds[2]];
                var node3 = container[element.CornerNodeIds[1]];
                var node4 = container[element.CornerNodeIds[5]];
                var node5 = container[element.CornerNodeIds[4]];
                var node6 = container[element.CornerNodeIds[3]];
                // width is corner 2 to 5, height is corner 5 to 3, and length1 is corner 1 to 4.
                // dist is corner 1's distance from the plane through corners 0, 2 and 5.
                var wdith = Distance(node2, node4);
                var height = Distance(node4, node6);
                var length1 = Distance(node3, node5);
                var plane = new Plane3f(new Vector3f(node1), new Vector3f(node2), new Vector3f(node4));
                var dist = Math.Abs(plane.GetDistanceTo(new Vector3f(node3)));
                // Example: triangle (0,0,0),(1,0,0),(0,1,0) extruded to z = 1 gives width, height,
                // length1 and dist all 1. The result is 1·1·(1/3 + 1/6) = 0.5, the prism's volume.
                return height * dist * (wdith / 3 + length1 / 6);
            }
            return 0;
        }

        public static double pentahedronvolume(IElement element)
        {

            // Same corner renaming and formula as the dictionary overload, reading
            // element.Nodes[0] to [5].
            var node1 = new double[] { element.Nodes[0].X, element.Nodes[0].Y, element.Nodes[0].Z }; ;
            var node2 = new double[] { element.Nodes[2].X, element.Nodes[2].Y, element.Nodes[2].Z };
            var node3 = new double[] { element.Nodes[1].X, element.Nodes[1].Y, element.Nodes[1].Z };
            var node4 = new double[] { element.Nodes[5].X, element.Nodes[5].Y, element.Nodes[5].Z };
            var node5 = new double[] { element.Nodes[4].X, element.Nodes[4].Y, element.Nodes[4].Z };
            var node6 = new double[] { element.Nodes[3].X, element.Nodes[3].Y, element.Nodes[3].Z };
            var wdith = Distance(node2, node4);
            var height = Distance(node4, node6);
            var length1 = Distance(node3, node5);
            var plane = new Plane3f(new Vector3f(node1), new Vector3f(node2), new Vector3f(node4));
            var dist = Math.Abs(plane.GetDistanceTo(new Vector3f(node3)));
            return height * dist * (wdith / 3 + length1 / 6);
        }

        /// <summary>
        /// Euclidean distance using the first three components of each array.
        /// </summary>
        private static double Distance(double[] n1, double[] n2)
        {
            var dist = Math.Sqrt((n1[0] - n2[0]) * (n1[0] - n2[0]) + (n1[1] - n2[1]) * (n1[1] - n2[1]) + (n1[2] - n2[2]) * (n1[2] - n2[2]));
            return dist;
        }
        public static double GetTimeStep(this IMeshData mesh, Dictionary<int, double[]> container, IElement element, double bulkmodulus, double shearmodulus, double rho, double C1, double safetyfactor)
        {
            // Time step = characteristic length × safetyfactor / wave speed. Dimension 1 and 2 use
            // their own speed with no viscosity term. Every other Dimension value, 0 included,
            // takes the 3D branch.
            if (element.Dimension == 1)
            {
                return mesh.GetCharacteristicLength(container, element) * safetyfactor / MaterialClassExtension.SoundSpeed1D(bulkmodulus, shearmodulus, rho);
            }
            else if (element.Dimension == 2)
            {
                return mesh.GetCharacteristicLength(container, element) * safetyfactor / MaterialClassExtension.SoundSpeed2D(bulkmodulus, shearmodulus, rho);
            }
            else
            {
                // For solids the divisor is Q1 + √(Q1² + cs²), which reduces to cs when C1 is 0.
                // Example: cs = 5000 and C1 = 0.06 give Q1 = 300 and a divisor ≈ 5309. With length
                // 0.01 and safetyfactor 0.9 the step is ≈ 1.70e-6.
                var cs = MaterialClassExtension.SoundSpeed3D(bulkmodulus, shearmodulus, rho);
                var Q1 = C1 * cs; // linear viscosity coefficient
                var OUTLET = Q1 + Math.Sqrt(Q1 * Q1 + cs * cs);
                // A zero characteristic length, from an unhandled type or a null container, gives
                // a zero step.
                return mesh.GetCharacteristicLength(container, element) * safetyfactor / OUTLET;
            }
        }
        public static double GetTimeStep(this IMeshData mesh, IElement element, double bulkmodulus, double shearmodulus, double rho, double C1, double safetyfactor)
        {
            // Same branching and formulas as the dictionary overload, but the length comes from
            // element.Nodes.
            if (element.Dimension == 1)
            {
                return GetCharacteristicLength(mesh, element) * safetyfactor / MaterialClassExtension.SoundSpeed1D(bulkmodulus, shearmodulus, rho);
            }
            else if (element.Dimension == 2)
            {
                return GetCharacteristicLength(mesh, element) * safetyfactor / MaterialClassExtension.SoundSpeed2D(bulkmodulus, shearmodulus, rho);
            }
            else
            {
                var cs = MaterialClassExtension.SoundSpeed3D(bulkmodulus, shearmodulus, rho);
                var Q1 = C1 * cs; // linear viscosity coefficient
                var OUTLET = Q1 + Math.Sqrt(Q1 * Q1 + cs * cs);
                return GetCharacteristicLength(mesh, element) * safetyfactor / OUTLET;
            }
        }
        public static int GetDimension(this Melmedex.Common.Interop.MelvirenStdObjects.IElement element)
        {
            // The interop element's Type is cast straight to ElementTypeEnum, so its numeric
            // values must line up with that enum for the returned dimension to be right.
            var elementype = (ElementTypeEnum)element.Type;
            return ElementHelper.GetElementDimension(elementype);
        }
  
        /// <summary>
        /// Nested class with only a parameterless constructor and no other members.
        /// </summary>
        public class Customization
        {
            public Customization()
            {
            }
        }



        /// <summary>
        /// Nested class with only a parameterless constructor. DynaApi keeps one instance.
        /// </summary>
        public class Model
        {
            public Model()
            {
            }
        }



        /// <summary>
        /// ILsDynaApi implementation bound to the Model supplied when it is built.
        /// </summary>
        public class DynaApi:ILsDynaApi
        {
            private readonly Model _model;

            /// <summary>
            /// The internal constructor means only code in this assembly can create a DynaApi. The
            /// model reference is kept for the instance's lifetime.
            /// </summary>
            internal DynaApi(Model model)
            {
                _model = model;
            }
            public int GetLsdynaPartIdByRefId(int refId)
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Single-method contract that DynaApi implements, taking an int id and returning an int.
        /// </summary>
        public interface ILsDynaApi
        {
            int GetLsdynaPartIdByRefId(int refId);
        }
    }
}
