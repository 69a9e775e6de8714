/*
 * Builds a shared-topology model definition in a native graphics library through P/Invoke and
 * turns the result into scene-graph nodes. The constructor creates a native definition handle for
 * a quantity and unit. AddPart, AddBody, AddFace, AddEdge and AddVertexGroup then pass
 * caller-chosen ids, parent ids and tessellation arrays to that handle. Parts take bodies, and
 * bodies take faces, edges and vertex groups. FinalizeDefinition is the last step: it gets a
 * definition node and a manifest node from the native side, attaches the manifest to the scene
 * graph and wraps the definition.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Melmedex.ACT.Core;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Core;
using Melviren.SceneGraph.Nodes;
using Melviren.SceneGraph.Nodes.SharedTopology;
using Melmedex.ACT.Core.Graphics;
using Melmedex.ACT.Core.Messages;
using RenderStyle = Melviren.SceneGraph.Nodes.RenderStyle;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI.SharedTopology
{
    public class SharedTopologyBuilder
    {
        private readonly Configuration _mainConfiguration;

        private readonly SceneGraph _sceneNode;
        private readonly NodeFactory _nodeFactory;
        /// <summary>
        /// Native handle filled by CreateModelDefinition in the constructor and passed to every
        /// later call. Being readonly, it ties each builder to exactly one definition.
        /// </summary>
        private readonly IntPtr _interopDefinitionAddress;

        /// <summary>
        /// Quantity and unit go out as ANSI C strings, and the new definition handle comes back
        /// through the out pointer.
        /// </summary>
        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void CreateModelDefinition([In, MarshalAs(UnmanagedType.LPStr)] string quantityName,
                                                        [In, MarshalAs(UnmanagedType.LPStr)] string unitName,
                                                        [Out, MarshalAs(UnmanagedType.SysInt)] out IntPtr modelDefinition);

        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void AddPartToDefinition([In, MarshalAs(UnmanagedType.SysInt)] IntPtr modelDefinition,
                                                      [In] Int32 id);

        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void AddBodyToDefinition([In, MarshalAs(UnmanagedType.SysInt)] IntPtr modelDefinition,
                                                                [In] Int32 Id,
                                                                [In] Int32 parentPartId);

        /// <summary>
        /// Vertex coordinates and normals are both declared with vertexCoordinateCount (parameter
        /// index 3) as their size, and connectivities with connectivityCount (index 6).
        /// </summary>
        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void AddFaceToDefinition([In, MarshalAs(UnmanagedType.SysInt)] IntPtr modelDefinition,
                                                      [In] Int32 id,
                                                      [In] Int32 parentBodyId,
                                                      [In] Int32 vertexCoordinateCount,
                                                      [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=3)] double[] vertexCoordinates,
                                                      [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] double[] normalCoordinates,
                                                      [In] Int32 connectivityCount,                                                           
                                                      [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=6)] Int32[] connectivities,
                                                      [In] bool sharedBodies);

        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void AddEdgeToDefinition([In, MarshalAs(UnmanagedType.SysInt)] IntPtr modelDefinition,
                                                      [In] Int32 id,
                                                      [In] Int32 parentBodyId,
                                                      [In] Int32 vertexCoordinateCount,
                                                      [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] double[] vertexCoordinates,                                                  
                                                      [In] Int32 connectivityCount,                                                            
                                                      [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=5)] Int32[] connectivities);

        /// <summary>
        /// Vertex ids are passed as a plain array. Only the coordinate array has its own count
        /// parameter.
        /// </summary>
        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void AddVertexGroupToDefinition([In, MarshalAs(UnmanagedType.SysInt)] IntPtr modelDefinition,
                                                      [In, MarshalAs(UnmanagedType.LPArray)] Int32[] vertexIds,
                                                      [In] Int32 parentBodyId,
                                                      [In] Int32 vertexCoordinateCount,
                                                      [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] double[] vertexCoordinates);

        /// <summary>
        /// Both outputs are marshaled as COM interfaces and arrive as INode references.
        /// </summary>
        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void FinalizeModelDefinition([In, MarshalAs(UnmanagedType.SysInt)] IntPtr modelDefinition,
                                                          [Out, MarshalAs(UnmanagedType.Interface)] out INode mainDefinition,
                                                          [Out, MarshalAs(UnmanagedType.Interface)] out INode manifest);

        /// <summary>
        /// Quantity and unit default to "Length" and "m". The native definition is created right
        /// away, so the builder is ready for Add calls once constructed.
        /// </summary>
        public SharedTopologyBuilder(SceneGraph sceneNode, string quantityName="Length", string unitName="m")
        {
            _sceneNode = sceneNode;
            _nodeFactory = new NodeFactory();
            _mainConfiguration = _nodeFactory.Create<Configuration>("model.main.config");

            CreateModelDefinition(quantityName, unitName, out _interopDefinitionAddress);
        }

        /// <summary>
        /// The part id given here is what AddBody takes as parentPartId.
        /// </summary>
        public void AddPart(int partId)
        {
            AddPartToDefinition(_interopDefinitionAddress, partId);
        }

        /// <summary>
        /// The body id given here is the parent id taken by AddFace, AddEdge and AddVertexGroup.
        /// </summary>
        public void AddBody(int bodyId, int parentPartId)
        {
            AddBodyToDefinition(_interopDefinitionAddress, bodyId, parentPartId);
        }

        public void AddFace(int faceId, int parentBodyId, Melmedex.ACT.Core.Graphics.Tessellation tessellation, bool shareBodies)
        {
            // Normals are optional: a tessellation without them passes null. Counts come from the
            // same sequences that are converted to arrays, so a single triangle with 9 coordinates
            // and 3 connectivity entries passes 9 and 3.
            var xyzArray = tessellation.NormalCoordinates?.ToArray();
            AddFaceToDefinition(_interopDefinitionAddress, faceId, parentBodyId, tessellation.VertexCoordinates.Count(), tessellation.VertexCoordinates.ToArray(), xyzArray, tessellation.Connectivities.Count(), tessellation.Connectivities.ToArray(), shareBodies);
        }

        public void AddEdge(int edgeId, int parentBodyId, Melmedex.ACT.Core.Graphics.Tessellation tessellation)
        {
            // Edges carry no normals or sharing flag. Otherwise the counts and arrays are built as
            // in AddFace.
            AddEdgeToDefinition(_interopDefinitionAddress, edgeId, parentBodyId, tessellation.VertexCoordinates.Count(), tessellation.VertexCoordinates.ToArray(),
                tessellation.Connectivities.Count(), tessellation.Connectivities.ToArray());
        }

        public void AddVertexGroup(int[] vertexIds, int parentBodyId, IList<double> vertexCoordinates)
        {
            // The count is the number of doubles in the list, not the number of vertices.
            AddVertexGroupToDefinition(_interopDefinitionAddress, vertexIds, parentBodyId, vertexCoordinates.Count(), vertexCoordinates.ToArray());
        }

        public Definition FinalizeDefinition()
        {
            INode definitionNode;
            INode manifestNode;
            // The native side fills both the definition node and the manifest node.
            FinalizeModelDefinition(_interopDefinitionAddress, out definitionNode, out manifestNode);
            // The manifest is wrapped and attached to the scene graph's manifests before the
            // definition is checked, so it is attached even when no definition node comes back.
            var manifest = (Manifest)_nodeFactory.Create(manifestNode); 
            _sceneNode.Manifests.Attach(manifest);

            // A null definition node makes this method return null, so callers must check the
            // result.
            if (definitionNode != null)
            {
                var definition = (Definition)_nodeFactory.Create(definitionNode);
                // Every definition built here gets the same fixed name.
                definition.Name = "model.main.definition";
                return definition;
            }

            return null;
        }
    }
}
