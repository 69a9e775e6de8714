// Stand-in of the host charting library (see README): the charting data model, written from the EngineeringData chart generators.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.Graphics.Data
{
    /// <summary>A curve of a chart: the variables that give its x and y values, and how it is drawn.</summary>
    [DataEntity("VariableXY")]
    public partial class VariableXY : VariableBase
    {
        public VariableXY(string name, DataObjectContainer container) : base(name, container) { }

        [Spec] public DataReference XVariable { get; set; }
        [Spec] public DataReference YVariable { get; set; }
        public VariableBase.VariableStyle StyleType { get; set; }
        public RenderStyle.LineStyles LineStyle { get; set; }
        public RenderStyle.DotStyles DotStyle { get; set; }
        public List<Color> LineColors { get; set; }
        public double LineWidth { get; set; }
        public bool ShowLinearInterpolation { get; set; }
        [Spec] public bool IsIncludedInLegend { get; set; } = true;
    }
}
