// Stand-in of the host charting library (see README): a series of one data variable (bars, pie slices), written from
// part 017's calls. Its own namespace, so that it does not hide the engineering data Variable in the parts that
// import both.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data.Series
{
    /// <summary>A series of a chart that takes its values from one data variable.</summary>
    [DataEntity("Variable")]
    public partial class Variable : VariableBase
    {
        public Variable(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>The data variable the series shows.</summary>
        [Spec] public DataReference Data { get; set; }
        public VariableBase.VariableStyle StyleType { get; set; }

        /// <summary>The series' name as the chart shows it (a multi-axis chart's axis title).</summary>
        [Spec] public string Label { get { return DisplayText; } set { DisplayText = value; } }

        /// <summary>Whether the series (a multi-axis chart's axis) is shown.</summary>
        [Spec] public bool Enabled { get; set; } = true;

        /// <summary>A multi-axis chart's axis: its range, the range its filter lets through, whether the range follows the
        /// data, and its 1-based place among the chart's axes.</summary>
        [Spec] public float BoundsMin { get; set; }
        [Spec] public float BoundsMax { get; set; }
        [Spec] public float FilterBoundsMin { get; set; }
        [Spec] public float FilterBoundsMax { get; set; }
        [Spec] public bool AutoBounds { get; set; } = true;
        [Spec] public int RelativeOrder { get; set; }
    }
}
