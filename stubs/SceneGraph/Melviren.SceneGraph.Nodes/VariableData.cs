// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System.Collections.Generic;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>The values of one coordinate of a curve.</summary>
    public partial class VariableData : Node
    {
        private List<double> data = new List<double>();

        public IEnumerable<double> Data { get { return data; } set { data = new List<double>(value ?? new double[0]); } }
    }
}
