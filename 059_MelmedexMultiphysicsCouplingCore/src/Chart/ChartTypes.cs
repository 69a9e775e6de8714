/*
 * Plain value bundles used when building charts: a created variable with its render style, a
 * legend entry with its style, and a chart with its two axis nodes.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Chart
{
    using Melviren.SceneGraph.Nodes;

    public struct AddVariableResults
    {
        public VariableXY Result;

        public VariableRenderStyle Style;
    }

    public struct ChartReturnVars
    {
        public ChartLegendEntry LegendEntry;

        public VariableRenderStyle Style;
    }

    public struct CreateChartsResult
    {
        public ChartXY Chart;

        public Node XAxis;

        public Node YAxis;
    }
}
