// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System.Collections.Generic;
using Melviren.SceneGraph.Components;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>An x-y chart: its axes and the curves plotted in it.</summary>
    public partial class ChartXY : Node
    {
        private readonly NodeList<VariableXY> variables = new NodeList<VariableXY>();

        private readonly LineStyle crosshairs = new LineStyle();

        public LineStyle Crosshairs { get { return crosshairs; } }
        public Node AxisBottom { get; set; }
        public Node AxisLeft { get; set; }
        public Node AxisTop { get; set; }
        public Node AxisRight { get; set; }
        public NodeList<VariableXY> Variables { get { return variables; } }

        public override void Detach(Node node)
        {
            base.Detach(node);
            var variable = node as VariableXY;
            if (variable != null) variables.Detach(variable);
        }

        public override void Clear()
        {
            base.Clear();
            variables.Clear();
        }
    }
}
