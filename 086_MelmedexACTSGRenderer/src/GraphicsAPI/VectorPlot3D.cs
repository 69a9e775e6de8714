/*
 * Turns a set of points, each with a vector, into arrow objects in the scene graph. The
 * constructors fill two parallel lists, _points and _vectors, three values an entry. OnAttached
 * then builds a transform node for each entry, placed at the point and carrying an arrow sized by
 * the vector. Redraw touches every arrow created.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Mesh;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Nodes;
using Melviren.SceneGraph.Properties;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    /// <summary>
    /// Vectors drawn as arrows, one at each point: the nodes of a mesh with the vector a
    /// function gives for each, or points and vectors given as one array of six values a point
    /// (x, y, z, vx, vy, vz).
    /// </summary>
    public class VectorPlot3D : AbstractGraphicsEntity, IMesh3D
    {
        private readonly List<double> _points = new List<double>();
        private readonly List<double> _vectors = new List<double>();
        private readonly List<SimpleObject> _arrows = new List<SimpleObject>();

        public VectorPlot3D(GraphicsCollection collection, IMeshData mesh, Func<int, IList<double>> getNodalValue, string quantityName, string unitName)
            : base(collection)
        {
            QuantityName = quantityName;
            UnitName = unitName;
            foreach (int nodeId in mesh.NodeIds)
            {
                IList<double> vector = getNodalValue(nodeId);
                // Nodes with no value are skipped in both lists, so points and vectors stay
                // aligned; only the first three components of a vector are kept.
                if (vector == null)
                    continue;
                _points.AddRange(mesh.NodeXYZById(nodeId));
                _vectors.AddRange(new[] { vector[0], vector[1], vector[2] });
            }
        }

        public VectorPlot3D(GraphicsCollection collection, double[] data, string quantityName, string unitName)
            : base(collection)
        {
            QuantityName = quantityName;
            UnitName = unitName;
            // Only whole groups of six are read: an array of 14 values gives two vectors, and its
            // last two values are dropped.
            for (int i = 0; i + 5 < data.Length; i += 6)
            {
                _points.AddRange(new[] { data[i], data[i + 1], data[i + 2] });
                _vectors.AddRange(new[] { data[i + 3], data[i + 4], data[i + 5] });
            }
        }

        public string QuantityName { get; private set; }

        public string UnitName { get; private set; }

        /// <summary>
        /// Three values make one vector, so 12 values give 4 arrows.
        /// </summary>
        public int VectorCount { get { return _vectors.Count / 3; } }

        protected internal override void OnAttached()
        {
            for (int i = 0; i < VectorCount; i++)
            {
                var position = GraphicsCollection.Factory.Create<Transform>();
                // This is an identity rotation with the point in the translation column; the
                // arrow's direction and length come from Size, not from this matrix.
                position.Matrix = new[] { 1, 0, 0, _points[3 * i], 0, 1, 0, _points[3 * i + 1], 0, 0, 1, _points[3 * i + 2], 0, 0, 0, 1 };
                var arrow = GraphicsCollection.Factory.Create<SimpleObject>(position);
                var symbol = GraphicsCollection.Factory.Create<Symbol>();
                symbol.Shape = SymbolShape.SymbolShapeArrow;
                arrow.Shape = symbol;
                arrow.Size = new Vector3(_vectors[3 * i], _vectors[3 * i + 1], _vectors[3 * i + 2]);
                arrow.Pickable = false;
                RenderStyle.Attach(position);
                _arrows.Add(arrow);
            }
            base.OnAttached();
            Redraw();
        }

        public override void Redraw()
        {
            foreach (SimpleObject arrow in _arrows)
                arrow.Touch();
        }
    }
}
