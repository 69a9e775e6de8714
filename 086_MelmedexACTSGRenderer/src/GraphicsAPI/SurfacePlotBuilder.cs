/*
 * Builds a single surface plot node in a native graphics library and brings it into the scene
 * graph. The constructor creates a native builder handle for a quantity and unit. AddAttributes
 * passes vertex coordinates, polygon indices and optional normals and displacements.
 * AddResultAttributes passes result values with a side flag and their own quantity and unit.
 * GetSurfacePlot finalizes the native builder, attaches the manifest it returns to the scene
 * graph, and returns the plot node. Mesh3D creates a fresh instance for each plot and calls
 * AddAttributes, then GetSurfacePlot.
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
using Melmedex.ACT.Core.Graphics;
using Melmedex.ACT.Core.Messages;
using RenderStyle = Melviren.SceneGraph.Nodes.RenderStyle;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    public class SurfacePlotBuilder
    {
        private readonly SceneGraph _sceneNode;
        private readonly NodeFactory _nodeFactory;
        /// <summary>
        /// Native handle set once in the constructor and passed to every later native call.
        /// </summary>
        private readonly IntPtr _cppSurfacePlotBuilder;
       
        /// <summary>
        /// Quantity and unit go out as ANSI C strings, and the builder handle comes back through
        /// the out pointer.
        /// </summary>
        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void CreateCppSurfacePlotBuilder([In, MarshalAs(UnmanagedType.LPStr)] string quantityName,
                                                              [In, MarshalAs(UnmanagedType.LPStr)] string unitName,
                                                              [Out, MarshalAs(UnmanagedType.SysInt)] out IntPtr cppSurfacePlotBuilder);
        
        /// <summary>
        /// Vertex coordinates are sized by parameter index 1. Indices, normals and displacements
        /// are all declared with polygonIndexCount (index 3) as their size.
        /// </summary>
        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void AddAttributesToSurfacePlot([In, MarshalAs(UnmanagedType.SysInt)] IntPtr cppSurfacePlotBuilder,
                                                             [In] Int32 vertexCoordinateCount,
                                                             [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)] double[] vertexCoordinates,
                                                             [In] Int32 polygonIndexCount,
                                                             [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=3)] Int32[] polygonIndices,
                                                             [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=3)] double[] normalCoordinates,
                                                             [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=3)] double[] vectorDisplacements);

        /// <summary>
        /// Results are sized by resultCount. The isBack flag and the result quantity and unit are
        /// passed through unchanged.
        /// </summary>
        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void AddResultAttributesToSurfacePlot([In, MarshalAs(UnmanagedType.SysInt)] IntPtr cppSurfacePlotBuilder,
                                                                   [In] bool isBack,
                                                                   [In] Int32 resultCount,
                                                                   [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=2)] double[] results,
                                                                    [In, MarshalAs(UnmanagedType.LPStr)] string quantityName,
                                                                    [In, MarshalAs(UnmanagedType.LPStr)] string unitName);

        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void FinalizeSurfacePlot([In, MarshalAs(UnmanagedType.SysInt)] IntPtr cppSurfacePlotBuilder,
                                                      [Out, MarshalAs(UnmanagedType.Interface)] out INode surfacePlotNode,
                                                      [Out, MarshalAs(UnmanagedType.Interface)] out INode manifest);
        
        /// <summary>
        /// Quantity and unit default to "Length" and "m". The native builder exists as soon as the
        /// constructor returns.
        /// </summary>
        public SurfacePlotBuilder(SceneGraph sceneNode, string quantityName="Length", string unitName="m")
        {
            _sceneNode = sceneNode;
            _nodeFactory = new NodeFactory();
            CreateCppSurfacePlotBuilder(quantityName, unitName, out _cppSurfacePlotBuilder);
        }

        public void AddAttributes(IList<double> vertexCoordinates, IList<Int32> polygonIndices, IList<double> normalCoordinates=null, IList<double> vectorDisplacements=null)
        {
            // Each count is taken from the same list that becomes its array, so counts always
            // equal array lengths; in the Mesh3D example, four distinct nodes give vcc 12 and six
            // face entries give vic 6.
            var vcc = vertexCoordinates.Count();
            var vc = vertexCoordinates.ToArray();
            var vic = polygonIndices.Count();
            var vi = polygonIndices.ToArray();
            // Omitted normals or displacements stay null and reach the native call as null arrays.
            var xyzArray = normalCoordinates?.ToArray();
            var vdArray = vectorDisplacements?.ToArray();
            AddAttributesToSurfacePlot(_cppSurfacePlotBuilder, vcc, vc, vic, vi, xyzArray, vdArray);
        }

        public void AddResultAttributes(bool isBack, IList<double> results, string quantityName, string unitName)
        {
            var resultCount = results.Count();
            var r = results.ToArray();
            AddResultAttributesToSurfacePlot(_cppSurfacePlotBuilder, isBack, resultCount, r, quantityName, unitName);
        }

        public SurfacePlot GetSurfacePlot()
        {
            INode surfacePlotNode;
            INode manifestNode;

            // The native finalization fills both the plot node and the manifest node.
            FinalizeSurfacePlot(_cppSurfacePlotBuilder, out surfacePlotNode, out manifestNode);

            // The manifest is attached to the scene graph's manifests here. Attaching the plot
            // itself is left to the caller, as Mesh3D does through RenderStyle.Attach.
            var manifest = (Manifest)_nodeFactory.Create(manifestNode);
            _sceneNode.Manifests.Attach(manifest);

            // An explicit cast, so InvalidCastException is thrown if the factory wraps the node as
            // a type other than SurfacePlot.
            var surfacePlot = (SurfacePlot)_nodeFactory.Create(surfacePlotNode);

            return surfacePlot;
        }
    }
}
