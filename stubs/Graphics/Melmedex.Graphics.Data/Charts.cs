// Stand-in of the host charting library (see README): the charts of part 017 beside the XY chart, as data objects of
// the chart container; they keep what they are made with and draw nothing.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    /// <summary>A chart of one vertical axis per variable (parallel coordinates or spider), labelled by a variable of labels.</summary>
    [DataEntity("MultiAxisChart")]
    public class MultiAxisChart : ChartBase
    {
        public enum ChartStyle { Parallel, Spider }

        public MultiAxisChart(string name, DataObjectContainer container) : base(name, container)
        {
            Style = new RenderStyle("RenderStyle", container).GetDataReference();
            Legend = new Legend("Legend", container).GetDataReference();
        }

        [Spec] public DataReference Labels { get; set; }
        /// <summary>Parallel or spider (the chart's render style and legend are Style and Legend, as of every chart 017 duplicates).</summary>
        [Spec] public ChartStyle MultiAxisStyle { get; set; }
        [Spec] public DataReference Style { get; set; }
        [Spec] public DataReference Legend { get; set; }
    }

    /// <summary>A pie chart.</summary>
    [DataEntity("ChartPie")]
    public class ChartPie : ChartBase
    {
        public ChartPie(string name, DataObjectContainer container) : base(name, container)
        {
            Style = new RenderStyle("RenderStyle", container).GetDataReference();
            Legend = new Legend("Legend", container).GetDataReference();
        }

        [Spec] public bool ShowPercentages { get; set; }
        [Spec] public DataReference Style { get; set; }
        [Spec] public DataReference Legend { get; set; }

        /// <summary>The data variable of the slices' labels.</summary>
        [Spec] public DataReference DivisionLabels { get; set; }
    }

    /// <summary>A 3D chart with its three axes.</summary>
    [DataEntity("ChartXYZ")]
    public class ChartXYZ : ChartXY
    {
        public ChartXYZ(string name, DataObjectContainer container) : base(name, container) { }

        [Spec] public DataReference ZAxis { get; set; }
    }

    /// <summary>A matrix of coloured cells, the colour of a value found over the ranges given.</summary>
    [DataEntity("ChartCorrelationMatrix")]
    public class ChartCorrelationMatrix : ChartBase
    {
        public ChartCorrelationMatrix(string name, DataObjectContainer container) : base(name, container) { }

        public Melmedex.Utilities.Color[] Colors { get; set; }
        public float[] Ranges { get; set; }
    }
}
