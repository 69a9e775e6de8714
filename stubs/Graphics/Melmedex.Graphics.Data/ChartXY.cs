// Stand-in of the host charting library (see README): the charting data model, written from the EngineeringData chart generators.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    /// <summary>An XY chart with its two axes and its legend.</summary>
    [DataEntity("ChartXY")]
    public partial class ChartXY : ChartBase
    {
        public ChartXY(string name, DataObjectContainer container) : base(name, container)
        {
            Style = new RenderStyle("RenderStyle", container).GetDataReference();
        }

        [Spec] public DataReference XAxis { get; set; }
        [Spec] public DataReference YAxis { get; set; }
        [Spec] public DataReference Legend { get; set; }

        /// <summary>The chart's render style (a RenderStyle of the same container), as its curves have theirs.</summary>
        [Spec] public DataReference Style { get; set; }
    }
}
